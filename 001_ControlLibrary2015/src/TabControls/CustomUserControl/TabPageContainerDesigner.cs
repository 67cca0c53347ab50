/*
 * Two invisible glyphs cover the horizontal and vertical scroll bars of the selected tab page in
 * adorner-window coordinates, so clicks there reach the callbacks set by TabControlCustomDesigner
 * rather than the designer's own selection handling. TabContainerDesigner keeps the page container
 * fixed in place by removing or hiding its layout and visibility properties in the property grid.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms.Design.Behavior;

namespace ControlLibrary2015.TabControls.CustomUserControl
{



    class TabPageHorizontalGlyph : GlyphEx
    {
        public TabPageHorizontalGlyph(BehaviorService behaviorSvc, Control control) : base(behaviorSvc, control)
        {
        }
        public override void Paint(PaintEventArgs pe)
        {            
        }
        /// <summary>
        /// This is the bottom strip of the selected page, one scroll bar high. The width excludes
        /// the corner taken by a visible vertical bar. Example: a page at adorner point (10,40),
        /// 300x200, with bar size 17 and both bars visible, gives (10, 223, 283, 17).
        /// </summary>
        public override Rectangle Bounds
        {
            get
            {
                TabControlCustom tabControl = control as TabControlCustom;
                if (tabControl.SelectedTab != null && tabControl.SelectedTab.HorizontalScroll.Visible)
                {
                  
                    Point adornerWindowPoint = behaviorSvc.ControlToAdornerWindow(tabControl.SelectedTab);
                    Size c = new Size(tabControl.SelectedTab.Width, SystemInformation.HorizontalScrollBarHeight);            
                    return new Rectangle(adornerWindowPoint.X, adornerWindowPoint.Y + tabControl.SelectedTab.Height - c.Height, c.Width - (tabControl.SelectedTab.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0), c.Height);
                }
                else
                {
                    // This fallback is never hit-tested, because GetHitTest checks the same
                    // condition first.
                    return tabControl.Bounds;
                }
            }
        }
        public override Cursor GetHitTest(Point p)
        {
            if (control == null || control.IsDisposed)
            {
                return null;
            }
            TabControlCustom tabControl = control as TabControlCustom;
            // The glyph claims a point only while a page is selected and its horizontal bar is
            // showing.
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.HorizontalScroll.Visible)
            {
                if (Bounds.Contains(p))
                {
                    return Cursors.Arrow;
                }
            }
            return null;
        }
    }


    class TabPageVerticalGlyph : GlyphEx
    {        
        public TabPageVerticalGlyph(BehaviorService behaviorSvc, Control control) : base(behaviorSvc, control)
        {
        }
      
        public override void Paint(PaintEventArgs pe)
        {  
        }
        /// <summary>
        /// This is the right-hand strip of the selected page, one scroll bar wide, shortened by a
        /// visible horizontal bar. Example: a page at (10,40), 300x200, with bars of 17 gives (293,
        /// 40, 17, 183).
        /// </summary>
        public override Rectangle Bounds
        {
            get
            {
                TabControlCustom tabControl = control as TabControlCustom;
                if (tabControl.SelectedTab != null && tabControl.SelectedTab.VerticalScroll.Visible) {
                  
                    Point adornerWindowPoint = behaviorSvc.ControlToAdornerWindow(tabControl.SelectedTab);
                    Size c = new Size(SystemInformation.VerticalScrollBarWidth, tabControl.SelectedTab.Height);

                    return new Rectangle(adornerWindowPoint.X + tabControl.SelectedTab.Width - c.Width, adornerWindowPoint.Y, c.Width, c.Height - (tabControl.SelectedTab.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));
                } else
                {
                    return tabControl.Bounds;
                }
            }
        }
        public override Cursor GetHitTest(Point p)
        {
            if (control == null || control.IsDisposed)
            {
                return null;
            }
            TabControlCustom tabControl = control as TabControlCustom;
            // The glyph claims a point only while a page is selected and its vertical bar is
            // showing.
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.VerticalScroll.Visible)
            {
                if (Bounds.Contains(p))
                {
                    return Cursors.Arrow;
                }
            }
            return null;
        }
    }


    public class TabContainerDesigner : System.Windows.Forms.Design.ScrollableControlDesigner {
        public override void Initialize(IComponent component) {

            base.Initialize(component);
        }

        protected override void PreFilterProperties(IDictionary properties) {
            // These properties are removed outright before the base filtering runs.
            properties.Remove("Anchor");
            properties.Remove("Dock");
            properties.Remove("Location");
            properties.Remove("Visible");
            base.PreFilterProperties(properties);
        }


        protected override void PostFilterProperties(IDictionary properties) {
            base.PostFilterProperties(properties);
            // Any of these still present after base filtering is replaced with a copy marked
            // non-browsable. This hides it from the property grid but keeps the property itself.
            String[] propertiesToHide = new String[] { "Dock", "Anchor", "Size", "Location", "Width", "Height", "MinimumSize", "MaximumSize", "AutoSize", "AutoSizeMode", "Visible", "Enabled" };
            foreach (String keyName in propertiesToHide) {
                if (properties.Contains(keyName)) {
                    properties[keyName] = TypeDescriptor.CreateProperty(Component.GetType(), (PropertyDescriptor)properties[keyName], new Attribute[] { new BrowsableAttribute(false) });
                }
            }
        }
    }
}
