/*
 * Result and progress types for running asynchronous steps. Each ActionTask pairs a title with a
 * function returning a TaskResult, whose Success and Message report the outcome; TaskResult<T>
 * adds typed data.
 */
using System;
using System.Threading.Tasks;

namespace ControlLibrary2015
{
    public class TaskResult
    {
        /// <summary>
        /// Delegates to the message constructor, so a new result starts with an empty Message and
        /// Success false.
        /// </summary>
        public TaskResult() : this("") { }
        public string Message { get; set; } = "";
        public TaskResult(string message)
        {
            this.Message = message;
            Success = false;
        }
        /// <summary>
        /// Message keeps its empty initializer because this constructor only sets Success.
        /// </summary>
        public TaskResult(bool success) => Success = success;
        public bool Success { get; set; }
        public object ExtraData { get; set; }
        public byte[] ByteData { get; set; }
    }
    /// <summary>
    /// Success and Message are the base members, so values set through a TaskResult reference are
    /// the same as those read through TaskResult&lt;T&gt;.
    /// </summary>
    public class TaskResult<T> : TaskResult
    {
        public T Data { get; set; }
        public TaskResult()
        {
        }
    }
    public class TaskProgressEventArgs : EventArgs
    {
        public TaskResult Status { get; set; }
        public float ProgressValue { get; set; }
        public int MaximumProgress { get; set; } = 100;
        public TaskProgressEventArgs(TaskResult status)
        {
            Status = status;
        }
    }

    public class ActionTask
    {
        public string Title { get; set; }
        public bool ContinueOnFailure { get; set; }
        public Func<Task<TaskResult>> ExecuteAction { get; set; }
        public ActionTask(string title, Func<Task<TaskResult>> functionToExecute)
        {
            Title = title;
            this.ExecuteAction = functionToExecute;
        }
    }
}
