/*
 * Owner-draws a WinForms tab control whose tabs have slanted or bevelled leading edges, hover and
 * selection gradients, optional images, bold selected captions and a close box, and lets whole
 * forms be hosted as tab pages. Painting and mouse handling both rebuild a tab's outline with
 * GetPath, so the tab shape, the caption position and the close box share the same offsets. The
 * repaintCurrentTab flag carries hover state from painting into OnMouseMove. The isFirstMouseDown
 * flag on each page is set in OnDeselected and cleared in OnMouseDown, so the first click on a
 * reselected tab only selects it. AddTabForm embeds a form and merges its menu into the host
 * form's menu, and closing through the close box reverts that merge. Pages are cast to TabPageEx
 * during custom painting and mouse handling, so pages of any other type make those casts throw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.TabControls.Classes;

namespace ControlLibrary2015.TabControls
{
    [ToolboxBitmap(typeof(TabControl))]
    [Designer(typeof(ControlDesigner_TabControlEx))]
    public class TabControlEx : TabControl
    {
        /// <summary>
        /// Created lazily by the LookAndFeel getter; the constructor touches it first when it sets
        /// DisplayManager, so it exists from construction onward.
        /// </summary>
        LookAndFeel _lookAndFeel;
        /// <summary>
        /// Set by PaintTabCloseButton while the cursor is over the close box, and cleared by hover
        /// painting in PaintTabBackground or after OnMouseMove repaints the selected tab.
        /// </summary>
        private bool repaintCurrentTab = false; // used to determine if the current tabpage needs repaint to update forecolor

        /// <summary>
        /// A separate lazily created instance that ShouldSerializeLookAndFeel compares against; it
        /// is hidden from the designer.
        /// </summary>
        LookAndFeel _defaultLookAndFeel;

        /// <summary>
        /// Mirrors the Win32 RECT layout (left, top, right, bottom as 32-bit ints) so WndProc can
        /// read and write the lParam of TCM_ADJUSTRECT through Marshal; a C# struct is laid out
        /// sequentially by default, which keeps this field order meaningful.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        /// <summary>
        /// Tab control message that converts between the window rectangle and the page display
        /// rectangle; WndProc widens the result.
        /// </summary>
        const int TCM_ADJUSTRECT = 0x1328;

        /// <summary>
        /// DefaultValue only tells the designer which value need not be serialized; the constructor
        /// is what actually assigns Hand.
        /// </summary>
        [DefaultValue(typeof(Cursors), "Hand")]
        public override Cursor Cursor { get => base.Cursor; set => base.Cursor = value; }

        /// <summary>
        /// Turns custom drawing on by setting DisplayManager to Custom, so OnPaint takes the
        /// owner-drawn path unless it is switched back to Default. The font is cloned, so the
        /// control gets its own copy rather than the shared DEFAULT_FONT instance.
        /// </summary>
        public TabControlEx()
        {
            Cursor = Cursors.Hand;

            //set default value for DisplayManager to Custom
            LookAndFeel.DisplayManager = DisplayManager.Custom;
            this.Size = new Size(280, 150);
            Font = (Font)DEFAULT_VALUES.DEFAULT_FONT.Clone();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabControlEx
            // 
            this.Size = new System.Drawing.Size(280, 150);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shadows the base property only to attach a designer default of width 0 and height 25;
        /// reads and writes still go to the base TabControl.
        /// </summary>
        [DefaultValue(typeof(Size), "0,25")]
        public new Size ItemSize
        {
            get => base.ItemSize;
            set => base.ItemSize = value;
        }

        /// <summary>
        /// As with ItemSize, only the designer default differs: 6 horizontal and 1 vertical pixel
        /// of padding around each caption.
        /// </summary>
        [DefaultValue(typeof(Point), "6,1")]
        public new Point Padding
        {
            get => base.Padding;
            set => base.Padding = value;
        }
        /// <summary>
        /// Gives the control a 1 pixel margin on every side when it is laid out in a container.
        /// </summary>
        protected override Padding DefaultMargin { get { return new Padding(1); } }

        [DefaultValue(typeof(Font), "Arial, 8pt, style=Regular")]
        public override Font Font { get => base.Font; set => base.Font = value; }

        /// <summary>
        /// Content visibility makes the designer write the properties of this object instead of
        /// replacing it, which is why the property has no setter.
        /// </summary>
        [Category("Proprietatile mele"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Setari legate de modul in care arata tabcontrol-ul."),
        AmbientValue((string)null)]
        public LookAndFeel LookAndFeel
        {
            get
            {
                if (this._lookAndFeel == null)
                    this._lookAndFeel = new LookAndFeel(this);
                return this._lookAndFeel;
            }
        }

        /// <summary>
        /// The designer finds this method through the ShouldSerialize name pattern; LookAndFeel is
        /// written out only when the != operator reports that it differs from DefaultLookAndFeel.
        /// </summary>
        public bool ShouldSerializeLookAndFeel()
        {
            return this.LookAndFeel != this.DefaultLookAndFeel;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public LookAndFeel DefaultLookAndFeel
        {
            get
            {
                if (_defaultLookAndFeel == null)
                    this._defaultLookAndFeel = new LookAndFeel(this);
                return this._defaultLookAndFeel;
            }
            set { _defaultLookAndFeel = value; }
        }

        /// <summary>
        /// Re-declared so the designer opens TabPageCollectionEditorEx instead of the stock
        /// collection editor; the collection itself is still the base one.
        /// </summary>
        [Editor(typeof(TabPageCollectionEditorEx), typeof(UITypeEditor))]
        public new TabControl.TabPageCollection TabPages
        {
            get { return base.TabPages; }
        }


        /// <summary>
        /// Builds the outline of tab index in client coordinates from GetTabRect, for Top and
        /// Bottom alignment. The first tab in a row is widened 3 pixels (Top) or 4 (Bottom) to the
        /// left and gets a slant spanning half the tab height; other tabs get a short 4 pixel
        /// bevel. Selected tabs reach 2 pixels further from the page than the others. On Top
        /// alignment, tabs on rows other than the last are closed along their bottom edge. A new
        /// path is returned on each call.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetPath(int index)
        {
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath.Reset();

            Rectangle r = this.GetTabRect(index);
            bool isFirstTabPageInRow = this.IsFirstTabPageInRow(index, r);
            int row = this.GetTabRow(r);

            TabAlignment alignment = this.Alignment;
            switch (alignment)
            {
                case TabAlignment.Top:
                    if (isFirstTabPageInRow)
                    {
                        r.Location = new Point(r.Left - 3, r.Top);
                        r.Width += 3;
                        // GetTabRow counts rows from the top, so on Top alignment the last row is
                        // the one next to the page; tabs in earlier rows are closed at Bottom - 2
                        // instead of opening onto the page.
                        if (row < this.RowCount - 1)
                        {
                            // With height 25, the slant runs from the bottom left corner to r.Left
                            // + 12, two pixels below the top edge.
                            graphicsPath.AddLine(r.Left, r.Bottom - 2, r.Left + r.Height / 2, r.Top + 2);
                            graphicsPath.AddLine(r.Left + r.Height / 2 + 4, r.Top, r.Right - 3, r.Top);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom - 2, r.Left, r.Bottom - 2);
                        }
                        else if (index == this.SelectedIndex)
                        {
                            // The selected first tab starts one pixel below its rectangle and is
                            // left open at the bottom, so no outline line separates it from the
                            // page.
                            graphicsPath.AddLine(r.Left + 1, r.Bottom + 1, r.Left + r.Height / 2, r.Top + 2);
                            graphicsPath.AddLine(r.Left + r.Height / 2 + 4, r.Top - 2, r.Right - 3, r.Top - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom + 1);
                        }
                        else
                        {
                            graphicsPath.AddLine(r.Left + 1, r.Bottom + 1, r.Left + r.Height / 2, r.Top + 2);
                            graphicsPath.AddLine(r.Left + r.Height / 2 + 4, r.Top, r.Right - 3, r.Top);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom + 1);
                        }
                    }
                    else
                    {
                        if (row < this.RowCount - 1)
                        {
                            graphicsPath.AddLine(r.Left, r.Top + 6, r.Left + 4, r.Top + 2);
                            graphicsPath.AddLine(r.Left + 8, r.Top, r.Right - 3, r.Top);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom - 2, r.Left, r.Bottom - 2);
                        }
                        else if (index == this.SelectedIndex)
                        {
                            // The start is pushed left by Height / 2 - 5, which is 7 pixels for
                            // height 25, so the selected tab overlaps its left neighbour; the
                            // fourth line closes the shape along the bottom.
                            graphicsPath.AddLine(r.Left + (5 - r.Height / 2), r.Bottom + 1, r.Left + 4, r.Top + 2);
                            graphicsPath.AddLine(r.Left + 8, r.Top - 2, r.Right - 3, r.Top - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom + 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom + 1, r.Left + (5 - r.Height / 2), r.Bottom + 1);
                        }
                        else
                        {
                            graphicsPath.AddLine(r.Left, r.Top + 6, r.Left + 4, r.Top + 2);
                            graphicsPath.AddLine(r.Left + 8, r.Top, r.Right - 3, r.Top);
                            graphicsPath.AddLine(r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom + 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom + 1, r.Left, r.Bottom + 1);
                        }
                    }

                    break;

                case TabAlignment.Bottom:
                    if (isFirstTabPageInRow)
                    {
                        // Mirrors the Top case, with the slant running from the top edge down
                        // toward the tab bottom; Bottom alignment has no separate branch for back
                        // rows.
                        r.Location = new Point(r.Left - 4, r.Top);
                        r.Width += 4;
                        if (index == SelectedIndex)
                        {
                            graphicsPath.AddLine(r.Left + 1, r.Top - 2, r.Left + r.Height / 2 + 2, r.Bottom - 1);
                            graphicsPath.AddLine(r.Left + r.Height / 2 + 4, r.Bottom + 1, r.Right - 1, r.Bottom + 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom + 1, r.Right - 1, r.Top - 2);
                        }
                        else
                        {
                            graphicsPath.AddLine(r.Left + 1, r.Top - 2, r.Left + r.Height / 2 + 2, r.Bottom - 2);
                            graphicsPath.AddLine(r.Left + r.Height / 2 + 4, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom - 1, r.Right - 1, r.Top - 2);
                        }
                    }
                    else
                    {
                        if (index == SelectedIndex)
                        {
                            graphicsPath.AddLine(r.Left + (5 - r.Height / 2), r.Top - 2, r.Left + 4, r.Bottom - 1);
                            graphicsPath.AddLine(r.Left + 6, r.Bottom + 1, r.Right - 3, r.Bottom + 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom + 1, r.Right - 1, r.Top - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Top - 2, r.Left + (5 - r.Height / 2), r.Top - 2);
                        }
                        else
                        {
                            graphicsPath.AddLine(r.Left, r.Bottom - 6, r.Left + 4, r.Bottom - 2);
                            graphicsPath.AddLine(r.Left + 6, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                            graphicsPath.AddLine(r.Right - 1, r.Bottom - 1, r.Right - 1, r.Top - 2);
                            graphicsPath.AddLine(r.Right - 1, r.Top - 2, r.Left, r.Top - 2);
                        }
                    }

                    break;

                // Left and Right get no outline, so the fill and the border draw nothing for these
                // alignments.
                case TabAlignment.Left:
                    break;

                case TabAlignment.Right:
                    break;
            }
            return graphicsPath;
        }

        /// <summary>
        /// Index 0 is always first. TabAlignment.Top and Bottom are the enum values 0 and 1, so
        /// horizontal strips treat a tab starting at x = 2 as the start of a row, and vertical
        /// strips test y = 2 instead.
        /// </summary>
        public bool IsFirstTabPageInRow(int tabIndex, Rectangle tabRect)
        {
            if (tabIndex <= 0)
                return true;
            else if ((int)this.Alignment <= 1)
            {
                if (tabRect.X == 2)
                    return true;
            }
            else if (tabRect.Y == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Derives the row from the tab's offset and size, assuming a 2 pixel inset and equal tab
        /// sizes. Top: a tab at y = 27 with height 25 gives (27 - 2) / 25 = 1. Bottom counts up
        /// from the lower edge: in a control 150 high, a tab at y = 123 gives (150 - 123 - 2) / 25
        /// - 1 = 0. Left and Right use x and width the same way.
        /// </summary>
        public int GetTabRow(Rectangle tabRect)
        {
            int num = -1;
            TabAlignment alignment = this.Alignment;
            switch (alignment)
            {
                case TabAlignment.Top:
                    num = (tabRect.Y - 2) / tabRect.Height;
                    break;

                case TabAlignment.Bottom:
                    num = (this.Height - tabRect.Y - 2) / tabRect.Height - 1;
                    break;

                case TabAlignment.Left:
                    num = (tabRect.X - 2) / tabRect.Width;
                    break;

                case TabAlignment.Right:
                    num = (this.Width - tabRect.X - 2) / tabRect.Width - 1;
                    break;
            }
            return num;
        }

        /// <summary>
        /// In Default mode the native control paints everything. Otherwise the parent's pixels go
        /// down first, then every tab in index order, and last the page frame, whose line in the
        /// page colour must come after the tabs so it covers the selected tab's edge against the
        /// page.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.LookAndFeel.DisplayManager == DisplayManager.Default)
            {
                base.OnPaint(e);
                return;
            }

            PaintTransparentBackground(e.Graphics, ClientRectangle);
            if (this.TabCount > 0)
            {
                for (int i = 0; i < this.TabCount; i++)
                    this.PaintTab(e, i);
            }
            PaintSelectedTabBorder(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // A hidden or zero-sized control skips painting entirely.
            if (!this.Visible || this.Height == 0 || this.Width == 0)
                return;
            // Design surfaces get a plain gradient instead of the parent's image.
            if (this.DesignMode)
            {
                LinearGradientBrush backbrush = new LinearGradientBrush(this.Bounds, SystemColors.ControlLightLight,
                                                                       SystemColors.ControlLight, LinearGradientMode.Vertical);
                pevent.Graphics.FillRectangle(backbrush, this.Bounds);
                backbrush.Dispose();
                return;
            }
            PaintTransparentBackground(pevent.Graphics, this.ClientRectangle);
        }

        /// <summary>
        /// Fakes transparency by having the parent paint itself into this control's Graphics. With
        /// no pages, the area is white with a light gray frame one pixel inside the edge; without a
        /// parent, a vertical system-colour gradient is used.
        /// </summary>
        private void PaintTransparentBackground(Graphics g, Rectangle clipRect)
        {
            if (TabPages.Count == 0)
            {
                SolidBrush b = new SolidBrush(Color.White);
                g.FillRectangle(b, clipRect);
                b.Dispose();
                clipRect.Inflate(-1, -1);
                g.DrawRectangle(Pens.LightGray, clipRect);
            }
            else if (Parent != null)
            {
                // Moves the clip rectangle into parent coordinates; for a control at (10, 20),
                // clip origin (0, 0) becomes (10, 20).
                clipRect.Offset(Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                // Saving the state lets the translation and smoothing change below be undone
                // before tabs are drawn on the same Graphics.
                GraphicsState state = g.Save();
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                try
                {
                    // Shifting by -Location makes whatever the parent draws at its own coordinates
                    // land at this control's origin.
                    g.TranslateTransform(-Location.X, -Location.Y);
                    this.InvokePaintBackground(this.Parent, e);
                    this.InvokePaint(this.Parent, e);
                }
                finally
                {
                    g.Restore(state);
                    clipRect.Offset(-Location.X, -Location.Y);
                }
            }
            else
            {
                LinearGradientBrush backbrush = new LinearGradientBrush(this.Bounds, SystemColors.ControlLightLight,
                                                                      SystemColors.ControlLight, LinearGradientMode.Vertical);
                g.FillRectangle(backbrush, this.Bounds);
                backbrush.Dispose();
            }
        }

        /// <summary>
        /// The order sets the layering: fill, then outline, then close box, image and caption on
        /// top. PaintTabCloseButton switches the Graphics to anti-aliasing and leaves it that way
        /// for the drawing that follows.
        /// </summary>
        private void PaintTab(PaintEventArgs e, int index)
        {
            GraphicsPath path = GetPath(index);
            PaintTabBackground(e.Graphics, index, path);
            PaintTabBorder(e.Graphics, index, path);
            if (((TabPageEx)this.TabPages[index]).Closable)
                PaintTabCloseButton(e.Graphics, index, path);
            PaintTabImage(e.Graphics, index);
            PaintTabText(e.Graphics, index);
        }

        /// <summary>
        /// Picks one gradient by priority: dim gray for disabled pages, then the selected colours,
        /// then hover colours for a tab under the cursor, otherwise the normal tab colours. The
        /// bounds come from a fresh GetPath while the fill uses the passed path; a bounding box of
        /// 1 pixel or less, as with the empty Left and Right paths, skips the fill.
        /// </summary>
        private void PaintTabBackground(Graphics graph, int index, GraphicsPath path)
        {
            RectangleF rect = GetPath(index).GetBounds();
            TabPageEx page = ((TabPageEx)TabPages[index]);
            if (rect.Height > 1 && rect.Width > 1)
            {
                Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LookAndFeel.TabColor.Color1,
                                                              LookAndFeel.TabColor.Color2, LinearGradientMode.Vertical);
                if (!((TabPageEx)TabPages[index]).Enabled)
                    b = new System.Drawing.Drawing2D.LinearGradientBrush
                        (rect, Color.DimGray, Color.DimGray, LinearGradientMode.Vertical);
                else
                    if (index == SelectedIndex)
                    b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LookAndFeel.TabSelectedColor.Color1,
                                          LookAndFeel.TabSelectedColor.Color2, LinearGradientMode.Vertical);
                else
                    if (rect.Contains(PointToClient(Cursor.Position)) && ((TabPageEx)TabPages[index]).Enabled)
                {
                    // Hover is tested against the cursor position at paint time, so the colour
                    // changes only when the tab is repainted; a hover fill also clears
                    // repaintCurrentTab.
                    b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LookAndFeel.TabHoverColor.Color1,
                                          LookAndFeel.TabHoverColor.Color2, LinearGradientMode.Vertical);
                    repaintCurrentTab = false;
                }
                graph.FillPath(b, path);
                b.Dispose();
            }
        }

        /// <summary>
        /// Frames the selected page, or page 0 when none is selected, one pixel outside its bounds.
        /// It then overdraws the selected tab's edge against the page in the page's BackColor, so
        /// tab and page read as one surface.
        /// </summary>
        private void PaintSelectedTabBorder(Graphics g)
        {
            if (TabCount > 0)
            {
                Rectangle rp = TabPages[0].Bounds;
                if (SelectedTab != null)
                    rp = SelectedTab.Bounds;
                rp.Inflate(1, 1);
                ControlPaint.DrawBorder(g, rp, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
            }
            if (SelectedIndex == -1) return;
            Rectangle r = GetTabRect(SelectedIndex);
            // For Left and Right alignment, start and end stay at the origin.
            Point start = new Point(0, 0), end = new Point(0, 0);
            // Use the first row bottom border for the selected tab
            System.Windows.Forms.TabAlignment alignment = this.Alignment;
            switch (alignment)
            {
                case TabAlignment.Top:
                    // Index 0 is treated as the first tab, so its line starts at r.Left. Other
                    // tabs start Height / 2 - 6 pixels further left, 6 for height 25, to reach
                    // under the slant that GetPath gives a selected tab.
                    if (SelectedIndex == 0)
                    {
                        start = new Point(r.Left, r.Bottom + 1);
                        end = new Point(r.Right - 2, r.Bottom + 1);
                    }
                    else
                    {
                        start = new Point(r.Left + 6 - r.Height / 2, r.Bottom + 1);
                        end = new Point(r.Right - 2, r.Bottom + 1);
                    }
                    break;

                case TabAlignment.Bottom:
                    if (SelectedIndex == 0)
                    {
                        start = new Point(r.Left + 1, r.Top - 2);
                        end = new Point(r.Right - 2, r.Top - 2);
                    }
                    else
                    {
                        start = new Point(r.Left + 6 - r.Height / 2, r.Top - 2);
                        end = new Point(r.Right - 2, r.Top - 2);
                    }

                    break;
            }
            using (Pen pen = new Pen(TabPages[SelectedIndex].BackColor))
            {
                g.DrawLine(pen, start, end);
            }
        }

        /// <summary>
        /// The selected tab is outlined in the same ActiveBorder colour as the page frame; other
        /// tabs use ControlDark.
        /// </summary>
        private void PaintTabBorder(Graphics graph, int index, GraphicsPath path)
        {
            Pen p = new Pen(SystemColors.ControlDark);
            if (index == SelectedIndex)
                p = new Pen(SystemColors.ActiveBorder);
            graph.DrawPath(p, path);
            p.Dispose();
        }

        /// <summary>
        /// Draws only on the selected tab. The box is 14 by 14, placed 18 pixels left of the path's
        /// right edge and a fixed 6 pixels from the control's top; OnMouseDown hit-tests with the
        /// same offsets from GetTabRect. On hover it is filled with ActiveBorder, gets a white
        /// inner frame and a red pen, and sets repaintCurrentTab.
        /// </summary>
        private void PaintTabCloseButton(Graphics graphics, int index, GraphicsPath path)
        {
            if (SelectedIndex == index)
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                RectangleF r = path.GetBounds();
                RectangleF r2 = new RectangleF(r.Right - 18, 6, 14, 14);
                Pen p = new Pen(SystemColors.ControlDarkDark, 2);
                // fill close button
                System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush
                    (r2, SystemColors.Control, SystemColors.ControlLight, LinearGradientMode.Vertical);

                System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend(3);
                // Every colour in the blend is the same, so the gradient fills as solid
                // ActiveBorder; the positions start at 0 and end at 1, as InterpolationColors
                // requires.
                blend.Colors = new Color[] { SystemColors.ActiveBorder, SystemColors.ActiveBorder, SystemColors.ActiveBorder, SystemColors.ActiveBorder };
                blend.Positions = new float[] { 0f, 0.4f, 0.5f, 1f };

                b.InterpolationColors = blend;
                if (r2.Contains(PointToClient(Cursor.Position)))
                {
                    graphics.FillRectangle(b, r2);
                    graphics.DrawRectangle(Pens.White, r2.X + 1, 7, r2.Width - 2, r2.Height - 2);
                    p = new Pen(Color.Red, 2);
                    repaintCurrentTab = true;
                }
                else
                {
                    var backgroundBrush = new SolidBrush(SystemColors.ControlLightLight);
                    graphics.FillRectangle(backgroundBrush, r2);
                }

                // Only SharpEdge draws a mark, a single stroke; the other styles leave the box
                // empty.
                switch (LookAndFeel.TabDrawStyle)
                {
                    case DrawingStyle.SharpEdge:
                        graphics.DrawLine(p, r.Right - 7, 8, r.Right - 5, 17);
                        break;

                    case DrawingStyle.RoundedCorner:
                        break;

                    case DrawingStyle.Straight:
                        break;
                }

                b.Dispose();
                p.Dispose();
            }
        }

        /// <summary>
        /// An image index wins over an image key, and both need ImageList. The first tab's image
        /// sits 21 pixels in and the others 4; each is drawn square at the tab height minus 2, 4
        /// pixels from the control's top.
        /// </summary>
        private void PaintTabImage(Graphics graph, int index)
        {
            // ImageKey is null on Mono while no key is set, hence the ?. here and in PaintTabText.
            Image img = null;
            if (TabPages[index].ImageIndex > -1 && ImageList != null)
                img = ImageList.Images[TabPages[index].ImageIndex];
            else
                if (TabPages[index].ImageKey?.Trim().Length > 0 && ImageList != null)
                img = ImageList.Images[TabPages[index].ImageKey];
            if (img != null)
            {
                Rectangle r = GetTabRect(index);
                if (index == 0)
                    graph.DrawImage(img, r.Left + 21, 4, r.Height - 2, r.Height - 2);
                else
                    graph.DrawImage(img, r.Left + 4, 4, r.Height - 2, r.Height - 2);
            }
        }

        /// <summary>
        /// Places the caption in the path bounds narrowed by 6 pixels. The image offset equals
        /// PaintTabImage's image width, Height - 2, and applies only with an ImageList and either
        /// an index or a key other than (none). The start moves past the slant for a row's first
        /// tab (2 + Height / 2, 14 for height 25), by 14 for a selected tab, whose outline starts 7
        /// pixels further left, and by 8 otherwise.
        /// </summary>
        private void PaintTabText(Graphics g, int index)
        {
            Rectangle r = GetTabRect(index);
            int imageOffset = 0;
            if (this.TabPages[index].ImageIndex > -1 ||
                (this.TabPages[index].ImageKey?.Trim().Length > 0 && this.TabPages[index].ImageKey.Trim() != "(none)"))
            {
                if (ImageList != null)
                {
                    imageOffset = r.Height - 2;
                }
            }
            string Text = TabPages[index].Text;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            // Underlines the & character, the same mnemonic that ProcessMnemonic responds to.
            sf.HotkeyPrefix = HotkeyPrefix.Show;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            Brush b = null;
            if (!(TabPages[index] as TabPageEx).Enabled)
            {
                b = new SolidBrush(Color.Silver);
            }
            else
            {
                b = new SolidBrush((TabPages[index] as TabPageEx).TabForeColor);
            }
            Font f = Font;
            RectangleF rect = GetPath(index).GetBounds();
            rect.Width -= 6;
            bool isFirstTabPageInRow = this.IsFirstTabPageInRow(index, r);
            if (index == SelectedIndex)
            {
                // The selected caption is drawn bold.
                f = new Font(Font, FontStyle.Bold);
                if (isFirstTabPageInRow)
                    rect.X = rect.Left + 2 + r.Height / 2 + imageOffset;
                else
                    rect.X = rect.Left + 14 + imageOffset;
            }
            else
            {
                if (isFirstTabPageInRow)
                    rect.X = rect.Left + 2 + r.Height / 2 + imageOffset;
                else
                    rect.X = rect.Left + 8 + imageOffset;
            }
            g.DrawString(Text, f, b, rect, sf);
            // dispose after use
            try
            {
                b.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks the page being left, so the next click after returning to it only selects it;
        /// OnMouseDown consumes the flag.
        /// </summary>
        protected override void OnDeselected(TabControlEventArgs e)
        {
            if (e.TabPage != null)
                ((TabPageEx)e.TabPage).isFirstMouseDown = true;
            base.OnDeselected(e);
        }

        /// <summary>
        /// Disabled pages cannot be selected by the user. When the disabled page is the only page,
        /// the click closes the form held in its first control and removes the page, so a lone
        /// disabled tab can still be dismissed.
        /// </summary>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            var tabpage = (TabPageEx)e.TabPage;

            if (e.Action == TabControlAction.Selecting && tabpage != null && !tabpage.Enabled)
            {
                // Cancel selecting of tabpage if it is disabled
                e.Cancel = true;

                // delete the clicked tabpage if it is the only current tabpage
                if (e.TabPageIndex == 0 && this.TabPages.Count == 1)
                {
                    // close the hosted form first
                    if(this.TabPages[0].Controls.Count>0)
                    {
                        Form frm = this.TabPages[0].Controls[0] as Form;
                        if(frm != null)
                        {
                            frm.Close();
                        }
                    }
                    // Close tabpage (a hosted form that closed has already taken it)
                    this.TabPages.Remove(tabpage);
                }
            }
            base.OnSelecting(e);
        }

        /// <summary>
        /// When a disabled page ends up selected, selection moves to the next page, or to the
        /// previous one if it is the last; with pages A, B and C and C disabled, B becomes
        /// selected, while a single page stays as it is. Invalidate then redraws every tab so bold
        /// captions and selection colours follow.
        /// </summary>
        protected override void OnSelected(TabControlEventArgs e)
        {
            var tabpage = (TabPageEx)e.TabPage;

            if (e.Action == TabControlAction.Selected && tabpage != null && !tabpage.Enabled)
            {
                // If active tabpage is disabled
                // make the next enabled tabpage the active one
                if (this.TabPages.Count > e.TabPageIndex + 1)
                {
                    this.SelectedIndex = e.TabPageIndex + 1;
                }
                else if (e.TabPageIndex > 0)
                {
                    this.SelectedIndex = e.TabPageIndex - 1;
                }
            }

            base.OnSelected(e);
            Invalidate();
        }

        /// <summary>
        /// Alt plus an underlined letter switches tabs: the first page whose Text carries the
        /// matching &amp; mnemonic is selected and focused, so with duplicate mnemonics the lower
        /// index wins.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            foreach (TabPage page in TabPages)
            {
                if (IsMnemonic(charCode, page.Text))
                {
                    SelectedTab = page;
                    Focus();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hover feedback is drawn straight onto a Graphics from CreateGraphics rather than by
        /// invalidating. While the cursor is over the selected tab, a closable tab redraws its
        /// close box, which updates its hover look; a non-closable tab is repainted once when
        /// repaintCurrentTab is set, and then the flag is cleared.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // MouseMove event occurs when mouse moves
            if (!DesignMode && TabPages.Count > 0 && SelectedIndex >= 0)
            {
                using (GraphicsPath path = GetPath(SelectedIndex))
                if (path.GetBounds().Contains(PointToClient(Cursor.Position)))
                {
                    // If mouse moved to slected tab, repaint close button
                    if (((TabPageEx)TabPages[SelectedIndex]).Closable)
                        using (Graphics g = CreateGraphics())
                            PaintTabCloseButton(g, SelectedIndex, path);
                    else
                    {
                        // Repaint the tab to update it's fore colour
                        if (repaintCurrentTab)
                        {
                            using (Graphics g = CreateGraphics())
                                PaintTab(new PaintEventArgs(g, GetTabRect(SelectedIndex)), SelectedIndex);
                            this.repaintCurrentTab = false;
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Windows has already selected the clicked tab here; Mono selects it only in the base
            // handler, which the first-click check below skips, so it is selected first.
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(e.Location)) SelectedIndex = i;
            // The checks run in order: swallow the first click on a reselected page, then test the
            // close box. A swallowed click or a close returns before base.OnMouseDown, so no
            // MouseDown event is raised for it.
            if (!DesignMode && SelectedIndex >= 0)
            {
                if (((TabPageEx)TabPages[SelectedIndex]).isFirstMouseDown)
                {
                    // if you assign this line in OnSelecting event then when you reactivate form
                    // the selecting event occurs so before clicking on taB 
                    // closeabutton it becomes available and causes closing of tabpage !
                    ((TabPageEx)TabPages[SelectedIndex]).isFirstMouseDown = false;
                    return;
                }
                RectangleF tabRect = GetTabRect(SelectedIndex);
                RectangleF rButton = new RectangleF(tabRect.Right - 18, 6, 14, 14);
                Point p = new Point(e.X, e.Y);
                CloseEventArgs closeArg = new CloseEventArgs(SelectedIndex);
                TabPageEx page = (TabPageEx)TabPages[SelectedIndex];
                //if close button clicked
                if (rButton.Contains(p) && page.Closable)
                {
                    // A hosted form has its menu items taken back out of the host menu and is then
                    // closed. Close disposes a form shown with Show, so a form still alive
                    // afterwards refused to close; the close is then cancelled and the merge
                    // restored. Pages without a form ask their handlers through OnTabPageClosing,
                    // which may set Cancel.
                    if (page.TabForm != null)
                    {
                        if (FindForm().MainMenuStrip != null && page.TabForm.MainMenuStrip != null)
                        {
                            ToolStripManager.RevertMerge(FindForm().MainMenuStrip, page.TabForm.MainMenuStrip);
                        }
                        page.TabForm.Close();
                        if (!page.TabForm.IsDisposed)
                        {
                            // if for any reason the form could not be closed cancel the event
                            closeArg.Cancel = true;
                            if (FindForm().MainMenuStrip != null && page.TabForm.MainMenuStrip != null
                                && FindForm().MainMenuStrip != page.TabForm.MainMenuStrip)
                            {
                                ToolStripManager.Merge(page.TabForm.MainMenuStrip, FindForm().MainMenuStrip);
                            }
                        }
                    }
                    else
                    {
                        page.OnTabPageClosing(this, closeArg);
                    }
                    // Removing the page ends the handler, skipping the base MouseDown.
                    if (!closeArg.Cancel)
                    {
                        TabPages.Remove(page);
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Widens the rectangle by 3 pixels to the left, right and bottom so the page covers the
        /// native border, whichever direction wParam asks for. With HideTabHeader set at run time,
        /// the message is answered here and the native handling is skipped, so the tab strip is not
        /// taken out of the rectangle and pages fill the control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == TCM_ADJUSTRECT)
            {
                RECT rect = (RECT)m.GetLParam(typeof(RECT));
                rect.Left -= 3;
                rect.Right += 3;
                rect.Bottom += 3;
                // Writes the changed rectangle back into the buffer that lParam points to, where
                // it is read after the message returns.
                Marshal.StructureToPtr(rect, m.LParam, true);
                if (!DesignMode && LookAndFeel.HideTabHeader)
                {
                    m.Result = (IntPtr)1;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Exposes the protected SetStyle to other types in this assembly.
        /// </summary>
        internal void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        /// <summary>
        /// Wraps a form in a new TabPageEx, adds it and returns the page. The control must already
        /// sit on a form, because FindForm() is dereferenced without a null check.
        /// </summary>
        public TabPageEx AddTabForm(Form frm, bool closable = true)
        {
            TabPageEx newTab = new TabPageEx(frm);
            newTab.Closable = closable;
            TabPages.Add(newTab);
            // Mono makes the handle of a page that is not selected only when it is shown, and a
            // form put in a page without one opens as a window of its own.
            IntPtr pageHandle = newTab.Handle;
            // TopLevel must be false before Parent is set, because WinForms refuses to add a
            // top-level control as a child; the window chrome is then removed and Dock makes the
            // form fill the page.
            frm.TopLevel = false;
            frm.Parent = newTab;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowIcon = false;
            frm.ShowInTaskbar = false;
            frm.ControlBox = false;
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.Dock = DockStyle.Fill;
            // Check if there is any menustrip in the calling form
            // merge it with existing !! 
            if (FindForm().MainMenuStrip != null)
            {
                if (frm.MainMenuStrip != null)
                {
                    ToolStripManager.Merge(frm.MainMenuStrip, FindForm().MainMenuStrip);
                    frm.MainMenuStrip.Visible = false;
                }
            }
            else
                FindForm().MainMenuStrip = frm.MainMenuStrip;
            // Show runs after the reparenting, so the form appears inside the page.
            frm.Show();
            return newTab;
        }
    }
}
