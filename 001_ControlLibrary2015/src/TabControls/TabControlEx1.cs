/*
 * An owner-drawn WinForms tab control that paints its own tab headers, hosts forms inside closable
 * pages and merges their menus into the host form's menu. When the look-and-feel display manager
 * is not the enum's default value, OnPaint draws the parent's pixels behind the control, then each
 * tab (background, border, close button, image, text), then a border around the selected page.
 * Mouse moves redraw the selected tab's close button at once through CreateGraphics. A mouse down
 * on that button closes the page, either through the hosted form's own Close or through the page's
 * closing event. Painting, selection and mouse handling cast pages to TabPageEx, so every page
 * must be of that type.
 */
namespace ControlLibrary2015.TabControls
{
    using ControlLibrary2015;
    using ControlLibrary2015.TabControls.Classes;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(TabControl))]
    [Designer(typeof(ControlDesigner_TabControlEx1))]
    public class TabControlEx1 : TabControl
    {
        /// <summary>
        /// Created on first read of LookAndFeel; holds the colours, draw style and flags that the
        /// painting and WndProc code read.
        /// </summary>
        private LookAndFeelEx1 _lookAndFeel;
        /// <summary>
        /// Set when the close button is drawn under the pointer, and cleared when a tab is painted
        /// with hover colours or when OnMouseMove repaints the selected tab. OnMouseMove uses it
        /// only for a selected page that is not closable.
        /// </summary>
        private bool repaintCurrentTab = false;
        /// <summary>
        /// A separate instance that LookAndFeel is compared against to decide whether the designer
        /// writes LookAndFeel at all.
        /// </summary>
        private LookAndFeelEx1 _defaultLookAndFeel;
        /// <summary>
        /// The Win32 TCM_ADJUSTRECT message number; WndProc compares against the same literal
        /// value.
        /// </summary>
        private const int TCM_ADJUSTRECT = 0x1328;

        /// <summary>
        /// Setting DisplayManager to Custom makes OnPaint take the owner-drawn path by default.
        /// Clone gives this control its own Font object instead of the shared default instance.
        /// </summary>
        public TabControlEx1()
        {
            base.Cursor = Cursors.Hand;
            this.LookAndFeel.DisplayManager = DisplayManager.Custom;
            base.Size = new Size(280, 150);
            base.Font = (Font) DESIGN.DEFAULT_VALUES.DEFAULT_FONT.Clone();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Size = new Size(280, 150);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// DefaultValue only tells the designer which value counts as default and need not be
        /// written; it does not set the value. The accessors pass straight through to the base.
        /// </summary>
        [DefaultValue(typeof(Size), "0,25")]
        public new Size ItemSize
        {
            get
            {
                return base.ItemSize;
            }
            set
            {
                base.ItemSize = value;
            }
        }

        /// <summary>
        /// TabControl's own Padding is a Point giving the space around each tab's text; it is
        /// re-declared only to attach a designer default.
        /// </summary>
        [DefaultValue(typeof(Point), "6,1")]
        public new System.Drawing.Point Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// One pixel of margin on every side when the control sits in a layout container.
        /// </summary>
        protected override System.Windows.Forms.Padding DefaultMargin
        {
            get
            {
                return new System.Windows.Forms.Padding(1);
            }
        }

        [DefaultValue(typeof(Font), "Arial, 8pt, style=Regular")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// DesignerSerializationVisibility.Content makes the designer write the settings object's
        /// own properties instead of assigning a new instance. The getter creates the object on
        /// first use, so reading it never returns null.
        /// </summary>
        [Description("Setari legate de modul in care arata tabcontrol-ul."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), AmbientValue((string) null), Category("Proprietatile mele")]
        public LookAndFeelEx1 LookAndFeel
        {
            get
            {
                if (this._lookAndFeel == null)
                {
                    this._lookAndFeel = new LookAndFeelEx1(this);
                }
                return this._lookAndFeel;
            }
        }

        /// <summary>
        /// The designer finds this method by its name and writes LookAndFeel only when it returns
        /// true, that is, when LookAndFeel differs from DefaultLookAndFeel under the type's !=
        /// comparison.
        /// </summary>
        public bool ShouldSerializeLookAndFeel()
        {
            return (this.LookAndFeel != this.DefaultLookAndFeel);
        }

        /// <summary>
        /// Hidden from the property grid and not written by the designer. The setter replaces the
        /// baseline that ShouldSerializeLookAndFeel compares against.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public LookAndFeelEx1 DefaultLookAndFeel
        {
            get
            {
                if (this._defaultLookAndFeel == null)
                {
                    this._defaultLookAndFeel = new LookAndFeelEx1(this);
                }
                return this._defaultLookAndFeel;
            }
            set
            {
                this._defaultLookAndFeel = value;
            }
        }

        /// <summary>
        /// Returns the base collection unchanged; the re-declaration exists to attach the custom
        /// collection editor for the designer.
        /// </summary>
        [Editor(typeof(TabPageCollectionEditorEx), typeof(UITypeEditor))]
        public new TabPageCollection TabPages
        {
            get
            {
                return base.TabPages;
            }
        }

        /// <summary>
        /// Builds a new path from the tab's header rectangle on each call. It serves both as the
        /// drawing shape and, through GetBounds, as the hit-test area for hover and close-button
        /// checks.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetPath(int index)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.Reset();
            Rectangle tabRect = base.GetTabRect(index);
            path.AddRectangle(tabRect);
            return path;
        }

        /// <summary>
        /// Index 0 always counts as first. Any other tab counts as first in its row when its header
        /// starts at coordinate 2 along the row direction. For example, in a multiline top-aligned
        /// control, a tab whose rectangle has X == 2 begins a new row.
        /// </summary>
        public bool IsFirstTabPageInRow(int tabIndex, Rectangle tabRect)
        {
            if (tabIndex <= 0)
            {
                return true;
            }
            // TabAlignment orders Top, Bottom, Left, Right as 0 to 3, so this branch covers the
            // horizontal rows, where X is checked; Left and Right check Y.
            if (base.Alignment <= TabAlignment.Bottom)
            {
                if (tabRect.X == 2)
                {
                    return true;
                }
            }
            else if (tabRect.Y == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Divides the header's distance from the control edge, minus the 2-pixel inset, by the tab
        /// size. Example: Top, tab Height 20 at Y 22 gives (22-2)/20 = 1, the second row. Bottom,
        /// control Height 150, tab at Y 128 gives (150-128-2)/20 - 1 = 0, the row next to the page.
        /// </summary>
        public int GetTabRow(Rectangle tabRect)
        {
            int num = -1;
            switch (base.Alignment)
            {
                case TabAlignment.Top:
                    num = (tabRect.Y - 2) / tabRect.Height;
                    break;

                case TabAlignment.Bottom:
                    num = (((base.Height - tabRect.Y) - 2) / tabRect.Height) - 1;
                    break;

                case TabAlignment.Left:
                    num = (tabRect.X - 2) / tabRect.Width;
                    break;

                case TabAlignment.Right:
                    num = (((base.Width - tabRect.X) - 2) / tabRect.Width) - 1;
                    break;
            }
            return num;
        }

        /// <summary>
        /// A DisplayManager of default(DisplayManager), the enum's zero value, leaves drawing to
        /// the native control. Otherwise the background goes first so the tabs cover it, and the
        /// selected-page border goes last so it lies on top of them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.LookAndFeel.DisplayManager == default(DisplayManager))
            {
                base.OnPaint(e);
            }
            else
            {
                this.PaintTransparentBackground(e.Graphics, base.ClientRectangle);
                if (base.TabCount > 0)
                {
                    for (int i = 0; i < base.TabCount; i++)
                    {
                        this.PaintTab(e, i);
                    }
                }
                this.PaintSelectedTabBorder(e.Graphics);
            }
        }

        /// <summary>
        /// Skips all drawing while hidden or of zero size. In the designer it fills a vertical
        /// gradient instead of copying the parent's pixels.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if ((base.Visible && (base.Height != 0)) && (base.Width != 0))
            {
                if (this.DesignMode)
                {
                    System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(base.Bounds, SystemColors.ControlLightLight, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    pevent.Graphics.FillRectangle(brush, base.Bounds);
                    brush.Dispose();
                }
                else
                {
                    this.PaintTransparentBackground(pevent.Graphics, base.ClientRectangle);
                }
            }
        }

        /// <summary>
        /// Handles three cases. With no pages it fills white with a light gray frame inset by one
        /// pixel. With a parent it imitates transparency by having the parent paint its background
        /// and foreground into this Graphics. Without a parent it fills a gradient.
        /// </summary>
        private void PaintTransparentBackground(System.Drawing.Graphics g, Rectangle clipRect)
        {
            if (base.TabPages.Count == 0)
            {
                SolidBrush brush = new SolidBrush(Color.White);
                g.FillRectangle(brush, clipRect);
                brush.Dispose();
                clipRect.Inflate(-1, -1);
                g.DrawRectangle(Pens.LightGray, clipRect);
            }
            else if (base.Parent != null)
            {
                // Moves the clip into parent coordinates for the PaintEventArgs handed to the
                // parent's paint methods.
                clipRect.Offset(base.Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                // Saving the state lets the shift and smoothing mode below be undone, so the tabs
                // drawn afterwards keep client coordinates.
                System.Drawing.Drawing2D.GraphicsState gstate = g.Save();
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                try
                {
                    // Translating by minus Location lines the parent's coordinates up with this
                    // control. For a control at (10, 40), the parent's point (10, 40) lands on
                    // client (0, 0).
                    g.TranslateTransform((float) Convert.ToSingle((int) -base.Location.X), (float) Convert.ToSingle((int) -base.Location.Y));
                    base.InvokePaintBackground(base.Parent, e);
                    base.InvokePaint(base.Parent, e);
                }
                finally
                {
                    g.Restore(gstate);
                    clipRect.Offset(-base.Location.X, -base.Location.Y);
                }
            }
            else
            {
                System.Drawing.Drawing2D.LinearGradientBrush brush2 = new System.Drawing.Drawing2D.LinearGradientBrush(base.Bounds, SystemColors.ControlLightLight, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(brush2, base.Bounds);
                brush2.Dispose();
            }
        }

        /// <summary>
        /// Order matters: the border and close button go over the background, and the image and
        /// text are drawn last so nothing covers them. The close button is attempted only for
        /// closable pages, and PaintTabCloseButton draws it only for the selected tab.
        /// </summary>
        private void PaintTab(PaintEventArgs e, int index)
        {
            System.Drawing.Drawing2D.GraphicsPath path = this.GetPath(index);
            this.PaintTabBackground(e.Graphics, index, path);
            this.PaintTabBorder(e.Graphics, index, path);
            if (((TabPageEx) base.TabPages[index]).Closable)
            {
                this.PaintTabCloseButton(e.Graphics, index, path);
            }
            this.PaintTabImage(e.Graphics, index);
            this.PaintTabText(e.Graphics, index);
        }

        /// <summary>
        /// Picks the brush by priority: a disabled page is dim gray, the selected tab uses
        /// TabSelectedColor, a tab under the pointer uses TabHoverColor, and any other tab uses
        /// TabColor.
        /// </summary>
        private void PaintTabBackground(System.Drawing.Graphics graph, int index, System.Drawing.Drawing2D.GraphicsPath path)
        {
            RectangleF bounds = this.GetPath(index).GetBounds();
            TabPageEx tabEx = (TabPageEx) base.TabPages[index];
            // A LinearGradientBrush throws on a rectangle with zero width or height, so tabs
            // collapsed to a pixel or less are skipped.
            if ((bounds.Height > 1f) && (bounds.Width > 1f))
            {
                Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, this.LookAndFeel.TabColor.Color1, this.LookAndFeel.TabColor.Color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                if (!((TabPageEx) base.TabPages[index]).Enabled)
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color.DimGray, Color.DimGray, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                else if (index == base.SelectedIndex)
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, this.LookAndFeel.TabSelectedColor.Color1, this.LookAndFeel.TabSelectedColor.Color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                else if (bounds.Contains((PointF) base.PointToClient(Control.MousePosition)) && ((TabPageEx) base.TabPages[index]).Enabled)
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, this.LookAndFeel.TabHoverColor.Color1, this.LookAndFeel.TabHoverColor.Color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    this.repaintCurrentTab = false;
                }
                graph.FillPath(brush, path);
                brush.Dispose();
            }
        }

        /// <summary>
        /// First frames the selected page, or page 0 when none is selected, one pixel outside its
        /// bounds. Then, for Top and Bottom alignment, it draws a line in the page's BackColor
        /// across the selected tab's edge that touches the page, joining tab and page visually. For
        /// Left and Right both points stay at the origin.
        /// </summary>
        private void PaintSelectedTabBorder(System.Drawing.Graphics g)
        {
            Rectangle tabRect;
            Point p;
            Point p2;
            if (base.TabCount > 0)
            {
                Rectangle bounds = base.TabPages[0].Bounds;
                if (base.SelectedTab != null)
                {
                    bounds = base.SelectedTab.Bounds;
                }
                bounds.Inflate(1, 1);
                ControlPaint.DrawBorder(g, bounds, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
            }
            if (base.SelectedIndex != -1)
            {
                tabRect = base.GetTabRect(base.SelectedIndex);
                p = new Point(0, 0);
                p2 = new Point(0, 0);
                TabAlignment alignment = base.Alignment;
                switch (alignment)
                {
                    case TabAlignment.Top:
                        if (base.SelectedIndex == 0)
                        {
                            p = new Point(tabRect.Left, tabRect.Bottom + 1);
                            p2 = new Point(tabRect.Right - 2, tabRect.Bottom + 1);
                        }
                        else
                        {
                            p = new Point(((tabRect.Left + 6) - (tabRect.Height / 2)), tabRect.Bottom + 1);
                            p2 = new Point(tabRect.Right - 2, tabRect.Bottom + 1);
                        }
                        break;

                    case TabAlignment.Bottom:
                        if (base.SelectedIndex == 0)
                        {
                            p = new Point(tabRect.Left + 1, tabRect.Top - 2);
                            p2 = new Point(tabRect.Right - 2, tabRect.Top - 2);
                        }
                        else
                        {
                            p = new Point(((tabRect.Left + 6) - (tabRect.Height / 2)), tabRect.Top - 2);
                            p2 = new Point(tabRect.Right - 2, tabRect.Top - 2);
                        }
                        break;
                }
                using (Pen pen = new Pen(base.TabPages[base.SelectedIndex].BackColor))
                {
                    g.DrawLine(pen, p, p2);
                }
            }
        }

        /// <summary>
        /// The selected tab is outlined in ActiveBorder and the others in ControlDark.
        /// </summary>
        private void PaintTabBorder(System.Drawing.Graphics graph, int index, System.Drawing.Drawing2D.GraphicsPath path)
        {
            Pen pen = new Pen(SystemColors.ControlDark);
            if (index == base.SelectedIndex)
            {
                pen = new Pen(SystemColors.ActiveBorder);
            }
            graph.DrawPath(pen, path);
            pen.Dispose();
        }

        /// <summary>
        /// Draws only for the selected tab. The button is a 14 by 14 square 18 pixels left of the
        /// tab's right edge at a fixed Y of 6, the same rectangle OnMouseDown hit-tests, so the two
        /// must change together. For a tab whose Right is 100, the button spans X 82 to 96 and Y 6
        /// to 20.
        /// </summary>
        private void PaintTabCloseButton(System.Drawing.Graphics graphics, int index, System.Drawing.Drawing2D.GraphicsPath path)
        {
            if (base.SelectedIndex == index)
            {
                float right;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                RectangleF bounds = path.GetBounds();
                RectangleF rect = new RectangleF(bounds.Right - 18f, 6f, 14f, 14f);
                Pen pen = new Pen(SystemColors.ControlDarkDark, 2f);
                System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, SystemColors.Control, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                // All four blend colours are ActiveBorder, so the interpolation colours replace
                // the two gradient colours and the hovered fill is a flat ActiveBorder.
                System.Drawing.Drawing2D.ColorBlend cb = new System.Drawing.Drawing2D.ColorBlend(3) {
                    Colors = new Color[] { SystemColors.ActiveBorder, SystemColors.ActiveBorder, SystemColors.ActiveBorder, SystemColors.ActiveBorder },
                    Positions = new float[] { 0f, 0.4f, 0.5f, 1f }
                };
                brush.InterpolationColors = cb;
                // Under the pointer the button gets the filled look, an inner white frame and a
                // red pen, and the flag is set so that a later mouse move can repaint the tab.
                if (rect.Contains((PointF) base.PointToClient(Control.MousePosition)))
                {
                    graphics.FillRectangle(brush, rect);
                    graphics.DrawRectangle(Pens.White, rect.X + 1f, 7f, rect.Width - 2f, rect.Height - 2f);
                    pen = new Pen(Color.Red, 2f);
                    this.repaintCurrentTab = true;
                }
                else
                {
                    SolidBrush brush3 = new SolidBrush(SystemColors.ControlLightLight);
                    graphics.FillRectangle(brush3, rect);
                }
                switch (this.LookAndFeel.TabDrawStyle)
                {
                    // Only this style draws a glyph: a single stroke from (Right - 7, 8) to (Right
                    // - 5, 17) with the chosen pen.
                    case DrawingStyle.SharpEdge:
                        right = bounds.Right;
                        graphics.DrawLine(pen, (float) (right - 7f), 8f, (float) (right - 5f), 17f);
                        break;

                    case DrawingStyle.RoundedCorner:
                        break;

                    case DrawingStyle.Straight:
                        break;

                    default:
                        break;
                }
                brush.Dispose();
                pen.Dispose();
            }
        }

        /// <summary>
        /// ImageIndex wins over ImageKey, and nothing is drawn without an ImageList. The image is
        /// scaled to a square of the tab height minus 2 at Y 4. The first tab's image starts 0x15
        /// (21) pixels in and the others start 4 pixels in.
        /// </summary>
        private void PaintTabImage(System.Drawing.Graphics graph, int index)
        {
            Image image = null;
            if ((base.TabPages[index].ImageIndex > -1) && (base.ImageList != null))
            {
                image = base.ImageList.Images[base.TabPages[index].ImageIndex];
            }
            else if ((base.TabPages[index].ImageKey.Trim().Length > 0) && (base.ImageList != null))
            {
                image = base.ImageList.Images[base.TabPages[index].ImageKey];
            }
            if (image != null)
            {
                Rectangle tabRect = base.GetTabRect(index);
                if (index == 0)
                {
                    graph.DrawImage(image, tabRect.Left + 0x15, 4, tabRect.Height - 2, tabRect.Height - 2);
                }
                else
                {
                    graph.DrawImage(image, tabRect.Left + 4, 4, tabRect.Height - 2, tabRect.Height - 2);
                }
            }
        }

        /// <summary>
        /// Places the text after any image and a left inset that depends on selection and row
        /// position. Disabled pages draw in silver, and the selected tab's text is bold.
        /// </summary>
        private void PaintTabText(System.Drawing.Graphics g, int index)
        {
            Rectangle tabRect = base.GetTabRect(index);
            int num = 0;
            // Reserves the same square width that PaintTabImage uses. Unlike PaintTabImage, an
            // ImageKey of "(none)" counts as no image here.
            if (((base.TabPages[index].ImageIndex > -1) || ((base.TabPages[index].ImageKey.Trim().Length > 0) && (base.TabPages[index].ImageKey.Trim() != "(none)"))) && (base.ImageList != null))
            {
                num = tabRect.Height - 2;
            }
            string text = base.TabPages[index].Text;
            // HotkeyPrefix.Show underlines the character after an ampersand, matching the
            // mnemonics handled in ProcessMnemonic. Text too long for the tab ends in an ellipsis.
            StringFormat format = new StringFormat {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                HotkeyPrefix = HotkeyPrefix.Show,
                Trimming = StringTrimming.EllipsisCharacter
            };
            Brush brush = null;
            if (!(base.TabPages[index] as TabPageEx).Enabled)
            {
                brush = new SolidBrush(Color.Silver);
            }
            else
            {
                brush = new SolidBrush((base.TabPages[index] as TabPageEx).TabForeColor);
            }
            Font font = this.Font;
            RectangleF path = this.GetPath(index).GetBounds();
            path.Width -= 6f;
            bool flag = this.IsFirstTabPageInRow(index, tabRect);
            if (index == base.SelectedIndex)
            {
                font = new Font(this.Font, FontStyle.Bold);
                if (flag)
                {
                    // Tab height is halved in integer arithmetic. For a first-in-row tab with
                    // Height 20 and no image, the text starts at Left + 2 + 10 = Left + 12. A
                    // selected tab later in the row starts at Left + 14, and an unselected one at
                    // Left + 8.
                    path.X = ((path.Left + 2f) + (tabRect.Height / 2)) + num;
                }
                else
                {
                    path.X = (path.Left + 14f) + num;
                }
            }
            else if (flag)
            {
                path.X = ((path.Left + 2f) + (tabRect.Height / 2)) + num;
            }
            else
            {
                path.X = (path.Left + 8f) + num;
            }
            g.DrawString(text, font, brush, path, format);
            try
            {
                brush.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the Hand cursor set in the constructor, so the designer does not write it.
        /// </summary>
        [DefaultValue(typeof(Cursors), "Hand")]
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
            }
        }

        /// <summary>
        /// Marks the page so that the next OnMouseDown while it is selected only clears the flag
        /// and returns. That click then neither closes the page nor reaches the base handler.
        /// </summary>
        protected override void OnDeselected(TabControlEventArgs e)
        {
            if (e.TabPage != null)
            {
                ((TabPageEx) e.TabPage).isFirstMouseDown = true;
            }
            base.OnDeselected(e);
        }

        /// <summary>
        /// Cancels attempts to select a disabled page. When that page is the only one, it also
        /// closes a Form hosted as the page's first control and removes the page. The base then
        /// raises Selecting with Cancel already set.
        /// </summary>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            TabPageEx extendedPage = (TabPageEx) e.TabPage;
            if ((e.Action == TabControlAction.Selecting) && ((extendedPage != null) && !extendedPage.Enabled))
            {
                e.Cancel = true;
                if ((e.TabPageIndex == 0) && (base.TabPages.Count == 1))
                {
                    if (base.TabPages[0].Controls.Count > 0)
                    {
                        Form child = base.TabPages[0].Controls[0] as Form;
                        if (child != null)
                        {
                            child.Close();
                        }
                    }
                    base.TabPages.RemoveAt(0);
                }
            }
            base.OnSelecting(e);
        }

        /// <summary>
        /// If a disabled page ends up selected, selection moves to the next page, or to the
        /// previous one when it is the last. A single page stays selected. Setting SelectedIndex
        /// raises the selection events again.
        /// </summary>
        protected override void OnSelected(TabControlEventArgs e)
        {
            TabPageEx extendedPage = (TabPageEx) e.TabPage;
            if (((e.Action == TabControlAction.Selected) && (extendedPage != null)) && !extendedPage.Enabled)
            {
                if (base.TabPages.Count > (e.TabPageIndex + 1))
                {
                    base.SelectedIndex = e.TabPageIndex + 1;
                }
                else if (e.TabPageIndex > 0)
                {
                    base.SelectedIndex = e.TabPageIndex - 1;
                }
            }
            base.OnSelected(e);
            // Repaints the owner-drawn headers so the selected colours, bold text and close button
            // follow the new selection.
            base.Invalidate();
        }

        /// <summary>
        /// Selects the first page whose text has an ampersand before the typed character. Returning
        /// true marks the key as handled; with no match the key continues through normal
        /// processing.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            foreach (TabPage page in base.TabPages)
            {
                if (Control.IsMnemonic(charCode, page.Text))
                {
                    base.SelectedTab = page;
                    base.Focus();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Acts only outside the designer and while the pointer is inside the selected tab's
        /// header. It draws at once through CreateGraphics instead of invalidating, so the close
        /// button switches between hover and normal looks as the pointer moves.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (((!this.DesignMode && (base.TabPages.Count != 0)) && (base.SelectedIndex >= 0)) && this.GetPath(base.SelectedIndex).GetBounds().Contains((PointF) base.PointToClient(Control.MousePosition)))
            {
                if (((TabPageEx) base.TabPages[base.SelectedIndex]).Closable)
                {
                    using (System.Drawing.Graphics graphics = base.CreateGraphics())
                    {
                        this.PaintTabCloseButton(graphics, base.SelectedIndex, this.GetPath(base.SelectedIndex));
                    }
                }
                else if (this.repaintCurrentTab)
                {
                    using (System.Drawing.Graphics graphics = base.CreateGraphics())
                    {
                        this.PaintTab(new PaintEventArgs(graphics, base.GetTabRect(base.SelectedIndex)), base.SelectedIndex);
                    }
                    this.repaintCurrentTab = false;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// The hit rectangle repeats the one drawn by PaintTabCloseButton. A click inside it on a
        /// closable page tries to close that page. Any other click, or a refused close, falls
        /// through to the base handler.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TabPageEx extendedPage;
            if (!this.DesignMode && (base.SelectedIndex >= 0))
            {
                if (((TabPageEx) base.TabPages[base.SelectedIndex]).isFirstMouseDown)
                {
                    ((TabPageEx) base.TabPages[base.SelectedIndex]).isFirstMouseDown = false;
                    return;
                }
                RectangleF bounds = base.GetTabRect(base.SelectedIndex);
                RectangleF rect = new RectangleF(bounds.Right - 18f, 6f, 14f, 14f);
                Point point = new Point(e.X, e.Y);
                CloseEventArgs closingArgs = new CloseEventArgs(base.SelectedIndex);
                extendedPage = (TabPageEx) base.TabPages[base.SelectedIndex];
                if (rect.Contains((PointF) point) && extendedPage.Closable)
                {
                    // A hosted form decides on its own close. Its menu is unmerged first and merged
                    // back if the close is cancelled. If the form is
                    // still not disposed afterwards, the close was refused and the page is kept.
                    if (extendedPage.TabForm != null)
                    {
                        if ((this.FindForm().MainMenuStrip != null) && (extendedPage.TabForm.MainMenuStrip != null))
                        {
                            ToolStripManager.RevertMerge((ToolStrip) this.FindForm().MainMenuStrip, (ToolStrip) extendedPage.TabForm.MainMenuStrip);
                        }
                        extendedPage.TabForm.Close();
                        if (!extendedPage.TabForm.IsDisposed)
                        {
                            closingArgs.Cancel = true;
                            if ((this.FindForm().MainMenuStrip != null) && (extendedPage.TabForm.MainMenuStrip != null) && (this.FindForm().MainMenuStrip != extendedPage.TabForm.MainMenuStrip))
                            {
                                ToolStripManager.Merge(extendedPage.TabForm.MainMenuStrip, this.FindForm().MainMenuStrip);
                            }
                        }
                    }
                    else
                    {
                        // A page without a hosted form raises its closing event, where handlers
                        // can set Cancel to keep the page.
                        extendedPage.OnTabPageClosing(this, closingArgs);
                    }
                    if (!closingArgs.Cancel)
                    {
                        // Returning skips the base handler once the page is removed.
                        base.TabPages.Remove(extendedPage);
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Widens the page display rectangle by 3 pixels left, right and bottom and writes it back
        /// into the message. With HideTabHeader set, the message is answered with 1 without calling
        /// the base, so the native handling never adjusts the rectangle.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x1328)
            {
                RECT rect = (RECT) m.GetLParam(typeof(RECT));
                rect.Left -= 3;
                rect.Right += 3;
                rect.Bottom += 3;
                Marshal.StructureToPtr(rect, m.LParam, true);
                if (this.LookAndFeel.HideTabHeader)
                {
                    m.Result = (IntPtr) 1;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Exposes the protected SetStyle to code in this assembly.
        /// </summary>
        internal void SetStyle(System.Windows.Forms.ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        /// <summary>
        /// The control must already sit on a form, because FindForm is dereferenced. The page is
        /// added first and the form is then turned into a borderless child that fills it. TopLevel
        /// must be false before Parent is set, since a top-level form cannot be placed inside
        /// another control.
        /// </summary>
        public TabPageEx AddTabForm(Form frm, bool closable = true)
        {
            TabPageEx page = new TabPageEx(frm) {
                Closable = closable
            };
            base.TabPages.Add(page);
            frm.TopLevel = false;
            frm.Parent = page;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowIcon = false;
            frm.ShowInTaskbar = false;
            frm.ControlBox = false;
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.Dock = DockStyle.Fill;
            // If the host has a menu, the form's menu items are merged into it and the form's own
            // strip is hidden; OnMouseDown reverts this merge when the form closes. Without a host
            // menu, the form's strip, which may be null, becomes the host's MainMenuStrip.
            if (this.FindForm().MainMenuStrip != null)
            {
                if (frm.MainMenuStrip != null)
                {
                    ToolStripManager.Merge(frm.MainMenuStrip, this.FindForm().MainMenuStrip);
                    frm.MainMenuStrip.Visible = false;
                }
            }
            else
            {
                this.FindForm().MainMenuStrip = frm.MainMenuStrip;
            }
            // A child form starts hidden, so Show is needed for it to appear inside the page.
            frm.Show();
            return page;
        }

        /// <summary>
        /// Field order matches the Win32 RECT layout read from and written back to the message's
        /// LParam in WndProc.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
