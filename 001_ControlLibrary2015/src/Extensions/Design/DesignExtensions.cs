/*
 * Draws a one-off rectangular border directly onto a control's window outside its Paint handling,
 * so the next repaint of the control can draw over it.
 */
using System.Windows.Forms;

namespace ControlLibrary2015.Extensions.Design
{
    /// <summary>
    /// Custom extensions that can be used for graphics design
    /// </summary>
    public static class DesignExtensions
    {
        public static void DrawBorder(this Control ctrl, System.Drawing.Color borderColor, BorderStyle borderStyle = BorderStyle.FixedSingle, int borderWith = 1)
        {
            if (borderStyle == BorderStyle.None) return;
            try
            {
                using (var g = System.Drawing.Graphics.FromHwnd(ctrl.Handle))
                {
                    using (var p = new System.Drawing.Pen(borderColor))
                    {
                        // The border width is subtracted so the right and bottom edges fall inside
                        // the control; for a 100 x 20 control and width 1 the rectangle covers
                        // 0..99 by 0..19. Any exception, such as handle creation failing, is
                        // ignored.
                        g.DrawRectangle(p, 0, 0, ctrl.Width - borderWith, ctrl.Height - borderWith);
                    }
                }
            }
            catch { }
        }
    }
}
