using System.ComponentModel;

namespace ControlLibrary2015.TabControls
{
    /// <summary>
    /// Raised before a tab page is closed; setting Cancel keeps the page.
    /// </summary>
    public class CloseEventArgs : CancelEventArgs
    {
        private int _tabIndex;

        public CloseEventArgs(int tabIndex)
        {
            _tabIndex = tabIndex;
        }

        /// <summary>
        /// Index of the page being closed.
        /// </summary>
        public int TabIndex
        {
            get { return _tabIndex; }
        }
    }
}
