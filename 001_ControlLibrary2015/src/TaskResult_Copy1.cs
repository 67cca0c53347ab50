/*
 * Outcome of a task: success flag, message and optional extra data.
 */
namespace ControlLibrary2015
{
    public class TaskResult_Copy1
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object ExtraData { get; set; }
    }
}
