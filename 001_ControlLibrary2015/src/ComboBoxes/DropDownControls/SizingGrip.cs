/*
 * Status strip used as the bottom bar of the drop-down panels. Each window message first goes to a
 * Popup two parents up, the popup that hosts the grip's panel, and only messages it does not
 * handle reach the normal StatusStrip processing.
 */
using ControlLibrary2015.PopupControl;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    [ToolboxItem(false)]
    [ToolboxItemFilter("System.Windows.Forms.UserControl", ToolboxItemFilterType.Require)]
    public class SizingGrip : StatusStrip
    {
        protected override void WndProc(ref Message m)
        {
            if (this.Parent != null && this.Parent.Parent != null)
            {
                var popup = this.Parent.Parent as Popup;
                if (popup != null && popup.ProcessResizing(ref m))
                    return;
            }

            base.WndProc(ref m);
        }

    }
}
