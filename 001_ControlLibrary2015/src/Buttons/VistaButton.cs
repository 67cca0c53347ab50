/*
 * Two buttons built on VistaButtonBase, both passing false to the base constructor.
 * VistaButtonEnter gives its button an L-shaped outline like an Enter key: full width across the
 * lower half, but only the right two thirds across the upper half. It supplies that outline as a
 * GraphicsPath through GetButtonRect and traces the same corners again with separate lines in
 * DrawButtonBorder. VistaButton adds no drawing of its own and uses the base behaviour unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Special button for Forward action in Flow (enter)
    /// </summary>
    [Designer(typeof(ControlDesigner_VistaButton))]
    [DefaultEvent("Click")]
    [DefaultProperty("Text")]
    public class VistaButtonEnter : VistaButtonBase
    {
        /// <summary>
        /// Corners are taken at thirds and halves of the rectangle. For a 90 x 30 rectangle with
        /// Top 0, the path runs (30,0), (90,0), (90,30), (0,30), (0,15), (30,15) and back to
        /// (30,0), leaving the top-left 30 x 15 block outside the shape.
        /// </summary>
        protected override GraphicsPath GetButtonRect(RectangleF r)
        {
            var lookAndFeel = this.GetLookAndFeel();

            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddLine(r.Width / 3, 0, r.Width, 0);
            path.AddLine(r.Width, 0, r.Width, r.Height);
            path.AddLine(r.Width, r.Height, 0, r.Height);
            path.AddLine(0, r.Height, 0, r.Height / 2);
            path.AddLine(0, r.Height / 2, 0 + r.Width / 3, r.Height / 2);
            path.AddLine(r.Width / 3, r.Top + r.Height / 2, r.Width / 3, r.Top);
            path.CloseFigure();
            return path;
        }
        protected override void DrawButtonBorder(Graphics g)
        {
            var lookAndFeel = this.GetLookAndFeel();
            // When the button is not focused, the border is skipped if it is turned off or has no
            // style; a focused button still gets at least a 1-pixel border either way.
            if (!Focused)
            {
                if (lookAndFeel.DrawBorder == EDrawBorder.False || lookAndFeel.BorderStyle == BorderStyles.None) return;
            }

            int fixPenSize = 1;
            // The pen is 3 pixels thick only when the button is focused and the border is both
            // enabled and styled, so focus shows as a thicker outline.
            if ((Focused && lookAndFeel.DrawBorder == EDrawBorder.True) && lookAndFeel.BorderStyle != BorderStyles.None) fixPenSize = 3;

            // The rectangle shrinks by the pen width so the right and bottom lines, drawn at Width
            // and Height, stay inside the client area.
            Rectangle rect = ClientRectangle;
            rect.Width -= fixPenSize;
            rect.Height -= fixPenSize;
            using (Pen p = new Pen(lookAndFeel.BorderColor, fixPenSize))
            {
                //top line #1
                g.DrawLine(p, rect.Width / 3, 0, rect.Width, 0);
                //right line #1
                g.DrawLine(p, rect.Width, 0, rect.Width, rect.Height);
                //bottom line #1
                g.DrawLine(p, 0, rect.Height, rect.Width, rect.Height);
                //left line #1
                g.DrawLine(p, 0, rect.Height, 0, rect.Height / 2);

                //top line #2
                g.DrawLine(p, rect.Left, rect.Top + rect.Height / 2 + 2, rect.Width / 3 + 2, rect.Top + rect.Height / 2 + 2);
                //left line #2
                g.DrawLine(p, rect.Width / 3 + 2, rect.Top + rect.Height / 2 + fixPenSize, rect.Width / 3 + 2, rect.Top);

            }
        }
        public VistaButtonEnter() : base(false) { }
    }
    
    /// <summary>
    /// Button extension that renders glass image better than default VS img transform extensions.
    /// </summary>
    [ToolboxItem(true)]
    [Description("Buton special ce proceseaza imaginile mai bine decat cel de la Microsoft.")]
    public class VistaButton : VistaButtonBase
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VistaButton
            // 
            this.Name = "VistaButton";
            this.ResumeLayout(false);
        }

        public VistaButton() : base(false)
        {
        }
    }
}
