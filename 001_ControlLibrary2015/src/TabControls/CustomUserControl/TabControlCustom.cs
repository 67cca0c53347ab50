/*
 * Shows a strip of tab header buttons beside a container of pages. AddTabPage and InsertTabPage
 * create one TabButton per page and place it in the header flow panel, at the same position as the
 * page in TabContainer. Most setters, size changes and add, insert or remove calls run
 * RefreshInterface. It re-docks the header strip, separator and scroll-button panel for the
 * current TabAlignment. It also shows the back and forward buttons only when the headers' total
 * length exceeds the control's width or height. The chosen page is held in _selectedTab. The
 * one-pixel separator panel paints a line under the selected header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    [Designer(typeof (ControlLibrary2015.TabControls.CustomUserControl.TabControlCustomDesigner))]
    public class TabControlCustom : UserControl
    {
          /// <summary>
          /// Null means no page has been chosen yet; the SelectedTab getter then falls back to the
          /// first page in the container.
          /// </summary>
          internal TabPagePanel _selectedTab;
          /// <summary>
          /// The enum's default value is TabAlignment.Top, which matches what
          /// ShouldSerializeTabAlignment treats as the default.
          /// </summary>
          private TabAlignment _tabAlignment;
          private System.ComponentModel.IContainer components;
          /// <summary>
          /// Holds the TabButtons themselves and is the area that the back and forward buttons
          /// scroll.
          /// </summary>
          private ControlLibrary2015.Panels.FlowLayoutPanelEx flowLayoutPanel_TabButtons;
          private TabContainer panel_TabPages;
          private ControlLibrary2015.Buttons.VistaButton btn_Back;
          private ControlLibrary2015.Buttons.VistaButton btn_Forward;
          /// <summary>
          /// A one-pixel strip docked between the headers and the pages; its Paint handler draws
          /// the selected-tab line.
          /// </summary>
          internal System.Windows.Forms.Panel panel_Separator;
          /// <summary>
          /// Outer header strip that hosts both the flow panel of buttons and the scroll-button
          /// panel; its size follows TabSize.
          /// </summary>
          private System.Windows.Forms.Panel panel_TabButtons;
          internal System.Windows.Forms.FlowLayoutPanel panel_ScrollBarButtons;
          
        public event TabControlCustomSelectedEventHandler Selected;

        /// <summary>
        /// Raises Selected only when at least one handler is attached; the caller supplies both
        /// sender and arguments.
        /// </summary>
        public virtual void OnTabControlCustomSelected(object sender, TabControlCustomSelectedEventArgs e)
        {
            if (Selected != null) Selected(sender, e);
        }
        
        /// <summary>
        /// Current header size: the height drives headers for Top/Bottom alignment, and the width
        /// drives headers for Left/Right alignment.
        /// </summary>
        private Size _tabSize = new Size(110, 32);

        /// <summary>
        /// Reference value that ShouldSerializeTabSize and ResetTabSize compare against; kept equal
        /// to the initial _tabSize.
        /// </summary>
        private Size _defaultTabSize = new Size(110, 32);

        public TabControlCustom()
        {
            InitializeComponent();
            // The control paints itself double-buffered and repaints whenever it is resized.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The pages take whatever space remains after the header strip and separator have been
            // docked to their edge.
            this.TabContainer.Dock = DockStyle.Fill;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // If pages were added before the window handle existed and none was chosen, the first
            // one is selected so its header shows as selected.
            if (this.TabContainer.Controls.Count > 0 && _selectedTab == null)
            {
                SelectedTab = this.TabContainer.Controls[0] as TabPagePanel;
            }

            RefreshInterface();
        }

        #region Controls
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Content serialization makes the designer write out the flow panel's child buttons rather
        /// than the panel reference itself.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlowLayoutPanel TabPanelButtons
        {
            get { return this.flowLayoutPanel_TabButtons; }
        }

        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return panel_TabPages.BorderStyle; }
            set { panel_TabPages.BorderStyle = value; }
        }

        /// <summary>
        /// The colour lives on the container, so serialization is hidden here to avoid writing it
        /// twice.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor
        {
            get { return TabContainer.BorderColor; }
            set { TabContainer.BorderColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabContainer TabContainer
        {
            get { return this.panel_TabPages; }
        }

        /// <summary>
        /// The setter re-runs RefreshInterface because separator visibility depends on this value.
        /// </summary>
        [DefaultValue(true)]
        public bool TabHeaderVisible
        {
            get { return panel_TabButtons.Visible; }
            set
            {
                panel_TabButtons.Visible = value;
                RefreshInterface();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabPagePanel SelectedTab
        {
            get
            {
                // With no pages the result is null; a child that is not a TabPagePanel also yields
                // null through the as cast.
                if( TabContainer.Controls.Count == 0 )
                {
                    return null;
                }

                if( _selectedTab == null )
                {
                    return TabContainer.Controls[0] as TabPagePanel;
                }

                return _selectedTab;
            }
            set
            {
                // The value is stored without checking that it belongs to this control's
                // container.
                _selectedTab = value;

                if (_selectedTab != null)
                {
                    // Selecting a page whose header button is not set only updates the field; no
                    // header is highlighted.
                    if (_selectedTab.TabButton != null)
                    {
                        _selectedTab.TabButton.SelectTab();
                    }
                }
            }
        }

        public TabAlignment TabAlignment
        {
            get { return _tabAlignment; }
            set
            {
                _tabAlignment = value;
                RefreshInterface();
            }
        }

        /// <summary>
        /// Serialization and reset pair for the designer: only a non-Top alignment is written to
        /// the form's code.
        /// </summary>
        public bool ShouldSerializeTabAlignment()
        {
            return TabAlignment != TabAlignment.Top;
        }

        public void ResetTabAlignment()
        {
            TabAlignment = TabAlignment.Top;
        }

        /// <summary>
        /// Checks only the page container, not the header flow panel.
        /// </summary>
        public bool ContainsTabPage(TabPagePanel tabPage)
        {
            return TabContainer.Controls.Contains(tabPage);
        }

        public void ClearTabTages()
        {
            // Walks from the last child down because each removal shrinks the collection; a
            // forward loop would skip every second page. Each removal triggers its own
            // RefreshInterface.
            for (int i = TabContainer.Controls.Count - 1; i >= 0; i--)
            {
                RemoveTabPage(TabContainer.Controls[i] as TabPagePanel);
            }
        }

        public void AddTabPage(TabPagePanel tabPage)
        {
            // Adding a page that is already present does nothing, so no duplicate header is
            // created.
            if (TabContainer.Controls.Contains(tabPage))
            {
                return;
            }

            TabButton tabButton = new TabButton();
            tabButton.TabPage = tabPage;

            // Button and page are both appended to the end of their collections, keeping index i
            // of one paired with index i of the other.
            TabPanelButtons.Controls.Add(tabButton);
            TabContainer.Controls.Add(tabPage);
            RefreshInterface();
        }

        public void InsertTabPage(int index, TabPagePanel tabPage)
        {
            if (TabContainer.Controls.Contains(tabPage))
            {
                return;
            }

            TabButton tabButton = new TabButton();
            tabButton.TabPage = tabPage;
            // The header's caption is taken from the page's TabText at insert time.
            tabButton.Text = tabPage.TabText;

            TabPanelButtons.Controls.Add(tabButton);
            TabContainer.Controls.Add(tabPage);
            // The button and the page both move to index, so SelectedIndex stays paired with the
            // header order.
            TabPanelButtons.Controls.SetChildIndex(tabButton, index);
            // Example: with pages A, B, C and index 1, the new page D gives A, D, B, C in both
            // collections.
            TabContainer.Controls.SetChildIndex(tabPage, index);
            RefreshInterface();
        }

        public void RemoveTabPage(TabPagePanel tabPage)
        {
            // Button and page are removed independently, so a half-registered pair is still
            // cleaned up; the layout is refreshed only when something was removed.
            bool tabPageWasRemoved = false;

            if (TabPanelButtons.Controls.Contains(tabPage.TabButton))
            {
                TabPanelButtons.Controls.Remove(tabPage.TabButton);
                tabPageWasRemoved = true;
            }

            if (TabContainer.Controls.Contains(tabPage))
            {
                TabContainer.Controls.Remove(tabPage);
                tabPageWasRemoved = true;
            }

            if (tabPageWasRemoved)
            {
                RefreshInterface();
            }
        }

        public Size TabSize
        {
            get
            {
                return _tabSize;
            }
            set
            {
                _tabSize = value;
                RefreshInterface();
            }
        }

        [Browsable(false)]
        public bool ShouldSerializeTabSize()
        {
            // The designer writes TabSize only when it differs from 110 by 32.
            return TabSize != DefaultTabSize;
        }

        private Size DefaultTabSize
        {
            get
            {
                return _defaultTabSize;
            }
        }

        private void ResetTabSize()
        {
            TabSize = DefaultTabSize;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual int HorizontalScrollValue
        {
            get
            {
                return flowLayoutPanel_TabButtons.HorizontalScroll.Value;
            }
            // Clamps the value to the scroll range before assigning, because
            // ScrollProperties.Value throws outside Minimum..Maximum. Example: value 50 minus a
            // 110 step gives -60, which is stored as 0.
            set
            {
                int newValue = value;

                if (newValue < flowLayoutPanel_TabButtons.HorizontalScroll.Minimum)
                {
                    newValue = flowLayoutPanel_TabButtons.HorizontalScroll.Minimum;
                }

                if (newValue > flowLayoutPanel_TabButtons.HorizontalScroll.Maximum)
                {
                    newValue = flowLayoutPanel_TabButtons.HorizontalScroll.Maximum;
                }

                flowLayoutPanel_TabButtons.HorizontalScroll.Value = newValue;
                // Forces the flow panel to reposition its buttons for the new scroll offset.
                flowLayoutPanel_TabButtons.PerformLayout();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual int VerticalScrollValue
        {
            get
            {
                return flowLayoutPanel_TabButtons.VerticalScroll.Value;
            }
            // Same clamping as the horizontal setter, applied to the vertical range used for
            // Left/Right alignment.
            set
            {
                int newValue = value;

                if (newValue < flowLayoutPanel_TabButtons.VerticalScroll.Minimum)
                {
                    newValue = flowLayoutPanel_TabButtons.VerticalScroll.Minimum;
                }

                if (newValue > flowLayoutPanel_TabButtons.VerticalScroll.Maximum)
                {
                    newValue = flowLayoutPanel_TabButtons.VerticalScroll.Maximum;
                }

                flowLayoutPanel_TabButtons.VerticalScroll.Value = newValue;
                flowLayoutPanel_TabButtons.PerformLayout();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                // Yields -1 when there are no pages, because SelectedTab is then null and IndexOf
                // finds nothing.
                return TabContainer.Controls.IndexOf(SelectedTab);
            }
            set
            {
                // Out-of-range indexes are ignored rather than thrown; with 3 pages, setting 3 or
                // -1 leaves the selection unchanged.
                if (value < 0 || value > TabContainer.Controls.Count - 1)
                {
                    return;
                }
                SelectedTab = TabContainer.Controls[value] as TabPagePanel;
            }
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            switch (TabAlignment)
            {
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    // Scrolls by one header length, taken from the first button; LargeChange is
                    // used only when there are no buttons. Example: a 110-pixel-wide first header
                    // and a scroll value of 220 move to 110.
                    int horizontalOffset = flowLayoutPanel_TabButtons.HorizontalScroll.LargeChange;

                    if (flowLayoutPanel_TabButtons.Controls.Count > 0)
                    {
                        horizontalOffset = flowLayoutPanel_TabButtons.Controls[0].Width;
                    }

                    HorizontalScrollValue -= horizontalOffset;
                    break;


                case TabAlignment.Left:
                case TabAlignment.Right:
                    int verticalOffset = flowLayoutPanel_TabButtons.VerticalScroll.LargeChange;

                    if (flowLayoutPanel_TabButtons.Controls.Count > 0)
                    {
                        verticalOffset = flowLayoutPanel_TabButtons.Controls[0].Height;
                    }

                    VerticalScrollValue -= verticalOffset;
                    break;
            }
            // The border is redrawn because the selected header may have moved relative to the
            // container's edge.
            TabContainer.RedrawBorder();
            RefreshInterface();
        }

        private void btn_Forward_Click(object sender, EventArgs e)
        {
            switch (TabAlignment)
            {
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    // Mirror of the back button: the offset grows by one header length, and the
                    // property setter clamps it at Maximum.
                    int horizontalOffset = flowLayoutPanel_TabButtons.HorizontalScroll.LargeChange;

                    if (flowLayoutPanel_TabButtons.Controls.Count > 0)
                    {
                        horizontalOffset = flowLayoutPanel_TabButtons.Controls[0].Width;
                    }

                    HorizontalScrollValue += horizontalOffset;
                    break;

                case TabAlignment.Left:
                case TabAlignment.Right:
                    int verticalOffset = flowLayoutPanel_TabButtons.VerticalScroll.LargeChange;

                    if (flowLayoutPanel_TabButtons.Controls.Count > 0)
                    {
                        verticalOffset = flowLayoutPanel_TabButtons.Controls[0].Height;
                    }

                    VerticalScrollValue += verticalOffset;
                    break;
            }
            TabContainer.RedrawBorder();
        }

        /// <summary>
        /// Overflow detection compares header totals against this control's Width and Height, so it
        /// must be re-run on every resize.
        /// </summary>
        private void TabControlCustom_SizeChanged(object sender, EventArgs e)
        {
            RefreshInterface();
        }

        public void RefreshInterface()
        {
            // The separator appears only when headers are shown and there are at least two pages.
            panel_Separator.Visible = TabHeaderVisible && TabContainer.Controls.Count > 1;
            panel_TabButtons.Height = _tabSize.Height;
            panel_TabButtons.Width = _tabSize.Width;
            // Docking stretches this 1 by 1 size along the chosen edge, so the separator stays one
            // pixel thick.
            panel_Separator.Size = new System.Drawing.Size(1, 1);

            switch (_tabAlignment)
            {
                case TabAlignment.Top:

                    panel_TabButtons.Dock = DockStyle.Top;
                    panel_Separator.Dock = DockStyle.Top;
                    flowLayoutPanel_TabButtons.Dock = DockStyle.Top;
                    // The flow panel is made 50 pixels taller than the strip, so its lower edge,
                    // where its auto-scroll bar is drawn, falls outside the strip and is clipped.
                    flowLayoutPanel_TabButtons.Height = panel_TabButtons.Height + 50;
                    flowLayoutPanel_TabButtons.FlowDirection = FlowDirection.LeftToRight;
                    panel_ScrollBarButtons.Dock = DockStyle.Right;
                    // Caret icons follow the scroll axis: left and right for horizontal headers,
                    // up and down for vertical ones.
                    btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_left.svg";
                    btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_right.svg";
                    break;

                case TabAlignment.Bottom:
                    panel_TabButtons.Dock = DockStyle.Bottom;
                    panel_Separator.Dock = DockStyle.Bottom;
                    flowLayoutPanel_TabButtons.Location = new System.Drawing.Point(0, 0);
                    // Here the flow panel is positioned at the strip's origin and anchored to all
                    // sides rather than docked.
                    flowLayoutPanel_TabButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    flowLayoutPanel_TabButtons.Height = panel_TabButtons.Height + 50;
                    flowLayoutPanel_TabButtons.FlowDirection = FlowDirection.LeftToRight;
                    panel_ScrollBarButtons.Dock = DockStyle.Right;
                    btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_left.svg";
                    btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_right.svg";
                    break;

                case TabAlignment.Left:
                    panel_TabButtons.Dock = DockStyle.Left;
                    panel_Separator.Dock = DockStyle.Left;
                    flowLayoutPanel_TabButtons.Dock = DockStyle.Left;
                    // For vertical headers the extra 50 pixels go to the width instead, clipping
                    // the flow panel's right edge.
                    flowLayoutPanel_TabButtons.Width = panel_TabButtons.Width + 50;
                    flowLayoutPanel_TabButtons.FlowDirection = FlowDirection.TopDown;
                    panel_ScrollBarButtons.Dock = DockStyle.Bottom;
                    btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_up.svg";
                    btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_down.svg";
                    break;

                case TabAlignment.Right:
                    panel_TabButtons.Dock = DockStyle.Right;
                    panel_Separator.Dock = DockStyle.Right;
                    flowLayoutPanel_TabButtons.Dock = DockStyle.Right;
                    flowLayoutPanel_TabButtons.Width = panel_TabButtons.Width + 50;
                    flowLayoutPanel_TabButtons.Location = new System.Drawing.Point(0, 0);
                    flowLayoutPanel_TabButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    flowLayoutPanel_TabButtons.FlowDirection = FlowDirection.TopDown;
                    panel_ScrollBarButtons.Dock = DockStyle.Bottom;
                    btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_up.svg";
                    btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_down.svg";
                    break;
            }

            switch (TabAlignment)
            {
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    // Every header takes TabSize.Height, while its width is left as the button has
                    // it.
                    foreach (Control ctr in TabPanelButtons.Controls)
                    {
                        ctr.Height = _tabSize.Height;
                    }

                    int totalWidth = 0;

                    // This cast requires every child of the flow panel to be a TabButton.
                    foreach (TabButton btn in TabPanelButtons.Controls)
                    {
                        totalWidth += btn.Width;
                    }

                    // Example: four headers 110 wide give 440, which exceeds a 400-pixel control,
                    // so the scroll buttons appear.
                    panel_ScrollBarButtons.Visible = totalWidth > Width;
                    btn_Back.Height = TabSize.Height;
                    btn_Back.Width = TabSize.Height;
                    btn_Forward.Height = TabSize.Height;
                    btn_Forward.Width = TabSize.Height;
                    // Two square buttons with a side of TabSize.Height plus one pixel; with a
                    // height of 32 the panel is 65 wide.
                    panel_ScrollBarButtons.Width = (TabSize.Height * 2) + 1;

                    if (panel_ScrollBarButtons.Visible)
                    {
                        // Changing the z-order changes docking order inside the header strip, and
                        // the width shrinks so headers do not run under the scroll buttons.
                        flowLayoutPanel_TabButtons.BringToFront();
                        flowLayoutPanel_TabButtons.Width = panel_TabButtons.Width - panel_ScrollBarButtons.Width;
                    }
                    else
                    {
                        flowLayoutPanel_TabButtons.SendToBack();
                        flowLayoutPanel_TabButtons.Width = panel_TabButtons.Width;
                    }
                    break;

                case TabAlignment.Left:
                case TabAlignment.Right:
                    // For vertical headers the widths are made equal to TabSize.Width, and their
                    // heights are summed for the overflow test.
                    foreach (Control ctr in TabPanelButtons.Controls)
                    {
                        ctr.Width = _tabSize.Width;
                    }

                    int totalHeight = 0;

                    foreach (TabButton btn in TabPanelButtons.Controls)
                    {
                        totalHeight += btn.Height;
                    }

                    panel_ScrollBarButtons.Visible = totalHeight > Height;
                    btn_Back.Height = TabSize.Height;
                    // The two buttons sit side by side, each half the header width; with 110 by 32
                    // each is 55 by 32 and the panel is 33 tall.
                    btn_Back.Width = TabSize.Width / 2;
                    btn_Forward.Height = TabSize.Height;
                    btn_Forward.Width = TabSize.Width / 2;
                    panel_ScrollBarButtons.Height = TabSize.Height + 1;

                    if (panel_ScrollBarButtons.Visible)
                    {
                        flowLayoutPanel_TabButtons.BringToFront();
                        flowLayoutPanel_TabButtons.Height = panel_TabButtons.Height - panel_ScrollBarButtons.Height;
                    }
                    else
                    {
                        flowLayoutPanel_TabButtons.SendToBack();
                        flowLayoutPanel_TabButtons.Height = panel_TabButtons.Height;
                    }
                    break;
            }
        }

        private void panel_Separator_Paint(object sender, PaintEventArgs e)
        {
            // The painting logic is static and shared, so callers outside this method can draw the
            // selector for any instance.
            TabControlCustom.DrawTabSelector(this, e);
        }
        /// <summary>
        /// Draws a line on the separator in the selected header's colour and transparency, at the
        /// header's position within the flow panel. The line is inset one pixel at each end.
        /// Example: a header at X 110 and 110 wide gives a line from 111 to 218. Any exception,
        /// such as a page without a header button, is swallowed and nothing is drawn.
        /// </summary>
        public static void DrawTabSelector(TabControlCustom tabControl, PaintEventArgs e)
        {
            try
            {
                if (tabControl.SelectedTab == null || !tabControl.TabHeaderVisible)
                {
                    return;
                }

                using (Pen pen = new Pen(Color.FromArgb(tabControl.SelectedTab.TabButton.Transparency, tabControl.SelectedTab.TabButton.GetButtonColor(tabControl.SelectedTab.TabButton.LookAndFeel.ButtonColor, SystemColors.Control))))
                {
                    switch (tabControl.TabAlignment)
                    {
                        case TabAlignment.Top:
                            e.Graphics.DrawLine(pen, tabControl.SelectedTab.TabButton.Location.X + 1, 0, tabControl.SelectedTab.TabButton.Location.X + tabControl.SelectedTab.TabButton.Width - 2, 0);
                            break;

                        case TabAlignment.Bottom:
                            // Bottom and Right draw on the far edge of the painted area, the side
                            // facing the headers.
                            e.Graphics.DrawLine(pen, tabControl.SelectedTab.TabButton.Location.X + 1, e.ClipRectangle.Height - 1, tabControl.SelectedTab.TabButton.Location.X + tabControl.SelectedTab.TabButton.Width - 2, e.ClipRectangle.Height - 1);
                            break;

                        case TabAlignment.Left:
                            e.Graphics.DrawLine(pen, 0, tabControl.SelectedTab.TabButton.Location.Y + 1, 0, tabControl.SelectedTab.TabButton.Location.Y + tabControl.SelectedTab.TabButton.Height - 2);
                            break;

                        case TabAlignment.Right:
                            e.Graphics.DrawLine(pen, e.ClipRectangle.Width - 1, tabControl.SelectedTab.TabButton.Location.Y + 1, e.ClipRectangle.Width - 1, tabControl.SelectedTab.TabButton.Location.Y + tabControl.SelectedTab.TabButton.Height - 2);
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the page at index, or null when the index is out of range (the indexer's
        /// exception is caught) or when the child is not a TabPagePanel.
        /// </summary>
        public TabPagePanel TabPages(int index)
        {
            try
            {
                return TabContainer.Controls[index] as TabPagePanel;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The pages are added first and the header strip last, so docking gives the header its
        /// edge first, then the separator, and the pages fill the rest. Inside the strip, the
        /// scroll-button panel docks right before the flow panel takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_TabButtons = new System.Windows.Forms.Panel();
            this.flowLayoutPanel_TabButtons = new ControlLibrary2015.Panels.FlowLayoutPanelEx();
            this.panel_ScrollBarButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_Separator = new System.Windows.Forms.Panel();
            this.panel_TabPages = new TabContainer();
            this.btn_Forward = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Back = new ControlLibrary2015.Buttons.VistaButton();
            this.panel_TabButtons.SuspendLayout();
            this.panel_ScrollBarButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_TabButtons
            // 
            this.panel_TabButtons.Controls.Add(this.flowLayoutPanel_TabButtons);
            this.panel_TabButtons.Controls.Add(this.panel_ScrollBarButtons);
            this.panel_TabButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_TabButtons.Location = new System.Drawing.Point(0, 0);
            this.panel_TabButtons.Name = "panel_TabButtons";
            this.panel_TabButtons.Size = new System.Drawing.Size(400, 32);
            this.panel_TabButtons.TabIndex = 4;
            // 
            // flowLayoutPanel_TabButtons
            // 
            this.flowLayoutPanel_TabButtons.AutoScroll = true;
            this.flowLayoutPanel_TabButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel_TabButtons.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel_TabButtons.Name = "flowLayoutPanel_TabButtons";
            this.flowLayoutPanel_TabButtons.Size = new System.Drawing.Size(334, 92);
            this.flowLayoutPanel_TabButtons.TabIndex = 3;
            this.flowLayoutPanel_TabButtons.WrapContents = false;
            // 
            // panel_ScrollBarButtons
            // 
            this.panel_ScrollBarButtons.BackColor = System.Drawing.Color.Silver;
            this.panel_ScrollBarButtons.Controls.Add(this.btn_Forward);
            this.panel_ScrollBarButtons.Controls.Add(this.btn_Back);
            this.panel_ScrollBarButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel_ScrollBarButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panel_ScrollBarButtons.Location = new System.Drawing.Point(334, 0);
            this.panel_ScrollBarButtons.Name = "panel_ScrollBarButtons";
            this.panel_ScrollBarButtons.Size = new System.Drawing.Size(66, 32);
            this.panel_ScrollBarButtons.TabIndex = 4;
            // 
            // panel_Separator
            // 
            this.panel_Separator.BackColor = System.Drawing.Color.Silver;
            this.panel_Separator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Separator.Location = new System.Drawing.Point(0, 32);
            this.panel_Separator.Name = "panel_Separator";
            this.panel_Separator.Size = new System.Drawing.Size(400, 1);
            this.panel_Separator.TabIndex = 6;
            this.panel_Separator.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Separator_Paint);
            // 
            // panel_TabPages
            // 
            this.panel_TabPages.HoverColor = System.Drawing.Color.Empty;
            this.panel_TabPages.Name = "panel_TabPages";
            this.panel_TabPages.Size = new System.Drawing.Size(400, 255);
            this.panel_TabPages.TabIndex = 5;
            this.panel_TabPages.TabStop = true;
            // 
            // btn_Forward
            // 
            this.btn_Forward.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Forward.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Forward.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Forward.Location = new System.Drawing.Point(34, 0);
            this.btn_Forward.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Forward.LookAndFeel.PreventFocus = true;
            this.btn_Forward.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Forward.Name = "btn_Forward";
            this.btn_Forward.Size = new System.Drawing.Size(32, 32);
            this.btn_Forward.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_right.svg";
            this.btn_Forward.TabIndex = 1;
            this.btn_Forward.TabStop = false;
            this.btn_Forward.Text = "";
            this.btn_Forward.Click += new System.EventHandler(this.btn_Forward_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Back.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Back.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Back.Location = new System.Drawing.Point(2, 0);
            this.btn_Back.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.btn_Back.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Back.LookAndFeel.PreventFocus = true;
            this.btn_Back.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(32, 32);
            this.btn_Back.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_left.svg";
            this.btn_Back.TabIndex = 0;
            this.btn_Back.TabStop = false;
            this.btn_Back.Text = "";
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // TabControlCustom
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel_TabPages);
            this.Controls.Add(this.panel_Separator);
            this.Controls.Add(this.panel_TabButtons);
            this.Name = "TabControlCustom";
            this.Size = new System.Drawing.Size(400, 288);
            this.SizeChanged += new System.EventHandler(this.TabControlCustom_SizeChanged);
            this.panel_TabButtons.ResumeLayout(false);
            this.panel_ScrollBarButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
