using System.Windows.Forms.Design;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    /// <summary>
    /// TabControlCustom lays out its tab buttons, so a button can be resized but not moved.
    /// </summary>
    class TabButtonDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return base.SelectionRules & ~SelectionRules.Moveable; }
        }
    }
}
