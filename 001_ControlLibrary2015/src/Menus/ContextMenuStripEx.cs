/*
 * Context menu drawn with ToolStripCustomRenderer, with a Show overload that opens it just below a
 * given control.
 */
using System.Windows.Forms;
using ControlLibrary2015.ToolStripCustomItems;

namespace ControlLibrary2015.Menus
{
    public class ContextMenuStripEx : ContextMenuStrip
    {
        public ContextMenuStripEx()
        {
            Renderer = new ToolStripCustomRenderer();
        }

        public ContextMenuStripEx(System.ComponentModel.IContainer container): base(container)
        {
            Renderer = new ToolStripCustomRenderer();
        }

        /// <summary>
        /// Opens at the control's left edge, one control height down.
        /// </summary>
        public void Show(Control ctrl)
        {
            base.Show(ctrl, 0, ctrl.Height);
        }
    }
}
