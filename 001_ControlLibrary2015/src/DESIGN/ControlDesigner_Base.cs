/*
 * Designer for plain controls. PostFilterAttributes turns off docking in the parent. Initialize
 * subscribes to the selection service and Dispose unsubscribes. Both services are fetched on first
 * use and cached. When the selection changes and this control is the primary selection with Alt
 * held, its smart-tag panel is shown. When the control is selected but not primary, the panel is
 * hidden.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.DESIGN
{
    /// <summary>
    /// Designer for plain controls, the ControlDesigner twin of ParentControlDesigner_Base. It
    /// removes the dock-in-parent behaviour and opens the smart-tag panel when the control is
    /// selected with Alt held.
    /// </summary>
    public class ControlDesigner_Base : ControlDesigner
    {
        /// <summary>
        /// Cached services, filled lazily by the properties below and shared with subclasses.
        /// </summary>
        protected ISelectionService _selectionService;
        protected DesignerActionUIService _designerActionUISvc;

        protected override void PostFilterAttributes(IDictionary attributes)
        {
            base.PostFilterAttributes(attributes);
            // Assigned after the base call so that it overrides any DockingAttribute the base put
            // in the dictionary.
            attributes[typeof(DockingAttribute)] = new DockingAttribute(DockingBehavior.Never);
        }

        public override void Initialize(IComponent component)
        {
            // The base call comes first, because GetService works through the component that
            // base.Initialize stores.
            base.Initialize(component);

            if (SelectionService != null)
            {
                SelectionService.SelectionChanged += selectionService_SelectionChanged;
            }
        }

        public ISelectionService SelectionService
        {
            get
            {
                // A null result is not cached, so the lookup is tried again on the next access.
                if (_selectionService is null)
                {
                    _selectionService = (ISelectionService)GetService(typeof(ISelectionService));
                }
                return _selectionService;
            }
        }

        public DesignerActionUIService SmartTags
        {
            get
            {
                if (_designerActionUISvc is null)
                {
                    _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
                }
                return _designerActionUISvc;
            }
        }

        void selectionService_SelectionChanged(object sender, EventArgs e)
        {
            // Changes that leave this control unselected are ignored, so its panel is left alone.
            if (SelectionService.GetComponentSelected(Control))
            {
                //hide/show smart tags if user is holding alt key
                if (SelectionService.PrimarySelection == Control)
                {
                    // ModifierKeys reads the keyboard state at the moment the event runs.
                    // Selecting without Alt neither shows nor hides the panel.
                    if (Control.ModifierKeys.HasFlag(Keys.Alt))
                    {
                        SmartTags.ShowUI(Component);
                    }
                }
                else
                {
                    // Reached when the control is one of several selected but not the primary one.
                    SmartTags.HideUI(Component);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes through the same cached service that Initialize used.
            if (disposing && SelectionService != null)
            {
                SelectionService.SelectionChanged -= selectionService_SelectionChanged;
            }
            base.Dispose(disposing);
        }
    }
}
