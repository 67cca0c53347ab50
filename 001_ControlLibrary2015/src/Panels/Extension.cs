/*
 * Windows Forms panel variants. Extensions clamps horizontal scrolling of a FlowLayoutPanel, and
 * TransparentPanel paints its BackColor at a 0–100 opacity over whatever lies beneath it.
 * FlowLayoutPanelEx and PanelEx enable double buffering and clone a shared default font. PanelEx
 * also switches to HoverColor on focus or mouse enter and back on leave, and it can refuse focus.
 * It also paints its own frame: on WM_NCPAINT, WndProc lets the base draw first, then WmNcPaint
 * clips out the client area and raises PaintBorder, whose built-in handler fills the remaining
 * ring with BorderColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.Panels
{
    internal class Extensions
    {
        /// <summary>
        /// Moves the scroll position left by scrollValue and clamps it at Minimum. With Value 30,
        /// scrollValue 50 and Minimum 0, 30 - 50 is not above 0, so Value becomes 0. PerformLayout
        /// then applies the new position.
        /// </summary>
        public void ScrollLeft(FlowLayoutPanel control, int scrollValue)
        {
            if (control == null) return;
            int newScrollValue = scrollValue;
            if (control.HorizontalScroll.Value - newScrollValue > control.HorizontalScroll.Minimum)
            {
                control.HorizontalScroll.Value -= newScrollValue;
            }
            else
            {
                control.HorizontalScroll.Value = control.HorizontalScroll.Minimum;
            }
            control.PerformLayout();
        }

        /// <summary>
        /// Mirror of ScrollLeft that clamps at Maximum. With Value 90, scrollValue 20 and Maximum
        /// 100, 110 is not below 100, so Value becomes 100.
        /// </summary>
        public void ScrollRight(FlowLayoutPanel control, int scrollValue)
        {
            if (control == null) return;
            int newScrollValue = scrollValue;
            if (control.HorizontalScroll.Value + newScrollValue < control.HorizontalScroll.Maximum)
            {
                control.HorizontalScroll.Value += newScrollValue;
            }
            else
            {
                control.HorizontalScroll.Value = control.HorizontalScroll.Maximum;
            }
            control.PerformLayout();
        }
    }

    public class TransparentPanel : Panel
    {
        /// <summary>
        /// Extended window style that lets windows beneath this one paint first, so the fill in
        /// OnPaint blends over them.
        /// </summary>
        private const int WS_EX_TRANSPARENT = 0x20;
        private int opacity = 50;

        public TransparentPanel()
        {
            // Opaque stops the control from erasing its own background, so what was painted
            // beneath stays visible under the translucent fill.
            this.SetStyle(ControlStyles.Opaque, true);
        }

        [System.ComponentModel.DefaultValue(50)]
        public int Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                // Only values from 0 to 100 inclusive are accepted; anything else throws before
                // the field changes.
                if (value < 0 || value > 100)
                {
                    throw new System.ArgumentException("value must be between 0 and 100");
                }
                this.opacity = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Maps the percentage to an alpha byte with integer arithmetic: 50 gives 50 * 255 /
            // 100 = 127, 100 gives 255, and 0 gives a fully transparent fill.
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(opacity * 255 / 100, this.BackColor)))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
            base.OnPaint(e);
        }
    }

    public class FlowLayoutPanelEx : FlowLayoutPanel
    {
        public FlowLayoutPanelEx()
        {
            this.EnableDoubleBuffering = true;            
            // A clone, so each panel holds its own Font object instead of sharing the default
            // instance.
            this.Font = (System.Drawing.Font)DESIGN.DEFAULT_VALUES.DEFAULT_FONT.Clone();
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool EnableDoubleBuffering
        {
            // The three styles are read and written together, and the setter switches all of them
            // on or off as one.
            get
            {
                return GetStyle(
                  ControlStyles.UserPaint |
                  ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.OptimizedDoubleBuffer);
            }
            set
            {
                SetStyle(
                  ControlStyles.UserPaint |
                  ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.OptimizedDoubleBuffer,
                  value);
            }
        }

        /// <summary>
        /// Lets the designer skip serializing the font when it equals Arial 8pt.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Font),
    "Arial, 8pt, style=Regular")]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }


        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Composited painting draws the window and its children bottom to top through an
                // off-screen buffer, which reduces flicker when children repaint.
                cp.ExStyle |= 0x02000000; //  WS_EX_COMPOSITED      
                return cp;
            }
        }
    }

    public class PanelEx : Panel
    {
        public PanelEx()
        {
            InitializeComponent();
            this.EnableDoubleBuffering = true;
            this.Font = (System.Drawing.Font)DESIGN.DEFAULT_VALUES.DEFAULT_FONT.Clone();
            // _preventFocus is still false at this point, so a new panel is selectable and a tab
            // stop until PreventFocus is set.
            this.SetStyle(ControlStyles.Selectable, !this._preventFocus);
            this.TabStop = !_preventFocus;
            // The built-in frame painter; further PaintBorder handlers added later run after it.
            PaintBorder += new PaintEventHandler(PanelEx_PaintBorder);
        }

        /// <summary>
        /// Fills e.ClipRectangle, which WmNcPaint sets to the whole window. The Graphics clip
        /// already excludes the client area, so only the frame ring receives BorderColor.
        /// </summary>
        private void PanelEx_PaintBorder(object sender, PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(BorderColor))
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelEx
            // 
            this.ResumeLayout(false);
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool EnableDoubleBuffering
        {
            get
            {
                // Unlike FlowLayoutPanelEx, this panel toggles only OptimizedDoubleBuffer.
                return GetStyle(ControlStyles.OptimizedDoubleBuffer);
            }
            set
            {

                SetStyle(ControlStyles.OptimizedDoubleBuffer, value);
            }

        }


        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Font),
   "Arial, 8pt, style=Regular")]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }

        private bool _preventFocus;
        [System.ComponentModel.DefaultValue(false)]
        public bool PreventFocus
        {
            get
            {
                return this._preventFocus;
            }
            set
            {
                // Selectable and TabStop follow the flag, so while it is set the panel takes focus
                // neither from clicks nor from the Tab key.
                this._preventFocus = value;
                this.SetStyle(ControlStyles.Selectable, !this._preventFocus);
                this.TabStop = !_preventFocus;
            }
        }

        /// <summary>
        /// While PreventFocus is set, the base handler, and with it any MouseDown subscribers, is
        /// skipped.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!PreventFocus)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!PreventFocus)
                base.OnMouseUp(e);
        }

        public System.Drawing.Color HoverColor { get; set; } = System.Drawing.Color.Empty;


        /// <summary>
        /// Hides Control.BackColor to keep the resting colour in _backColor. Hover and focus change
        /// only base.BackColor, and the leave handlers restore it from this property.
        /// </summary>
        public new System.Drawing.Color BackColor
        {
            get
            {
                return this._backColor;
            }
            set
            {
                this._backColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Designer convention: HoverColor is written only when it has been set. ResetHoverColor
        /// returns it to Empty, which turns off the hover change.
        /// </summary>
        private bool ShouldSerializeHoverColor()
        {
            return HoverColor != System.Drawing.Color.Empty;
        }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Color DefaultHoverColor
        {
            get { return System.Drawing.Color.Empty; }
        }

        private void ResetHoverColor()
        {
            HoverColor = System.Drawing.Color.Empty;
        }

        private System.Drawing.Color _backColor;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // An Empty HoverColor means there is no highlight on focus or hover.
            if (this.HoverColor != System.Drawing.Color.Empty)
                base.BackColor = this.HoverColor;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (this.HoverColor != System.Drawing.Color.Empty)
                base.BackColor = this.HoverColor;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Restores the resting colour kept by the BackColor property.
            base.BackColor = this.BackColor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            base.BackColor = this.BackColor;
        }

        public System.Drawing.Color BorderColor { get; set; } = Color.Silver;

        /// <summary>
        /// Silver is the default, so BorderColor is serialized only when it differs.
        /// </summary>
        private bool ShouldSerializeBorderColor()
        {
            return BorderColor != Color.Silver;
        }

        protected override void WndProc(ref Message m)
        {
            // WM_NCPAINT lets the base paint the non-client area first, so scrollbars are drawn,
            // and WmNcPaint then draws the frame over the rest.
            const int WM_NCPAINT = 0x85;
            switch (m.Msg)
            {
                case WM_NCPAINT:
                    base.WndProc(ref m);
                    WmNcPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        public event PaintEventHandler PaintBorder;
        /// <summary>
        /// Raises PaintBorder. A subclass can override this to draw the frame itself, or call the
        /// base to keep the handlers.
        /// </summary>
        public virtual void OnPaintBorder(object sender, PaintEventArgs e)
        {
            if (PaintBorder != null)
                PaintBorder(sender, e);
        }
        private void WmNcPaint(ref Message m)
        {
            // The client rectangle is in client coordinates, so its Right and Bottom are the
            // client width and height.
            WindowsApiFunctions.GetClientRect(this.Handle, out var rectClient);
            WindowsApiFunctions.GetWindowRect(this.Handle, out var rectForm);

            int WidthFrm = rectForm.Width;
            int HeightFrm = rectForm.Height;
            // Scrollbars lie outside the client rectangle but inside the area to keep, so their
            // size is added back, with equal borders assumed on each side. A 104 x 54 window with
            // a 100 x 50 client gives an inner rectangle at (2, 2) sized 100 x 50. With a 17-pixel
            // vertical scrollbar and an 83-wide client, X stays 2 and the width is 100.
            int vScrollWidth = this.VScroll ? SystemInformation.VerticalScrollBarWidth : 0;
            int hScrollHeight = this.HScroll ? SystemInformation.HorizontalScrollBarHeight : 0;
            //Find rectangular size of the client area of the control, including any scrollbars.
            var rectCArea = new Rectangle((WidthFrm - rectClient.Right - vScrollWidth) / 2, //X coordinate of the client area
                            (HeightFrm - rectClient.Bottom - hScrollHeight) / 2, //Y coordinate of the client area
                            rectClient.Right + vScrollWidth, //Width
                            rectClient.Bottom + hScrollHeight); //Height

            //Get the graphics context to draw on the control.
            IntPtr hDC = WindowsApiFunctions.GetWindowDC(this.Handle);
            // No window DC (off Windows): the default frame that WndProc drew stays.
            if (hDC == IntPtr.Zero)
                return;
            using (Graphics g = Graphics.FromHdc(hDC))
            {
                // Excluding the inner rectangle confines drawing to the frame ring, so handlers
                // cannot paint over the client area or the scrollbars.
                g.SetClip(rectCArea, System.Drawing.Drawing2D.CombineMode.Exclude);
                OnPaintBorder(this, new PaintEventArgs(g, new Rectangle(0, 0, WidthFrm, HeightFrm)));
            }

            //Release the graphics context.
            WindowsApiFunctions.ReleaseDC(this.Handle, hDC);
        }

        /// <summary>
        /// Returns the result of WindowsApiFunctions.RedrawBorder for this control's window handle.
        /// </summary>
        public bool RedrawBorder()
        {
            return WindowsApiFunctions.RedrawBorder(this.Handle);
        }
    }
}
