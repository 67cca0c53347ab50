/*
 * A subclass of the standard split button with no added behavior, available in every tool strip
 * designer and shown with the standard split button's toolbox icon.
 */
using System.EnterpriseServices;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.ToolStripCustomItems
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    [Description("ToolStripSplitButton.")]
    [ToolboxBitmap(typeof(System.Windows.Forms.ToolStripSplitButton), "ToolStripSplitButton")]

    public class ToolStripSplitButton :System.Windows.Forms.ToolStripSplitButton
    {
        public ToolStripSplitButton()    
        {     
        }

    }
}
