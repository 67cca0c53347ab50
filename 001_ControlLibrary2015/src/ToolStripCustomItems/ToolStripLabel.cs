/*
 * A subclass of the standard tool strip label with no added behavior, offered in the designer only
 * for menu strips and context menus, and shown with the standard label's toolbox icon.
 */
using System.EnterpriseServices;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ControlLibrary2015.ToolStripCustomItems
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip)]
    [Description("Displays a simple Label")]
    [ToolboxBitmap(typeof(System.Windows.Forms.ToolStripLabel), "ToolStripLabel")]
    public class ToolStripLabel : System.Windows.Forms.ToolStripLabel
    {
    }
}
