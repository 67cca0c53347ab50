using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.ComboBoxes
{
    // Using these three namespaces which make available
    // all the classes necessary for ITypeDescriptorContext, 
    // IServiceProvider, and IWindowsFormsEditorService implementations.

    /// <summary>
    /// Used as class for DesignerActionList
    /// </summary>
    public class DesignerActionList_ComboBoxTextEditor : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        #region Define member variables.
        /// <summary>
        /// ComboBox instance
        /// </summary>
        private ComboBoxTextEditor _comboBox;

        /// <summary>
        /// Designer action UI service
        /// </summary>
        private DesignerActionUIService designerActionUISvc;

        /// <summary>
        /// Designer host service
        /// </summary>
        private IDesignerHost hostSvc;

        /// <summary>
        /// Component change service
        /// </summary>
        private IComponentChangeService compSvc;

        /// <summary>
        /// Property descriptor
        /// </summary>
        private PropertyDescriptor propDescriptor;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor that sets a reference to the 
        /// ComboBoxTextEditor (component)
        /// and a reference to the DesignerActionUIService.
        /// </summary>
        public DesignerActionList_ComboBoxTextEditor(IComponent component)
            : base(component)
        {
            // Cache a reference to component.
            this._comboBox = component as ComboBoxTextEditor;

            // Snap a reference to the DesignerActionUIService 
            // object so that you can use it inside methods.
            designerActionUISvc =
                GetService(typeof(DesignerActionUIService))
                as DesignerActionUIService;

            // The hostSvc and compSvc variables are defined above so that they can be
            // used in both the constructors and in the methods.
            hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            // Site is used directly, so this list can only be built for a component already placed
            // on a design surface.
            compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            // Auto-generate a designer action list.
            this.AutoShow = true;
        }
        #endregion

        /// <summary>
        /// Gets ComboBox instance
        /// </summary>
        public ComboBoxTextEditor ComboBox { get { return this._comboBox; } }

        /// <summary>
        /// Gets action items and their categories. This method is called 
        /// by the conainer and populates the designer verbs with
        /// the corresponding properties.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Each property name must match a public property of this class; the smart tag reads
            // and writes the control through these wrappers.
            return new DesignerActionItemCollection()
            {
                #region Appearance
                new DesignerActionHeaderItem("Appearance"), // Same category.
            new DesignerActionPropertyItem("Name","Name", "Appearance"),
            new DesignerActionPropertyItem("Text","Text", "Appearance"),
            new DesignerActionPropertyItem("AutoSizePopupWidth", "Autosize editor to ComboBox width", "Appearance"),
            #endregion Appearance

                #region DESIGN-TIME ONLY
            new DesignerActionHeaderItem("Information"),
            new DesignerActionPropertyItem("PopupControlVisible", "Show editor", "DESIGN-TIME ONLY"),
            #endregion DESIGN-TIME ONLY

                #region Information
            new DesignerActionTextItem("Copyright © 2016 Lumen Controls", "Information"),
                #endregion Information
            };
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get { return this.ComboBox.Name; }
            // Setting through the PropertyDescriptor, not the control itself, lets the designer
            // raise its change notifications and serialize the new value.
            set
            {
                // Get the property name dynamically. Use either Reflection or 
                // obtain a PropertyDescriptor object.
                propDescriptor = TypeDescriptor.GetProperties(this.ComboBox)["Name"];
                // Use the SetValue method of the property descriptor to update the property.
                propDescriptor.SetValue(this.ComboBox, value);
            }
        }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Text
        {
            get { return this.ComboBox.Text; }
            set
            {
                // Get the property name dynamically. Use either Reflection or 
                // obtain a PropertyDescriptor object.
                propDescriptor = TypeDescriptor.GetProperties(this.ComboBox)["Text"];
                // Use the SetValue method of the property descriptor to update the property.
                propDescriptor.SetValue(this.ComboBox, value);
            }
        }

        /// <summary>
        /// Autosize editor to ComboBox width
        /// </summary>
        public bool AutoSizePopupWidth
        {
            get { return this._comboBox.AutoSizePopupWidth; }
            set
            {
                // Get the property name dynamically. Use either Reflection or 
                // obtain a PropertyDescriptor object.
                propDescriptor =
                    TypeDescriptor.GetProperties(this.ComboBox)["AutoSizePopupWidth"];
                // Use the SetValue method of the property descriptor to update the property.
                propDescriptor.SetValue(this.ComboBox, value);
            }
        }

        /// <summary>
        /// Show editor
        /// </summary>
        public bool PopupControlVisible
        {
            get
            {
                return this.ComboBox.PopupControlVisible;
            }
            set
            {
                // Get the property name dynamically. Use either Reflection or 
                // obtain a PropertyDescriptor object.
                propDescriptor =
                    TypeDescriptor.GetProperties(this.ComboBox)["PopupControlVisible"];
                // Use the SetValue method of the property descriptor to update the property.
                propDescriptor.SetValue(this.ComboBox, value);

                // Showing the editor hides the smart-tag panel; hiding the editor leaves the panel
                // as it is.
                if (value)
                {
                    designerActionUISvc.HideUI(this.Component);
                }
            }
        }

        // Hack in this method to update the designer, 
        // reassigning the current BackColor of the control.
        private void HackInvalidateDesigner()
        {
            propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["BackColor"];
            propDescriptor.SetValue(this._comboBox, this._comboBox.BackColor);
        }

        #region Interface implementations

        #region ITypeDescriptorContext Members

        /// <summary>
        /// Container comes from the component's Site, so it is only available at design time.
        /// </summary>
        IContainer ITypeDescriptorContext.Container
        {
            get { return this.Component.Site.Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return this.Component; }
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
            object cmp = (ComboBoxTextEditor)this.Component;
            this.compSvc.OnComponentChanged(this.Component, this.propDescriptor, cmp, cmp);
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            // Raises the changing notification for propDescriptor, the last property set through a
            // wrapper, and always lets the edit go ahead.
            this.compSvc.OnComponentChanging(this.Component, this.propDescriptor);
            return true;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get
            {
                return this.propDescriptor;
            }
        }

        #endregion

        #region IServiceProvider Members

        object IServiceProvider.GetService(Type serviceType)
        {
            // Editors that ask for IWindowsFormsEditorService get this object; every other service
            // comes from the designer host.
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
                return this;

            return this.hostSvc.GetService(serviceType);
        }

        #endregion

        #region IWindowsFormsEditorService Members

        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        void IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control)
        {
        }

        /// <summary>
        /// Modal editors run as ordinary dialogs; the two drop-down members above do nothing.
        /// </summary>
        System.Windows.Forms.DialogResult IWindowsFormsEditorService.ShowDialog(System.Windows.Forms.Form dialog)
        {
            return dialog.ShowDialog();
        }

        #endregion

        #endregion
    }
}
