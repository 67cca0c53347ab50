/*
 * Provides a base designer for container controls that refuses automatic docking, links smart-tag
 * visibility to selection and the Alt key, and adds snap lines for child controls. The selection
 * and smart-tag services are looked up through GetService on first use and cached in protected
 * fields. Initialize subscribes to selection changes when the selection service is available, and
 * Dispose removes that handler before the base designer is disposed.
 */
using ControlLibrary2015;
using ControlLibrary2015.CheckBoxes;
using ControlLibrary2015.TabControls.CustomUserControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace ControlLibrary2015.DESIGN
{
    public class ParentControlDesigner_Base : ParentControlDesigner
    {
        protected ISelectionService _selectionService;
        protected DesignerActionUIService _designerActionUISvc;

        /// <summary>
        /// After the base filtering, any DockingAttribute is replaced with DockingBehavior.Never,
        /// so the designer does not offer or apply docking for this control.
        /// </summary>
        protected override void PostFilterAttributes(IDictionary attributes)
        {
            base.PostFilterAttributes(attributes);
            var doc = new DockingAttribute(DockingBehavior.Never);
            attributes[typeof(DockingAttribute)] = doc;
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // If the selection service is unavailable, no handler is attached; Dispose performs
            // the same check before detaching.
            if (SelectionService != null)
            {
                SelectionService.SelectionChanged += selectionService_SelectionChanged;
            }
        }

        public ISelectionService SelectionService
        {
            get
            {
                // A null lookup result is not cached, so the service is requested again on each
                // read until one is found.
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
                    // The as cast gives null when the service is missing or has another type; that
                    // null is not cached either.
                    _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
                }
                return _designerActionUISvc;
            }
        }

        void selectionService_SelectionChanged(object sender, EventArgs e)
        {
            // Nothing happens while this control is not part of the selection. When it is the
            // primary selection, smart tags open only if Alt is held, and without Alt their state
            // is left as it was. When it is selected but not primary, they are hidden.
            if (SelectionService.GetComponentSelected(Control))
            {
                //hide/show smart tags if user is holding alt key     

                if (SelectionService.PrimarySelection == Control)
                {
                    if (Control.ModifierKeys.HasFlag(Keys.Alt))
                    {
                        SmartTags.ShowUI(Component);
                    }

                }
                else
                {
                    SmartTags.HideUI(Component);
                }
            }
        }

        //Snap lines
        public override IList SnapLines
        {
            get
            {
                // Copies the base snap lines into a new list so the additions below do not change
                // the base list.
                IList snapLines = new ArrayList(base.SnapLines);
                // Adds six lines per child: its four edges, taken from Top, Left, Right and Bottom
                // in the parent's client coordinates, then the summed horizontal and vertical
                // margins as Horizontal and Vertical line offsets.
                foreach (Control control in Control.Controls)
                {
                    snapLines.Add(new SnapLine(SnapLineType.Top, control.Top));
                    snapLines.Add(new SnapLine(SnapLineType.Left, control.Left));
                    snapLines.Add(new SnapLine(SnapLineType.Right, control.Right));
                    snapLines.Add(new SnapLine(SnapLineType.Bottom, control.Bottom));
                    snapLines.Add(new SnapLine(SnapLineType.Horizontal, control.Margin.Horizontal));
                    snapLines.Add(new SnapLine(SnapLineType.Vertical, control.Margin.Vertical));
                }
                return snapLines;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && SelectionService != null)
            {
                SelectionService.SelectionChanged -= selectionService_SelectionChanged;
            }
            base.Dispose(disposing);
        }
    }
}
