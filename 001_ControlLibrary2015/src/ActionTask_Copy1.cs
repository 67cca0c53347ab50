/*
 * Pairs a display title with an asynchronous function that returns a TaskResult; the constructor
 * sets both, and both stay publicly settable.
 */
using System;
using System.Threading.Tasks;

namespace ControlLibrary2015
{
    public class ActionTask_Copy1
    {
        public string Title { get; set; } = null;
        public Func<Task<TaskResult>> ExecuteAction { get; set; } = null;

        public ActionTask_Copy1(string title, Func<Task<TaskResult>> functionToExecute)
        {
            Title = title;
            ExecuteAction = functionToExecute;
        }
    }
}
