/*
 * Supplies the designer smart-tag panel for the date text box. ControlDesigner_TextBoxDateTime
 * creates one action list on first request. The list exposes the control's name, the date text,
 * the format, the button toggle and the neighbouring-month day count. Setters write through
 * PropertyDescriptors taken from the text box, so each change goes through the designer's change
 * notification, and a format change also refreshes the panel. Like the search box's list, this
 * list answers a request for the editor service with itself and sends other service requests to
 * the designer host.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ControlLibrary2015.DESIGN;


namespace ControlLibrary2015.TextBoxes
{
    public class DesignerActionList_TextBoxDateTime : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        TextBoxDateTime _textBox;
        DesignerActionUIService _designerActionUISvc;
        IDesignerHost hostSvc;
        IComponentChangeService compSvc;
        PropertyDescriptor propDescriptor;

        public TextBoxDateTime TextBox
        {
            get { return _textBox; }
        }

        /// <summary>
        /// The host and change services are read from component.Site, so the component has to be
        /// sited before this list is built.
        /// </summary>
        public DesignerActionList_TextBoxDateTime(IComponent component)
            : base(component)
        {
            _textBox = component as TextBoxDateTime;
            _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            AutoShow = true;
        }

        /// <summary>
        /// The item set here is fixed. Unlike the search box's panel, it does not depend on any
        /// property value.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection col = new DesignerActionItemCollection();
            col.Add(new DesignerActionHeaderItem("Appearance"));
            col.Add(new DesignerActionHeaderItem("DateTimeSettings"));
            col.Add(new DesignerActionHeaderItem("Information"));

            col.Add(new DesignerActionPropertyItem("Name", "Name", "Appearance"));
            col.Add(new DesignerActionPropertyItem("Date", "Date", "Appearance"));

            col.Add(new DesignerActionPropertyItem("Format", "Format", "DateTimeSettings"));
            col.Add(new DesignerActionPropertyItem("ShowButton", "ShowButton", "DateTimeSettings"));
            col.Add(new DesignerActionPropertyItem("DaysToClosestMonth", "DaysToClosestMonth", "DateTimeSettings"));

            col.Add(new DesignerActionTextItem("Copyright © 2016 QUAVADOR Software", "Information"));
            return col;
        }


        /// <summary>
        /// Reads the control's Name directly but writes through the descriptor, so the rename
        /// passes through the designer's change notification.
        /// </summary>
        public string Name
        {
            get { return TextBox.Name; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox)["Name"];
                propDescriptor.SetValue(Component, value);
            }
        }

        /// <summary>
        /// Edits the text form of the date through the Text descriptor. TextBoxDateTime.Text parses
        /// the string, so a string the current format cannot read ends up as the empty mask.
        /// </summary>
        public string Date
        {
            get { return TextBox.Text; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox)["Text"];
                propDescriptor.SetValue(Component, value);
            }
        }

        /// <summary>
        /// After the format changes, Refresh rebuilds the panel so Date shows the text as the new
        /// format renders it.
        /// </summary>
        public string Format
        {
            get
            {
                return TextBox.DateTimeFormat;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox)["DateTimeFormat"];
                propDescriptor.SetValue(Component, value);                
                _designerActionUISvc.Refresh(Component);
            }
        }

        /// <summary>
        /// The setter passes TextBox rather than Component to SetValue. The constructor sets both
        /// from the same component.
        /// </summary>
        public bool ShowButton
        {
            get
            {
                return TextBox.ShowDateTimePicker;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox)["ShowDateTimePicker"];
                propDescriptor.SetValue(TextBox, value);
            }
        }

        /// <summary>
        /// Writes only the day count. The value matters the next time the control's calendar popup
        /// opens.
        /// </summary>
        public int DaysToClosestMonth
        {
            get
            {
                return TextBox.DaysToClosestMonth;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox)["DaysToClosestMonth"];
                propDescriptor.SetValue(TextBox, value);
            }
        }

        private void HackInvalidateDesigner()
        {
            propDescriptor = TypeDescriptor.GetProperties(Component)["BackColor"];
            propDescriptor.SetValue(Component, TextBox.BackColor);
        }

        #region "TypeDescriptorContext"
        IContainer ITypeDescriptorContext.Container
        {
            get { return Component.Site.Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return Component; }
        }

        /// <summary>
        /// Reports the component itself as both the old and the new value, together with the
        /// descriptor touched last.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged()
        {
            Object prev = (TextBoxDateTime)Component;
            compSvc.OnComponentChanged(Component, propDescriptor, prev, prev);
        }

        /// <summary>
        /// Raises the changing notification for the last descriptor and always lets the change go
        /// ahead.
        /// </summary>
        bool ITypeDescriptorContext.OnComponentChanging()
        {
            compSvc.OnComponentChanging(Component, propDescriptor);
            return true;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return propDescriptor; }
        }
        #endregion

        #region "IServiceProvider"
        /// <summary>
        /// Returns this list for the editor service and forwards every other request to the
        /// designer host.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
            {
                return this;
            }
            return hostSvc.GetService(serviceType);
        }
        #endregion

        #region "IWindowsFormsEditorService"
        void IWindowsFormsEditorService.CloseDropDown()
        {
            throw new NotImplementedException();
        }

        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows the editor's form modally, with no owner.
        /// </summary>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }
        #endregion
    }

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_TextBoxDateTime : ControlDesigner_Base
    {
        /// <summary>
        /// Created on first read and then reused, so each designer exposes a single action list.
        /// </summary>
        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_TextBoxDateTime(this.Component));
                }
                return actionLists;
            }
        }

        /// <summary>
        /// The designer calls this for a newly dropped control. The empty string goes through
        /// TextBoxDateTime.Text, which runs UpdateDisplayValue, and the control then gets a name
        /// based on txtDateTime.
        /// </summary>
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            this.Control.Text = "";
            DesignShare.SetControlName(this.Control, "txtDateTime", "");
        }
    }
}
