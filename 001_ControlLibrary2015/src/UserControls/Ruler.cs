/*
 * Implements an on-screen ruler that the user can drag, resize and nudge with the arrow keys, and
 * that paints tick marks in pixels, centimetres or inches. A left mouse press within 3 pixels of
 * either end starts sizing and anywhere else starts a move. The flags and movePoint set by that
 * press drive MouseMove until MouseUp clears them. After a move or a keyboard nudge, EnsureVisible
 * pulls the ruler back when too little of it overlaps the screen. The context menu flips the
 * orientation or picks the unit, and then invalidates the control so OnPaint redraws it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;

namespace ControlLibrary2015.UserControls
{
    public class Ruler : System.Windows.Forms.UserControl
    {
        private RulerOrientation _rulerOrientation;
        private RulerUnits _units = RulerUnits.Pixel;
        /// <summary>
        /// This is the last mouse position in screen coordinates. It is not kept in client
        /// coordinates because the control itself moves during a drag, so a client position would
        /// shift under the cursor.
        /// </summary>
        private Point movePoint;
        /// <summary>
        /// MouseDown sets at most one of these flags, together with Capture, and a true Capture
        /// marks a drag in progress.
        /// </summary>
        private bool isMoving = false, isLeftSizing = false, isRightSizing = false,
            isTopSizing = false, isBottomSizing = false;
        private Pen _pen;
        private StringFormat _sf;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.Windows.Forms.MenuItem menuItemFlip;
        private System.Windows.Forms.MenuItem menuItemSeparator1;
        private System.Windows.Forms.MenuItem menuItemPixel;
        private System.Windows.Forms.MenuItem menuItemInch;
        private System.Windows.Forms.MenuItem menuItemCentimeter;

        public Ruler()
        {
            InitializeComponent();
            // A width below one device pixel is drawn one pixel wide, so lines stay thin.
            _pen = new Pen(Color.Black, float.Epsilon);
            // GenericTypographic drops the extra padding that default string measuring adds, so
            // the label centring in OnPaint, which uses the measured width, lines up with its
            // tick.
            _sf = new StringFormat(StringFormat.GenericTypographic);
            _sf.FormatFlags = StringFormatFlags.NoWrap;
            _sf.Trimming = StringTrimming.Character;

            this.ContextMenu = contextMenu;
        }

        public RulerOrientation Orientation
        {
            get { return _rulerOrientation; }
            set
            {
                // Returning early on an unchanged value skips the resize and the EnsureVisible
                // call below.
                if (_rulerOrientation == value)
                    return;

                _rulerOrientation = value;
                switch (_rulerOrientation)
                {
                    case RulerOrientation.Horizontal:
                        // The width and height trade places here. In the Horizontal case, the new
                        // height is the old width, raised to at least MinimumSize.Width.
                        Size = new Size(Size.Height, Math.Max(MinimumSize.Width, Size.Width));
                        break;
                    case RulerOrientation.Vertical:
                        Size = new Size(Math.Max(MinimumSize.Height, Size.Height), Size.Width);
                        break;
                }

                // Changing the size can leave most of the ruler off the screen, so its position is
                // checked again.
                EnsureVisible();
            }
        }

        public RulerUnits Units
        {
            get { return _units; }
            set { _units = value; }
        }

        private void EnsureVisible()
        {
            // Screen.FromControl picks the screen that holds the largest part of the control.
            Screen scr = Screen.FromControl(this);
            Rectangle scrRect = scr.Bounds;

            Rectangle curRec = this.Bounds;
            Rectangle result = Rectangle.Intersect(scrRect, curRec);

            // This keeps at least half of the minimum size on screen along each axis. For example,
            // on a screen spanning 0 to 1920 with a ruler of width 408 at X=1900, w=22 and the
            // overlap is 20, so X becomes max(-386, min(1900, 1898)) = 1898.
            int w = this.MinimumSize.Width / 2;
            if (result.Width < w)
                this.Location = new Point(Math.Max(scrRect.X - curRec.Width + w,
                    Math.Min(curRec.X, scrRect.Right - w)), this.Location.Y);

            int h = this.MinimumSize.Height / 2;
            if (result.Height < h)
                this.Location = new Point(this.Location.X, Math.Max(scrRect.Y - curRec.Height + h,
                    Math.Min(curRec.Y, scrRect.Bottom - h)));
        }

        private void Ruler_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only single left-button presses start a drag; a double-click, with Clicks equal to
            // 2, is ignored.
            if (e.Clicks <= 1 && e.Button == MouseButtons.Left)
            {
                switch (_rulerOrientation)
                {
                    case RulerOrientation.Horizontal:
                        // These 3-pixel end zones are the same ones that MouseMove uses to show
                        // the sizing cursor.
                        if (e.X <= 3)
                            isLeftSizing = Capture = true;
                        else if (e.X >= Width - 3)
                            isRightSizing = Capture = true;
                        else
                            isMoving = Capture = true;
                        break;
                    case RulerOrientation.Vertical:
                        if (e.Y <= 3)
                            isTopSizing = Capture = true;
                        else if (e.Y >= Height - 3)
                            isBottomSizing = Capture = true;
                        else
                            isMoving = Capture = true;
                        break;
                }

                // The press position is stored in screen coordinates so that MouseMove can compute
                // deltas that are unaffected by the control's own movement.
                movePoint = PointToScreen(new Point(e.X, e.Y));
            }
        }

        private void Ruler_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Requiring Capture means that a release with no drag started does nothing.
            if (Capture && e.Button == MouseButtons.Left)
            {
                // Setting Capture to false releases the mouse capture along with all the drag
                // flags.
                isMoving = isLeftSizing = isRightSizing = isTopSizing = isBottomSizing = Capture = false;
                EnsureVisible();

                Invalidate();
            }
        }

        private void Ruler_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Capture)
            {
                Point pt = PointToScreen(new Point(e.X, e.Y));
                Rectangle rect = this.Bounds;
                Size minSize = MinimumSize;

                // For example, if the mouse moves from screen point (100,50) to (110,52), a move
                // shifts Location by (10,2). A left-edge resize adds 10 to X and takes 10 from the
                // width, so the right edge stays where it was.
                if (isMoving)
                    this.Location = new Point(rect.X + pt.X - movePoint.X, rect.Y + pt.Y - movePoint.Y);
                else if (isLeftSizing)
                    this.Bounds = new Rectangle(rect.X + pt.X - movePoint.X, rect.Y,
                        rect.Width - pt.X + movePoint.X, minSize.Height);
                else if (isRightSizing)
                    this.Size = new Size(rect.Width + pt.X - movePoint.X, rect.Height);
                else if (isTopSizing)
                    this.Bounds = new Rectangle(rect.X, rect.Y + pt.Y - movePoint.Y,
                        minSize.Width, rect.Height - pt.Y + movePoint.Y);
                else if (isBottomSizing)
                    this.Size = new Size(minSize.Width, rect.Height + pt.Y - movePoint.Y);

                // movePoint is updated on every event so that each delta covers only the movement
                // since the previous event; without this, the offsets would pile up.
                movePoint = pt;
            }
            else
            {
                // When no drag is in progress, only the cursor changes, to hint at the sizing
                // zones.
                switch (_rulerOrientation)
                {
                    case RulerOrientation.Horizontal:
                        if (e.X <= 3 || e.X >= Width - 3)
                            Cursor = Cursors.SizeWE;
                        else
                            Cursor = Cursors.Default;
                        break;
                    case RulerOrientation.Vertical:
                        if (e.Y <= 3 || e.Y >= Height - 3)
                            Cursor = Cursors.SizeNS;
                        else
                            Cursor = Cursors.Default;
                        break;
                }
            }
        }

        private void Ruler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Holding Shift moves or resizes by 10 pixels instead of 1.
            int delta = 1;
            if (e.Shift)
                delta = 10;

            if (e.KeyCode == Keys.Left)
            {
                // Ctrl with Left or Right changes the width only for a horizontal ruler; Ctrl with
                // Up or Down changes the height for any ruler that is not horizontal. In every
                // other case the arrow key moves the ruler.
                if (e.Control && _rulerOrientation == RulerOrientation.Horizontal)
                    this.Width -= delta;
                else
                    this.Location = new Point(this.Location.X - delta, this.Location.Y);
                EnsureVisible();
                Invalidate();
            }
            else if (e.KeyCode == Keys.Right)
            {
                if (e.Control && _rulerOrientation == RulerOrientation.Horizontal)
                    this.Width += delta;
                else
                    this.Location = new Point(this.Location.X + delta, this.Location.Y);
                EnsureVisible();
                Invalidate();
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (e.Control && _rulerOrientation != RulerOrientation.Horizontal)
                    this.Height -= delta;
                else
                    this.Location = new Point(this.Location.X, this.Location.Y - delta);
                EnsureVisible();
                Invalidate();
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (e.Control && _rulerOrientation != RulerOrientation.Horizontal)
                    this.Height += delta;
                else
                    this.Location = new Point(this.Location.X, this.Location.Y + delta);
                EnsureVisible();
                Invalidate();
            }
        }

        /// <summary>
        /// Masking with KeyCode strips the modifier bits, so the Shift and Ctrl arrow combinations
        /// that Ruler_KeyDown uses are accepted as input keys too.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // The arrow keys reach Ruler_KeyDown instead of moving the focus.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        private void menuItemFlip_Click(object sender, System.EventArgs e)
        {
            // Going through the Orientation property, rather than the field, makes the resize and
            // the EnsureVisible check run.
            this.Orientation = (Orientation == RulerOrientation.Horizontal)
                ? RulerOrientation.Vertical
                : RulerOrientation.Horizontal;

            this.Invalidate();
        }

        private void menuItemPixel_Click(object sender, System.EventArgs e)
        {
            // Each menu handler keeps the three check marks exclusive itself. The Units setter
            // does not repaint, so each handler calls Invalidate.
            this.Units = RulerUnits.Pixel;
            this.menuItemPixel.Checked = true;
            this.menuItemInch.Checked = false;
            this.menuItemCentimeter.Checked = false;

            this.Invalidate();
        }

        private void menuItemInch_Click(object sender, System.EventArgs e)
        {
            this.Units = RulerUnits.Inch;
            this.menuItemPixel.Checked = false;
            this.menuItemInch.Checked = true;
            this.menuItemCentimeter.Checked = false;

            this.Invalidate();
        }

        private void menuItemCentimeter_Click(object sender, System.EventArgs e)
        {
            this.Units = RulerUnits.Centimeters;
            this.menuItemPixel.Checked = false;
            this.menuItemInch.Checked = false;
            this.menuItemCentimeter.Checked = true;

            this.Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics grfx = e.Graphics;

            int unit = 10;
            int mapping = 1;
            int small = 5;
            int large = 10;
            int numbers = 10;
            // Device pixels per world unit. The page unit stays in pixels: libgdiplus places text in
            // pixels whatever the unit and does not implement TransformPoints.
            float scale = 1f;
            // The DPI is taken along the ruler's long axis, so the physical units scale correctly
            // in either orientation.
            float dpi = (_rulerOrientation == RulerOrientation.Horizontal) ? grfx.DpiX : grfx.DpiY;

            switch (this.Units)
            {
                case RulerUnits.Pixel:
                    // In pixel units, scale is 1. There is a tick every 5 px, a medium tick every
                    // 10, a long tick every 50, and a label every 100 that shows i itself.
                    mapping = 5;
                    small = 10;
                    large = 50;
                    numbers = 100;
                    unit = 1;
                    break;
                case RulerUnits.Centimeters:
                    // The world unit is a millimetre. At 96 DPI, scale is about 3.78 px per mm,
                    // with a tick every mm, a medium tick every 5, and a long tick with a label
                    // every 10 showing i/10, the count in centimetres.
                    scale = dpi / 25.4f;
                    mapping = 1;
                    small = 5;
                    large = 10;
                    numbers = 10;
                    unit = 10;
                    break;
                case RulerUnits.Inch:
                    // The world unit is one twelfth of an inch. At 96 DPI, scale is 8 px, with a
                    // medium tick every 2, a long tick every 6, and a label every 12 showing whole
                    // inches.
                    scale = dpi / 12f;
                    mapping = 1;
                    small = 2;
                    large = 6;
                    numbers = 12;
                    unit = 12;
                    break;
            }

            // ext is 5 device pixels, so a long tick is 15 px in every unit. The sum of both sides,
            // in world units, covers the long side in either orientation. Ticks past the edge are
            // clipped.
            float ext = 5f;
            // For example, a ruler of 408 by 57 measured in centimetres at 96 DPI gives 465 /
            // 3.78, which is about 123 mm of ticks.
            int len = (int)((Width + Height) / scale);

            if (_rulerOrientation == RulerOrientation.Vertical)
            {
                // The rotation is applied first and then the shift by Width, so a point (x, y)
                // lands at (Width - y, x). The ticks therefore run down the control and grow
                // leftward from its right edge.
                grfx.RotateTransform(90f, MatrixOrder.Prepend);
                grfx.TranslateTransform(Width, 0f, MatrixOrder.Append);
            }

            float extRate = 1f;
            for (int i = 0; i < len; i += mapping)
            {
                extRate = 1f;
                // For example, in pixel units i=5 draws a 5-px tick, i=10 a 10-px tick, and i=50 a
                // 15-px tick.
                if (i % small == 0)
                    if (i % large == 0)
                        extRate = 3f;
                    else
                        extRate = 2f;

                grfx.DrawLine(_pen, i * scale, 0, i * scale, extRate * ext);

                if (i % numbers == 0)
                {
                    // Integer division turns i into the label, and the invariant culture keeps the
                    // digits the same on every system. The label sits just below its tick, shifted
                    // left by half its measured width.
                    string s = (i / unit).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    SizeF sz = grfx.MeasureString(s, Font, len, _sf);
                    grfx.DrawString(s, Font, Brushes.Black, i * scale - sz.Width / 2, extRate * ext, _sf);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds the designer-created components; the base call then
            // disposes the control itself.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemFlip = new System.Windows.Forms.MenuItem();
            this.menuItemSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuItemPixel = new System.Windows.Forms.MenuItem();
            this.menuItemInch = new System.Windows.Forms.MenuItem();
            this.menuItemCentimeter = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemFlip,
                                                                                         this.menuItemSeparator1,
                                                                                         this.menuItemPixel,
                                                                                         this.menuItemInch,
                                                                                         this.menuItemCentimeter});
            // 
            // menuItemFlip
            // 
            this.menuItemFlip.Index = 0;
            this.menuItemFlip.Text = "Schimba orientarea";
            this.menuItemFlip.Click += new System.EventHandler(this.menuItemFlip_Click);
            // 
            // menuItemSeparator1
            // 
            this.menuItemSeparator1.Index = 1;
            this.menuItemSeparator1.Text = "-";
            this.menuItemSeparator1.Visible = false;
            // 
            // menuItemPixel
            // 
            this.menuItemPixel.Checked = true;
            this.menuItemPixel.Index = 2;
            this.menuItemPixel.Text = "Pixeli";
            this.menuItemPixel.Click += new System.EventHandler(this.menuItemPixel_Click);
            // 
            // menuItemInch
            // 
            this.menuItemInch.Index = 3;
            this.menuItemInch.Text = "Inch";
            this.menuItemInch.Click += new System.EventHandler(this.menuItemInch_Click);
            // 
            // menuItemCentimeter
            // 
            this.menuItemCentimeter.Index = 4;
            this.menuItemCentimeter.Text = "Centimetri";
            this.menuItemCentimeter.Click += new System.EventHandler(this.menuItemCentimeter_Click);
            // 
            // Ruler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.MinimumSize = new System.Drawing.Size(45, 45);
            this.Name = "Ruler";
            this.Size = new System.Drawing.Size(408, 57);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Ruler_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ruler_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
