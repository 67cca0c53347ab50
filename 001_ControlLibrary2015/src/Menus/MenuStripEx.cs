/*
 * Menu strip that paints itself with ToolStripCustomRenderer from construction on.
 */
using System.Windows.Forms;
using ControlLibrary2015.ToolStripCustomItems;

namespace ControlLibrary2015.Menus
{
    public class MenuStripEx : MenuStrip
    {
        public MenuStripEx()
        {
            Renderer = new ToolStripCustomRenderer();
        }
    }
}
