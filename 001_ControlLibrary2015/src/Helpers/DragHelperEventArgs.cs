using System;

namespace ControlLibrary2015.Helpers
{
    /// <summary>
    /// Tells DragHelper's listeners how a drag was made (mouse or keyboard) and what it did.
    /// </summary>
    public class DragHelperEventArgs : EventArgs
    {
        public DragMethod DragMethod { get; private set; }

        public DragOperation DragOperation { get; private set; }

        public DragHelperEventArgs(DragMethod dragMethod, DragOperation dragOperation)
        {
            DragMethod = dragMethod;
            DragOperation = dragOperation;
        }
    }
}
