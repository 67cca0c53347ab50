/*
 * Design-time support for TabControlCustom. Initialize enables the inner TabContainer as its own
 * design surface and watches it for removed pages. It also installs one adorner with three glyphs,
 * because the designer surface would otherwise intercept clicks on the scroll buttons and on the
 * selected page's scroll bars. Those clicks are turned into button presses or scroll steps. The
 * Add and Remove verbs create or destroy a TabPagePanel and its TabButton together, inside one
 * designer transaction. The _removingTabPage flag stops a removal this designer starts from being
 * handled a second time through ControlRemoved.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms.Design.Behavior;
using ControlLibrary2015.Buttons;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    class TabControlCustomDesigner : ParentControlDesigner
    {

        #region Fields

        /// <summary>
        /// These verbs are built once, on the first read of Verbs, and then reused.
        /// </summary>
        private DesignerVerb _addVerb, _removeVerb;
        private DesignerVerbCollection _verbs;
        private TabPageHorizontalGlyph _tabPageHorizontalGlyph;
        private TabPageVerticalGlyph _tabPageVerticalGlyph;
        private TabControlArrowsGlyph _tabControlGlyph;
        private Adorner _adorner;
        /// <summary>
        /// This flag is true only while RemoveTabPage itself removes a page from the container.
        /// </summary>
        private bool _removingTabPage;

        #endregion

        #region Properties

        /// <summary>
        /// This is null when the designed control is not a TabControlCustom.
        /// </summary>
        protected TabControlCustom TabControl {
            get {
                return this.Control as TabControlCustom;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the designer with the specified component.    
        /// </summary>
        /// <param name="component">The IComponent to associate the designer with.</param>
        public override void Initialize(IComponent component) {

            base.Initialize(component);

            TabControlCustom tabControl = this.Control as TabControlCustom;
            // Unsubscribing before subscribing keeps the handler attached once, even if Initialize
            // runs more than once; otherwise a single removal would call RemoveTabPage several
            // times.
            tabControl.TabContainer.ControlRemoved -= TabContainer_ControlRemoved;
            tabControl.TabContainer.ControlRemoved += TabContainer_ControlRemoved;

            // Exposes the inner container as a child design surface named "TabContainer", so pages
            // and their contents can be selected and edited.
            this.EnableDesignMode(tabControl.TabContainer, "TabContainer");


            this._adorner = new Adorner();
            this.BehaviorService.Adorners.Add(this._adorner);
            this._tabControlGlyph = new TabControlArrowsGlyph(this.BehaviorService, this.Control);
            // Converts the screen mouse position to the scroll-button panel's client coordinates
            // and clicks the VistaButton under it. A click on a gap or on another kind of child
            // does nothing.
            this._tabControlGlyph.Callback = delegate () {
                Point p = Control.MousePosition;
                VistaButton b = tabControl.panel_ScrollBarButtons.GetChildAtPoint(tabControl.panel_ScrollBarButtons.PointToClient(p)) as VistaButton;
                if (b != null) {
                    b.PerformClick();
                }
            };
            this._adorner.Glyphs.Add(this._tabControlGlyph);


            this._tabPageVerticalGlyph = new TabPageVerticalGlyph(this.BehaviorService, this.Control);
            // Imitates a click on a scroll bar. In the top half, the top arrow area gives a small
            // step up and the rest a large step up. In the bottom half, the bottom arrow area
            // gives a small step down and the rest a large step down. The result is clamped to 0
            // and Maximum. Example: height 200, arrow 17, horizontal bar 17 and visible: Y=10 is a
            // small step up, Y=50 a large step up, Y=170 (at least 200-17-17=166) a small step
            // down, and Y=120 a large step down.
            this._tabPageVerticalGlyph.Callback = delegate () {
                try {
                    Point p = Control.MousePosition;
                    Point loc = tabControl.SelectedTab.PointToClient(p);
                    if (loc.Y < tabControl.SelectedTab.Height / 2) {
                        if (loc.Y < SystemInformation.VerticalScrollBarArrowHeight) {
                            tabControl.SelectedTab.VerticalScroll.Value = Math.Max(0, tabControl.SelectedTab.VerticalScroll.Value - tabControl.SelectedTab.VerticalScroll.SmallChange);
                        } else {
                            tabControl.SelectedTab.VerticalScroll.Value = Math.Max(0, tabControl.SelectedTab.VerticalScroll.Value - tabControl.SelectedTab.VerticalScroll.LargeChange);
                        }
                    } else if (loc.Y >= tabControl.SelectedTab.Height - SystemInformation.VerticalScrollBarArrowHeight - (tabControl.SelectedTab.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0)) {
                        tabControl.SelectedTab.VerticalScroll.Value = Math.Min(tabControl.SelectedTab.VerticalScroll.Maximum, tabControl.SelectedTab.VerticalScroll.Value + tabControl.SelectedTab.VerticalScroll.SmallChange);
                    } else {
                        tabControl.SelectedTab.VerticalScroll.Value = Math.Min(tabControl.SelectedTab.VerticalScroll.Maximum, tabControl.SelectedTab.VerticalScroll.Value + tabControl.SelectedTab.VerticalScroll.LargeChange);
                    }
                } catch (Exception) {

                }
            };
            this._adorner.Glyphs.Add(this._tabPageVerticalGlyph);

            this._tabPageHorizontalGlyph = new TabPageHorizontalGlyph(this.BehaviorService, this.Control);
            // Does the same for the horizontal bar along X. Example: width 300, arrow 17, vertical
            // bar 17 and visible: X=270 (at least 300-17-17=266) is a small step right, and X=5 is
            // a small step left.
            this._tabPageHorizontalGlyph.Callback = delegate () {
                try {
                    Point p = Control.MousePosition;
                    Point loc = tabControl.SelectedTab.PointToClient(p);
              
                    if (loc.X < tabControl.SelectedTab.Width / 2) {
                        if (loc.X < SystemInformation.HorizontalScrollBarArrowWidth) {
                            tabControl.SelectedTab.HorizontalScroll.Value = Math.Max(0, tabControl.SelectedTab.HorizontalScroll.Value - tabControl.SelectedTab.HorizontalScroll.SmallChange);
                        } else {
                            tabControl.SelectedTab.HorizontalScroll.Value = Math.Max(0, tabControl.SelectedTab.HorizontalScroll.Value - tabControl.SelectedTab.HorizontalScroll.LargeChange);
                        }
                    } else if (loc.X >= tabControl.SelectedTab.Width - SystemInformation.HorizontalScrollBarArrowWidth - (tabControl.SelectedTab.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0)) {
                        tabControl.SelectedTab.HorizontalScroll.Value = Math.Min(tabControl.SelectedTab.HorizontalScroll.Maximum, tabControl.SelectedTab.HorizontalScroll.Value + tabControl.SelectedTab.HorizontalScroll.SmallChange);
                    } else {
                        tabControl.SelectedTab.HorizontalScroll.Value = Math.Min(tabControl.SelectedTab.HorizontalScroll.Maximum, tabControl.SelectedTab.HorizontalScroll.Value + tabControl.SelectedTab.HorizontalScroll.LargeChange);
                    }
                } catch (Exception) {

                }
            };
            this._adorner.Glyphs.Add(this._tabPageHorizontalGlyph);
        }

        /// <summary>
        /// Handles pages removed by some route other than RemoveTabPage, so that their buttons are
        /// destroyed too. Removals that RemoveTabPage starts itself are skipped through the flag.
        /// </summary>
        private void TabContainer_ControlRemoved(object sender, ControlEventArgs e) {
            if (!this._removingTabPage && e.Control is TabPagePanel) {
                this.RemoveTabPage(e.Control as TabPagePanel);
            }
        }


        /// <summary>
        /// A newly dropped tab control starts with two pages.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues) {
            base.InitializeNewComponent(defaultValues);

            // Automatically add two tabs for the Tabs component during design - time
            this.AddTabPage();
            this.AddTabPage();
        }

        #endregion

        #region Behaviour

        /// <summary>
        /// Gets the collection of design-time verbs supported by the component associated with the designer.    
        /// </summary>
        /// <returns>A System.ComponentModel.Design.DesignerVerbCollection containing verbs.</returns>
        public override DesignerVerbCollection Verbs {
            get {
                if (this._verbs == null) {
                    this._verbs = new DesignerVerbCollection();
                    this._addVerb = new DesignerVerb("Add Tab", this.AddVerbHandler);
                    this._addVerb.Description = "Add a new TabPage to the parent control.";

                    this._removeVerb = new DesignerVerb("Remove Tab", this.RemoveVerbHandler);
                    this._removeVerb.Description = "Remove the currently selected TabPage from the parent control.";

                    this._verbs.Add(this._addVerb);
                    this._verbs.Add(this._removeVerb);
                }
                return this._verbs;
            }
        }

        private void AddVerbHandler(object sender, EventArgs e) {
            this.AddTabPage();
        }

        private void RemoveVerbHandler(object sender, EventArgs e) {
            TabControlCustom tabControl = this.TabControl;
            if (tabControl == null) {
                return;
            }
            
            // Removal needs at least one page and a selected one; otherwise the verb does nothing.
            if (tabControl.TabContainer.Controls.Count != 0 && tabControl.SelectedTab != null) {
                this.RemoveTabPage(TabControl.SelectedTab);
            }
        }

        /// <summary>
        /// Adds a TabPage to the parent control and selects it as the active TabPage.
        /// </summary>
        protected virtual void AddTabPage() {
            TabControlCustom tabControl = TabControl;
            

            // Without a designer host, no page is added.
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            
            if (host != null)
            {
                // The transaction groups the creation of the page and the button, so that undo
                // treats them as one step.
                using (DesignerTransaction transaction = host.CreateTransaction(("Add TabPage to \'" + tabControl.Name + "\'")))
                {
                    try
                    {
                        TabPagePanel tabPage = (TabPagePanel)host.CreateComponent(typeof(TabPagePanel));

                        // CreateComponent gives the page a site name, and that name becomes its
                        // caption.
                        tabPage.TabText = tabPage.Name;
                        
                        TabButton tab = (TabButton)host.CreateComponent(typeof(TabButton));
                        tab.Height = tabControl.TabSize.Height;
                        // Linking copies the page's caption into the button and sets the page's
                        // back-reference; the next line then sets the same text explicitly.
                        tab.TabPage = tabPage;                      
                        tab.Text = tabPage.Name;

                        MemberDescriptor controlsMember = TypeDescriptor.GetProperties(tabControl.TabContainer)["Controls"];
                        // Announcing a change on the container's Controls property before and
                        // after the edits lets the designer record the new children.
                        RaiseComponentChanging(controlsMember);
                       
                        tabControl.TabPanelButtons.Controls.Add(tab);
                      
                        tabControl.TabContainer.Controls.Add(tabPage);

                        tabControl.SelectedTab = tabPage;                        
                        RaiseComponentChanged(controlsMember, null, null);

                        // The layout refresh runs only after the transaction has committed.
                        transaction.Commit();

                        tabPage.TabControl.RefreshInterface();

                    }
                    catch
                    {
                        // A failure cancels the transaction, which rolls back the partly created
                        // components, and the exception is rethrown.
                        transaction.Cancel();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the specified TabPage from the parent control.
        /// </summary>
        /// <param name="tabPage">The TabPage to remove.</param>
        protected virtual void RemoveTabPage(TabPagePanel tabPage) {
            TabControlCustom tabControl = this.TabControl;
            if (tabControl == null) {
                return;
            }
            

            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (host != null) {
                using (DesignerTransaction transaction = host.CreateTransaction("Remove TabListPage from \'" + tabControl.Name + "\'")) {
                    try {


                        PropertyDescriptor member = TypeDescriptor.GetProperties(tabControl.TabContainer)["Controls"];
                        RaiseComponentChanging(member);
                      
                        // Only the first button linked to the page is removed, and the loop stops
                        // right after changing the collection it enumerates.
                        foreach (TabButton b in tabControl.TabPanelButtons.Controls) {
                            if (b.TabPage == tabPage) {
                                host.DestroyComponent(b);
                                tabControl.TabPanelButtons.Controls.Remove(b);
                                break;
                            }
                        }
                        // Removing the page fires ControlRemoved. The flag keeps that event from
                        // calling this method again.
                        this._removingTabPage = true;
                        // The finally block resets the flag even when destroying the page throws,
                        // so later removals are still caught by ControlRemoved.
                        try {
                            host.DestroyComponent(tabPage);
                            tabControl.TabContainer.Controls.Remove(tabPage);
                        } finally {
                            this._removingTabPage = false;
                        }
                        RaiseComponentChanged(member, null, null);

                       
                        // After a removal the first remaining page becomes selected, or no page is
                        // selected once none are left.
                        if (tabControl.TabContainer.Controls.Count > 0) {
                            tabControl.SelectedTab = tabControl.TabContainer.Controls[0] as TabPagePanel;
                        } else {
                            tabControl.SelectedTab = null;
                        }

                        transaction.Commit();
                    } catch (Exception) {
                        transaction.Cancel();
                        throw;
                    }
                }
            }
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
            try {
                if (this._removeVerb != null) {
                    this._removeVerb.Enabled = (TabControl.TabContainer.Controls.Count > 0);
                }
            } catch (Exception ex) {
                MessageBox.Show(Functions.GetFullErrorMessage(ex, true));
            }
        }

        /// <summary>
        /// Determines which components can be parented to this component.
        /// </summary>
        /// <param name="control">The parent control.</param>
        /// <returns>True if new components can be parented to this component, otherwise false.</returns>
        public override bool CanParent(Control control) {
            try {
                // Accepts only a TabControlCustom that is not already inside this control; any
                // failure is reported and gives false.
                return (control is TabControlCustom && !this.Control.Contains(control));
            } catch (Exception ex) {
                MessageBox.Show(Functions.GetFullErrorMessage(ex, true));
            }
            return false;
        }

        /// <summary>
        /// Effects what happens when something is dragged into the designers view.
        /// </summary>
        /// <param name="de">The drag information.</param>
        protected override void OnDragOver(DragEventArgs de) {
            // Drags over the tab control's own surface are always refused.
            de.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Prevents toolbox items from being created on the component.
        /// </summary>
        protected override IComponent[] CreateToolCore(ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize) {
            // Returning null means a toolbox item drawn directly onto the tab control creates
            // nothing.
            return null;
        }

        #endregion
    }



    /// <summary>
    /// An invisible glyph over the scroll-button panel. It only claims mouse hits there, so that
    /// the designer's Callback receives them.
    /// </summary>
    class TabControlArrowsGlyph : GlyphEx
    {
        public TabControlArrowsGlyph(BehaviorService behaviorSvc, Control control) : base(behaviorSvc, control)
        {
            this.behaviorSvc = behaviorSvc;
            this.control = control;
        }
      
        public override void Paint(PaintEventArgs pe)
        {  
        }
        /// <summary>
        /// This is the panel's rectangle converted to adorner-window coordinates, so it can be
        /// compared with the points passed to GetHitTest.
        /// </summary>
        public override Rectangle Bounds
        {
            get
            {
                TabControlCustom tabControl = control as TabControlCustom;
                Point adornerWindowPoint = behaviorSvc.ControlToAdornerWindow(tabControl.panel_ScrollBarButtons);
                Size c = tabControl.panel_ScrollBarButtons.Size;
                return new Rectangle(adornerWindowPoint.X, adornerWindowPoint.Y, c.Width, c.Height);
            }
        }
        /// <summary>
        /// A non-null cursor marks the point as belonging to this glyph. A hidden panel never
        /// claims a point.
        /// </summary>
        public override Cursor GetHitTest(Point p)
        {
            if (control == null || control.IsDisposed)
            {
                return null;
            }
            if ((control as TabControlCustom).panel_ScrollBarButtons.Visible)
            {
                if (Bounds.Contains(p))
                {
                    return Cursors.Arrow;
                }
            }
            return null;
        }
    }
}
