/*
 * Subclasses the standard ToolStripButton without adding members. Its attributes make it
 * selectable in menu, context menu and status strip designers and give it the stock toolbox icon.
 */
using System.Drawing;
using System.EnterpriseServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.ToolStripCustomItems
{
    #region ToolStripButton
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip | ToolStripItemDesignerAvailability.StatusStrip),
     Description("ToolStripButton"),
     ToolboxBitmap(typeof(System.Windows.Forms.ToolStripButton), "ToolStripButton")]
    public class ToolStripButton : System.Windows.Forms.ToolStripButton
    {

    }
    #endregion

}
