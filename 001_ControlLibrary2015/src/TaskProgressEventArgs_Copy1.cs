/*
 * Event data that carries a task result, a progress value and a maximum progress, which defaults
 * to 100.
 */
using System;

namespace ControlLibrary2015
{
    public class TaskProgressEventArgs_Copy1 : EventArgs
    {
        public TaskResult Status { get; set; } = null;
        public float ProgressValue { get; set; } = 0;
        public int MaximumProgress { get; set; } = 100;

        public TaskProgressEventArgs_Copy1(TaskResult status)
        {
            Status = status;
        }
    }
}
