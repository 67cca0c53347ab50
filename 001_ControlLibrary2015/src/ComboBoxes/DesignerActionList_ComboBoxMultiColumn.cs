/*
 * Drives the smart-tag panel of the multi-column combo box at design time. Its proxy properties
 * write through TypeDescriptor property descriptors, so each change goes through the designer's
 * change notification. The class also serves as ITypeDescriptorContext, IServiceProvider and
 * IWindowsFormsEditorService, which lets the Columns and Items editors run with it as context. The
 * shared propDescriptor field holds the descriptor last used by a setter or editor method, and the
 * context's change callbacks report against it. Changes to nested look-and-feel objects call
 * HackInvalidateDesigner so a change is also raised on the combo box itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ControlLibrary2015.ComboBoxes.DESIGN;

namespace ControlLibrary2015.ComboBoxes
{
	public class DesignerActionList_ComboBoxMultiColumn : System.ComponentModel.Design.DesignerActionList, System.ComponentModel.ITypeDescriptorContext, IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
	{
		private ComboBoxMultiColumn _comboBox;
		private DesignerActionUIService designerActionUISvc;
		private IDesignerHost hostSvc;
		private IComponentChangeService compSvc;
		/// <summary>
		/// Last descriptor assigned by a setter, editor method or HackInvalidateDesigner;
		/// ITypeDescriptorContext.PropertyDescriptor and the change callbacks read it.
		/// </summary>
		private PropertyDescriptor propDescriptor;
        private ControlDesigner _owner;
        /// <summary>
        /// Holds the DesignBinding object most recently built by the BoundSelectedValue getter or
        /// assigned by its setter.
        /// </summary>
        private object _boundSelectedValue;

        private void Initialize(System.ComponentModel.IComponent component)
        {
            _comboBox = component as ComboBoxMultiColumn;
            // This call resolves through the base action list's GetService, not through the
            // explicit IServiceProvider implementation further down.
            this.designerActionUISvc = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            this.hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            this.compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            // With AutoShow on, the panel opens automatically when the control is placed on the
            // design surface.
            this.AutoShow = true;
        }
		
		public DesignerActionList_ComboBoxMultiColumn(System.Windows.Forms.Design.ControlDesigner owner)
			: base(owner.Component)
		{
            _owner = owner;
            this.Initialize(owner.Component);
        }
		
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			
			// Headers come first, and each later item names one of these five categories as its
			// group.
			items.Add(new DesignerActionHeaderItem("DataSource"));
            items.Add(new DesignerActionHeaderItem("Collections"));
            items.Add(new DesignerActionHeaderItem("DESIGN-TIME ONLY"));
            items.Add(new DesignerActionHeaderItem("Appearance"));
            items.Add(new DesignerActionHeaderItem("Information"));
			
            items.Add(new DesignerActionPropertyItem("Name", "Name", "DataSource"));
			items.Add(new DesignerActionPropertyItem("DataSource", "DataSource", "DataSource"));
			items.Add(new DesignerActionPropertyItem("DisplayMember", "DisplayMember", "DataSource"));
			items.Add(new DesignerActionPropertyItem("ValueMember", "ValueMember", "DataSource"));
			items.Add(new DesignerActionPropertyItem("BoundSelectedValue", "SelectedValue", "DataSource"));
			
            items.Add(new DesignerActionMethodItem(this, "EditColumns", "Edit Columns...", "Collections", true));
			
            // Edit Items is offered only while no DataSource is set; the DataSource setter
            // refreshes the panel, so this check runs again after each change.
            if (this._comboBox.DataSource == null) {
				items.Add(new DesignerActionMethodItem(this, "EditItems", "Edit Items...", "Collections", true));
			}

            items.Add(new DesignerActionMethodItem(this, "ShowHidePopup", "Show/Hide popup", "DESIGN-TIME ONLY", true));
			items.Add(new DesignerActionPropertyItem("AutoSizePopupWidth", "Auto size popup to ComboBox width", "Appearance"));
            items.Add(new DesignerActionPropertyItem("DrawColor", "Default Color", "Appearance"));
            items.Add(new DesignerActionPropertyItem("SelectionColor", "Selected Color", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowHoverEffect", "ShowHoverEffect", "Appearance"));
            // The Hover Color item exists only while the hover effect is on; the ShowHoverEffect
            // setter refreshes the panel so this list is rebuilt.
            if (this.ShowHoverEffect) {
                items.Add(new DesignerActionPropertyItem("HoverColor", "Hover Color", "Appearance"));
            }            
			
            items.Add(new DesignerActionTextItem(@"Copyright © 2016 Contoso Ltd", "Information"));
			
			return items;
		}

        // Name
        public string Name
        {
            get
            {
                return this._comboBox.Name;
            }

            set
            {
                // Setting through the descriptor instead of assigning directly raises component
                // change notifications, so the designer serializes the change and can undo it.
                PropertyDescriptor Prop = TypeDescriptor.GetProperties(this._comboBox)["Name"];
                Prop.SetValue(this._comboBox, value);
            }
        }

        // DataSource
        [AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public object DataSource
        {
            get
            {
                return _comboBox.DataSource;
            }
            set
            {
                var columnsAdded = false;
                
                // Auto-generation is enabled only when the grid has no columns, so binding the new
                // source can create columns from its fields.
                if (_comboBox.DataGridViewComboBox.Columns.Count == 0)
                {
                    _comboBox.DataGridViewComboBox.AutoGenerateColumns = true;
                    columnsAdded = true;
                }

                propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["DataSource"];
                propDescriptor.SetValue(this._comboBox, value);

                // If auto-generation produced columns, Columns is reassigned through its
                // descriptor so the designer registers the generated columns as a change.
                if (columnsAdded == true && _comboBox.DataGridViewComboBox.Columns.Count > 0)
                {
                    propDescriptor = TypeDescriptor.GetProperties(this._comboBox.DataGridViewComboBox)["Columns"];
                    propDescriptor.SetValue(this._comboBox.DataGridViewComboBox, this._comboBox.DataGridViewComboBox.Columns);
                    this.HackInvalidateDesigner();
                }

                // Auto-generation is switched off in every case, so later source changes do not
                // add columns next to existing ones.
                _comboBox.DataGridViewComboBox.AutoGenerateColumns = false;

                // Refreshing rebuilds the item list, which adds or removes Edit Items depending on
                // the new DataSource.
                designerActionUISvc.Refresh(this.Component);
            }
        }

        // DisplayMember
        [DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string DisplayMember
		{
			get
			{
			   return this._comboBox.DisplayMember;
			}
			set
			{
			   propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["DisplayMember"];
			   propDescriptor.SetValue(this._comboBox, value);
			}
		}

        // ValueMember
        [DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string ValueMember
		{
			get
			{
			   return this._comboBox.ValueMember;
			}
			set
			{
			   propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["ValueMember"];
			   propDescriptor.SetValue(this._comboBox,value);
			}
		}

        // Selected Value
        [Bindable(true)]
		[TypeConverter("System.Windows.Forms.Design.DesignBindingConverter")]
		[Editor("System.Windows.Forms.Design.DesignBindingEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		public object BoundSelectedValue {
		    get {
		        //*** return selected value binding or null if nothing
		        var selectedBinding = GetSelectedValueBinding();

                // Without a SelectedValue binding, both source and member stay null, and an empty
                // DesignBinding is still created.
                string boundColumn = selectedBinding == null ? null : selectedBinding.BindingMemberInfo.BindingMember;
                object dataSource = selectedBinding == null ? null : selectedBinding.DataSource;

		        // DesignBinding is not public, so its type is loaded by name from the assembly
		        // that contains ControlDesigner. It is then built through its (object, string)
		        // constructor with TypeDescriptor.CreateInstance.
		        string dataSourceName =
		            string.Format(CultureInfo.InvariantCulture,
		                "System.Windows.Forms.Design.DesignBinding, {0}",
		                typeof(ControlDesigner).Assembly.FullName);
		        Type bindingType = Type.GetType(dataSourceName);
		        _boundSelectedValue = TypeDescriptor.CreateInstance(null, bindingType, 
                        new Type[] { typeof(object), typeof(string) }, 
		                        new object[] { dataSource, boundColumn});

		        return _boundSelectedValue;
		    }
		    set {
		        // Text typed in the property grid is turned into a DesignBinding by this
		        // property's own converter, with this object as the context.
		        if (value is string) {
		            _boundSelectedValue = TypeDescriptor.GetProperties(this)["BoundSelectedValue"].Converter.
                        ConvertFrom(this, CultureInfo.InvariantCulture, value);
		        } else {
                    _boundSelectedValue = value;
		            // A null value leaves the existing SelectedValue binding in place.
		            if (value == null)
		                return;

                    // DataSource and DataMember are read through TypeDescriptor, because the
                    // DesignBinding type is reached only by reflection.
                    SetSelectedValueBinding(TypeDescriptor.GetProperties(_boundSelectedValue)["DataSource"].GetValue(_boundSelectedValue) ,
		                         (string)TypeDescriptor.GetProperties(_boundSelectedValue)["DataMember"].GetValue(_boundSelectedValue));
		        }
		    }
        }

        System.Windows.Forms.Binding GetSelectedValueBinding()
        {
            ListControl lc = (ListControl)Component;
            System.Windows.Forms.Binding binding = null;

            if (lc.DataBindings != null)
            {
                foreach (System.Windows.Forms.Binding b in lc.DataBindings)
                {
                    // The loop does not stop at the first match, so if several bindings target
                    // SelectedValue, the last one is returned.
                    if (b.PropertyName == "SelectedValue")
                        binding = b;
                }
            }
            return binding;
        }

        void SetSelectedValueBinding(object dataSource, string dataMember)
        {
            ListControl lc = (ListControl)Component;
            IComponentChangeService cs = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            PropertyDescriptor prop = TypeDescriptor.GetProperties(lc)["DataBindings"];

            // If either the host or the change service is unavailable, the binding is left
            // unchanged.
            if (hostSvc != null && cs != null)
            {
                // The transaction groups the removal and the addition into one undoable step.
                using (DesignerTransaction tran = hostSvc.CreateTransaction("TextBox DataSource RESX"))
                {
                    // The changing and changed calls bracket the DataBindings edit, so the
                    // designer records and serializes the new bindings.
                    cs.OnComponentChanging(_owner.Component, prop);

                    System.Windows.Forms.Binding existingBinding = GetSelectedValueBinding();
                    if (existingBinding != null)
                        lc.DataBindings.Remove(existingBinding);

                    // A binding is added only with a source and a non-empty member; otherwise the
                    // call just removes any existing SelectedValue binding.
                    if (lc.DataBindings != null && dataSource != null && !string.IsNullOrEmpty(dataMember))
                    {
                        lc.DataBindings.Add("SelectedValue", dataSource, dataMember);
                    }

                    cs.OnComponentChanged(_owner.Component, prop, null, null);
                    tran.Commit();
                }
            }
        }

        // Edit Columns
        private void EditColumns()
		{
            propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["Columns"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            // The smart-tag panel is hidden before the collection editor opens.
            this.designerActionUISvc.HideUI(this.Component);
            // This object is both the context and the service provider. The editor asks it for
            // IWindowsFormsEditorService, receives the same object, and its dialog is shown
            // through ShowDialog.
            editor.EditValue(this, this, this._comboBox.Columns);
        }

        // Edit Items
        private void EditItems()
		{
            propDescriptor = TypeDescriptor.GetProperties(this._comboBox)["Items"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            // The Items editor gets the same context and service provider as the column editor,
            // but the panel is not hidden first.
            editor.EditValue(this, this, this._comboBox.Items);
		}
		
        // AutoSizePopupWidth
        public bool AutoSizePopupWidth
		{
			get
			{
			   return this._comboBox.AutoSizePopupWidth;
			}
			set
			{
                PropertyDescriptor Prop = TypeDescriptor.GetProperties(this._comboBox)["AutoSizePopupWidth"];
                Prop.SetValue(this._comboBox, value);
			}
		}

        // Popup
        public void ShowHidePopup()
		{
			PropertyDescriptor Prop = TypeDescriptor.GetProperties(this._comboBox)["PopupControlVisible"];
			// The visibility is toggled through the descriptor, so the designer records the
			// change.
			Prop.SetValue(this._comboBox, !this._comboBox.PopupControlVisible);

            // After the toggle, the panel is hidden only when the popup has just become visible;
            // it is refreshed either way.
            if (this._comboBox.PopupControlVisible)
            {
                this.designerActionUISvc.HideUI(this.Component);
            }

            this.designerActionUISvc.Refresh(this.Component);
		}

        // Draw Color
        public Color DrawColor
        {
            get
            {
                return _comboBox.DataGridViewComboBox.LookAndFeel.DrawColor;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_comboBox.DataGridViewComboBox.LookAndFeel)["DrawColor"];
                propDescriptor.SetValue(_comboBox.DataGridViewComboBox.LookAndFeel, value);
                this.HackInvalidateDesigner();
            }
        }

        // Selection Color
        public Color SelectionColor
        {
            get
            {
                return _comboBox.DataGridViewComboBox.LookAndFeel.CurrentRowColor;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_comboBox.DataGridViewComboBox.LookAndFeel)["CurrentRowColor"];
                propDescriptor.SetValue(_comboBox.DataGridViewComboBox.LookAndFeel, value);

                // One color is written to both the current-row and current-cell settings, while
                // the getter reads only the row color.
                propDescriptor = TypeDescriptor.GetProperties(_comboBox.DataGridViewComboBox.LookAndFeel)["CurrentCellColor"];
                propDescriptor.SetValue(_comboBox.DataGridViewComboBox.LookAndFeel, value);

                this.HackInvalidateDesigner();
            }
        }

        // Hover Color
        public Color HoverColor
        {
            get
            {
                return _comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect.HoverColor;
            }
            set
            {
                PropertyDescriptor Prop = TypeDescriptor.GetProperties(_comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect)["HoverColor"];
                Prop.SetValue(_comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect, value);
                this.HackInvalidateDesigner();
            }
        }

        // Show Hover Effect
        public bool ShowHoverEffect
        {
            get
            {
                return _comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect.ShowHoverEffect;
            }
            set
            {
                PropertyDescriptor Prop = TypeDescriptor.GetProperties(_comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect)["ShowHoverEffect"];
                Prop.SetValue(_comboBox.DataGridViewComboBox.LookAndFeel.HoverEffect, value);
                // The refresh adds or removes the Hover Color item, which depends on this value.
                this.designerActionUISvc.Refresh(this.Component);
                this.HackInvalidateDesigner();
            }
        }

        /// <summary>
        /// Reassigns BackColor its current value through its descriptor. This raises a component
        /// change on the combo box itself after edits made to nested look-and-feel objects. It also
        /// leaves propDescriptor pointing at BackColor.
        /// </summary>
        private void HackInvalidateDesigner()
        {
            propDescriptor = TypeDescriptor.GetProperties(_comboBox)["BackColor"];
            propDescriptor.SetValue(_comboBox, _comboBox.BackColor);
        }

		// Implements ITypeDescriptorContext
		IContainer ITypeDescriptorContext.Container
		{
			get
			{
				return this.Component.Site.Container;
			}
		}
		
		object ITypeDescriptorContext.Instance
		{
		    get
		    {
		        return this.Component;
		    }
		}

        void ITypeDescriptorContext.OnComponentChanged()
		{
            var ctrl = (ComboBoxMultiColumn)Component;
		    // The change is reported against the last stored descriptor, with the control passed
		    // as both the old and the new value.
		    compSvc.OnComponentChanged(Component, propDescriptor, ctrl, ctrl);
		}

        bool ITypeDescriptorContext.OnComponentChanging()
		{
            this.compSvc.OnComponentChanging(this.Component, this.propDescriptor);
            // Returning true always lets the calling editor go ahead with its edit.
            return true;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get
            {
                return propDescriptor;
            }
        }

        // Implements IServiceProvider
        object IServiceProvider.GetService(Type serviceType)
		{
			// Only the editor service is answered by this object; every other service request goes
			// to the designer host.
			if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
			{
				return this;
			}
			else
			{
				return this.hostSvc.GetService(serviceType);
			}
		}
		
		// Implements IWindowsFormsEditorService
		void IWindowsFormsEditorService.CloseDropDown()
		{
		}
		
		/// <summary>
		/// This method and CloseDropDown do nothing, so a drop-down editor shows nothing here,
		/// while modal editors go through ShowDialog.
		/// </summary>
		void IWindowsFormsEditorService.DropDownControl(Control control)
		{
		}
		
		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			// The editor's form is shown modally without an owner window, and its result is passed
			// back to the editor.
			return dialog.ShowDialog();
		}
	}
}
