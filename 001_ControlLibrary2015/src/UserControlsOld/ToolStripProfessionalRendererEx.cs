/*
 * A professional-style tool strip renderer whose border override is left empty, so the border
 * painting of the base renderer is skipped and strips drawn with it show no border.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ControlLibrary2015.UserControlsOld
{
    #region ToolStripProfessionalRendererEx.cs

    public class ToolStripProfessionalRendererEx : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

    #endregion
}
