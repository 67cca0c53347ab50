/*
 * Designer for a tab page. It acts as a parent designer, so controls can be dropped onto the page.
 * A new page is fill-docked, and its position, size, border and visibility properties are removed
 * or hidden. Docking prompts are suppressed and resize handles are removed, and only a
 * TabContainer may host the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace ControlLibrary2015.TabControls.CustomUserControl
{

    class TabPagePanelDesigner : ParentControlDesigner
    {
        private TabPageVerticalGlyph _tabPageGlyph;
        private Adorner _adorner;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);

            // Fill docking is applied once, when the page is first created in the designer.
            this.Control.Dock = DockStyle.Fill;
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            properties.Remove("Anchor");
            properties.Remove("Location");
            properties.Remove("Visible");
            properties.Remove("BorderStyle");
            base.PreFilterProperties(properties);
        }
        protected override void PostFilterAttributes(IDictionary attributes)
        {
            base.PostFilterAttributes(attributes);
            // Docking.Never suppresses the designer's offer to dock the page, since it is always
            // fill-docked already.
            attributes[typeof(DockingAttribute)] = new DockingAttribute(DockingBehavior.Never);
        }
        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties(properties);
            String[] propertiesToHide = new String[] { "Dock", "Anchor", "Size", "Location", "Width", "Height", "MinimumSize", "MaximumSize", "AutoSize", "AutoSizeMode", "Visible", "Enabled" };
            foreach (String keyName in propertiesToHide)
            {
                if (properties.Contains(keyName))
                {
                    // Replaced with non-browsable copies, so these stay on the component but do
                    // not appear in the property grid.
                    properties[keyName] = TypeDescriptor.CreateProperty(Component.GetType(), (PropertyDescriptor)properties[keyName], new Attribute[] { new BrowsableAttribute(false) });
                }
            }
        }
        public override SelectionRules SelectionRules
        {          
            // Clears all four resize flags and keeps the other rules from the base.
            get { return base.SelectionRules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable); }
        }

        public override bool CanBeParentedTo(IDesigner parentDesigner)
        {
            // Dropping or moving a page onto anything other than a TabContainer is refused.
            return (parentDesigner.Component is TabContainer);
        }
    }
}
