/*
 * Smart-tag panel for a TabControlEx on the design surface. GetSortedActionItems rebuilds the
 * entries on every refresh and binds property and method items to this class's members by their
 * name strings, so a renamed member no longer matches its entry. Property setters write through
 * TypeDescriptor descriptors, so each change is made as a designer edit; several setters then call
 * HackInvalidateDesigner or refresh the panel. The class also serves as the type-descriptor
 * context, service provider and editor service for the TabPages editor. These roles share
 * _propDescriptor: whichever descriptor was stored last is the one the change notifications
 * report.
 */
using ControlLibrary2015.DESIGN;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.TabControls
{
    public class DesignerActionList_TabControlEx : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        /// <summary>
        /// The component cast to TabControlEx; every member reads the control through the
        /// TabControlEx property.
        /// </summary>
        TabControlEx _tabControl;
        DesignerActionUIService _designerActionUISvc;
        IDesignerHost _hostSvc;
        IComponentChangeService _compSvc;
        /// <summary>
        /// Overwritten by each setter, by EditTabPages and by HackInvalidateDesigner; the
        /// ITypeDescriptorContext members report its current value.
        /// </summary>
        PropertyDescriptor _propDescriptor;
        ISelectionService _selectionService;

        public TabControlEx TabControlEx { get { return _tabControl; } }

        /// <summary>
        /// The component must be sited, because the host, change and selection services are read
        /// from its Site. AutoShow makes the panel open by itself when the component is added.
        /// </summary>
        public DesignerActionList_TabControlEx(IComponent component) : base(component)
        {
            _tabControl = component as TabControlEx;

            _designerActionUISvc = GetService(
                typeof(DesignerActionUIService)) as DesignerActionUIService;

            _hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;

            _compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            _selectionService = component.Site.GetService(typeof(ISelectionService)) as ISelectionService;
            this.AutoShow = true;
        }

        /// <summary>
        /// Rebuilt on each refresh, so the list follows the control's current state. The three
        /// colour entries appear only while DisplayManager is Custom, and Remove Tab appears only
        /// while at least one page exists. Adding the headers first fixes the category order
        /// Appearance, Collections, Information.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            Items.Add(new DesignerActionHeaderItem("Appearance"));
            Items.Add(new DesignerActionHeaderItem("Collections"));
            Items.Add(new DesignerActionHeaderItem("Information"));

            Items.Add(new DesignerActionPropertyItem("Name", "Name", "Appearance"));

            Items.Add(new DesignerActionPropertyItem("TabAlignment", "TabAlignment", "Appearance"));
            Items.Add(new DesignerActionPropertyItem("DisplayManager", "DisplayManager", "Appearance"));

            if (this.TabControlEx.LookAndFeel.DisplayManager == DisplayManager.Custom)
            {
                Items.Add(new DesignerActionPropertyItem("TabColor", "TabColor", "Appearance"));
                Items.Add(new DesignerActionPropertyItem("TabSelectedColor", "TabSelectedColor", "Appearance"));
                Items.Add(new DesignerActionPropertyItem("TabHoverColor", "TabHoverColor", "Appearance"));
            }
            Items.Add(new DesignerActionMethodItem(this, "EditTabPages", "Edit TabPages...", "Collections", true));
            Items.Add(new DesignerActionMethodItem(this, "AddTab", "Add Tab", "Collections", true));
            if (this.TabControlEx.TabPages.Count > 0)
            {
                Items.Add(new DesignerActionMethodItem(this, "RemoveTab", "Remove Tab", "Collections", true));
            }
            // A fixed line of text shown under the Information header.
            Items.Add(new DesignerActionTextItem("Copyright © 2016 Northwind Components", "Information"));

            return Items;
        }

        #region Appearance
        public string Name
        {
            get { return this.TabControlEx.Name; }
            // Writing through the descriptor rather than the property makes the rename a designer
            // edit; the descriptor stays in _propDescriptor.
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx)["Name"];
                _propDescriptor.SetValue(this.TabControlEx, value);
            }
        }

        /// <summary>
        /// Shown as TabAlignment but backed by the control's Alignment property.
        /// </summary>
        public TabAlignment TabAlignment
        {
            get { return this.TabControlEx.Alignment; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx)["Alignment"];
                _propDescriptor.SetValue(this.TabControlEx, value);
            }
        }
        public DisplayManager DisplayManager
        {
            get { return this.TabControlEx.LookAndFeel.DisplayManager; }
            // After the value is written, HackInvalidateDesigner runs and the panel is refreshed,
            // which calls GetSortedActionItems again. For example, switching to Custom brings in
            // TabColor, TabSelectedColor and TabHoverColor.
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel)["DisplayManager"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel, value);

                HackInvalidateDesigner();

                _designerActionUISvc.Refresh(this.Component);
            }
        }

        /// <summary>
        /// The getter reads Color2, but the setter writes the same colour to both Color1 and
        /// Color2, so the value read back equals the one just set.
        /// </summary>
        public Color TabColor
        {
            get { return this.TabControlEx.LookAndFeel.TabColor.Color2; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabColor)["Color1"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabColor, value);

                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabColor)["Color2"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabColor, value);

                HackInvalidateDesigner();
            }
        }
        /// <summary>
        /// Same pattern as TabColor: both colour ends receive the value, and Color2 is read back.
        /// </summary>
        public Color TabSelectedColor
        {
            get { return this.TabControlEx.LookAndFeel.TabSelectedColor.Color2; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabSelectedColor)["Color1"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabSelectedColor, value);

                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabSelectedColor)["Color2"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabSelectedColor, value);

                HackInvalidateDesigner();
            }
        }
        /// <summary>
        /// Same pattern again for the hover colour: Color1 and Color2 are set alike, and the getter
        /// returns Color2.
        /// </summary>
        public Color TabHoverColor
        {
            get { return this.TabControlEx.LookAndFeel.TabHoverColor.Color2; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabHoverColor)["Color1"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabHoverColor, value);

                _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx.LookAndFeel.TabHoverColor)["Color2"];
                _propDescriptor.SetValue(this.TabControlEx.LookAndFeel.TabHoverColor, value);

                HackInvalidateDesigner();
            }
        }
        #endregion Appearance

        #region Collections
        /// <summary>
        /// Stores the TabPages descriptor first, so the context members report TabPages while the
        /// editor runs. The descriptor's UITypeEditor is then opened with this object as both
        /// context and service provider, and its dialog appears through ShowDialog below.
        /// </summary>
        void EditTabPages()
        {
            _propDescriptor = TypeDescriptor.GetProperties(Component)["TabPages"];

            ((UITypeEditor)_propDescriptor.GetEditor(typeof(UITypeEditor))).EditValue(this, this, this.TabControlEx.TabPages);
        }
        /// <summary>
        /// CreateComponent builds the page through the host, so it is sited and named before Text
        /// copies that Name. The new page becomes the selected tab, and the refresh brings in
        /// Remove Tab once a page exists.
        /// </summary>
        void AddTab()
        {
            TabPageEx Tab = _hostSvc.CreateComponent(typeof(TabPageEx)) as TabPageEx;

            Tab.Text = Tab.Name;
            Tab.Cursor = Cursors.Arrow;

            this.TabControlEx.TabPages.Add(Tab);
            this.TabControlEx.SelectedTab = Tab;

            _designerActionUISvc.Refresh(this.TabControlEx);
        }
        /// <summary>
        /// Index is read before the removal; with nothing selected the method does nothing. The
        /// page is destroyed through the host, and selection moves to the tab control. Index is
        /// then clamped to the new last page. With three pages and the third removed, TabCount is 2
        /// and Index becomes min(1, 2) = 1. Removing the only page gives min(-1, 0) = -1.
        /// </summary>
        void RemoveTab()
        {
            int Index = this.TabControlEx.SelectedIndex;
            if (this.TabControlEx.SelectedIndex < 0) return;

            _hostSvc.DestroyComponent(this.TabControlEx.TabPages[this.TabControlEx.SelectedIndex]);
            _selectionService.SetSelectedComponents(new IComponent[] { this.TabControlEx }, SelectionTypes.Auto);

            Index = Math.Min(this.TabControlEx.TabCount - 1, Index);
            if (this.TabControlEx.TabCount > Index)
            {
                this.TabControlEx.SelectedIndex = Index;
            }            

            _designerActionUISvc.Refresh(this.TabControlEx);
        }
        #endregion Collections

        /// <summary>
        /// Assigns Tag its own value through the descriptor. The control's data is unchanged, but
        /// the assignment still passes through the designer's change path. Afterwards
        /// _propDescriptor points at Tag.
        /// </summary>
        void HackInvalidateDesigner()
        {
            _propDescriptor = TypeDescriptor.GetProperties(this.TabControlEx)["Tag"];
            _propDescriptor.SetValue(this.TabControlEx, this.TabControlEx.Tag);
        }

        #region ITypeDescriptorContext Members
        IContainer ITypeDescriptorContext.Container
        {
            get { return Component.Site.Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return Component; }
        }

        /// <summary>
        /// Sends the TabPages collection as both the old and the new value, the same object in each
        /// slot, together with whatever _propDescriptor currently holds.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged()
        {
            object oldValue = (Component as TabControlEx).TabPages;
            _compSvc.OnComponentChanged(Component, _propDescriptor, oldValue, oldValue);
        }

        /// <summary>
        /// Announces the change and always returns true, so the caller is never told to cancel.
        /// </summary>
        bool ITypeDescriptorContext.OnComponentChanging()
        {
            _compSvc.OnComponentChanging(Component, _propDescriptor);
            return true;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return _propDescriptor; }
        }
        #endregion ITypeDescriptorContext

        #region IServiceProvider Members
        /// <summary>
        /// Requests for IWindowsFormsEditorService are answered with this object, so editors show
        /// their UI through the members below; every other service comes from the designer host.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
            {
                return this;
            }
            return this._hostSvc.GetService(serviceType);
        }

        /// <summary>
        /// Left empty: an editor that closes a drop-down gets no effect here.
        /// </summary>
        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        /// <summary>
        /// Left empty: no drop-down is shown for the passed control.
        /// </summary>
        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        /// <summary>
        /// Shows the editor's form modally without an owner window and returns the form's result.
        /// </summary>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }
        #endregion IServiceProvider        
    }
}
