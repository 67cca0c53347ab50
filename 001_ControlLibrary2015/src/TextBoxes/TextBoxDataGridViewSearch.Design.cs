/*
 * Supplies the Windows Forms designer smart-tag panel for the search text box, along with the
 * designer that hands that panel out. ControlDesigner_TextBoxDataGridViewSearch builds a single
 * action list on first request and keeps it. The list shows the control's Name and DataGridView,
 * and shows the grid's search settings only while a grid is linked. Every setter writes through a
 * PropertyDescriptor, so the write passes through the designer's change notification rather than a
 * plain field write. After a write to the grid's settings object, the list rewrites the text box's
 * BackColor so the text box itself is marked as changed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Datagrids;


namespace ControlLibrary2015.TextBoxes
{
    public class DesignerActionList_TextBoxDataGridViewSearch : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        TextBoxDataGridViewSearch _textBox;
        DesignerActionUIService _designerActionUISvc;
        IDesignerHost hostSvc;
        IComponentChangeService compSvc;
        /// <summary>
        /// Holds the descriptor of the property a getter or setter touched last. The
        /// ITypeDescriptorContext members below report it, so it names whichever property was used
        /// most recently.
        /// </summary>
        PropertyDescriptor propDescriptor;

        public TextBoxDataGridViewSearch TextBox
        {
            get { return _textBox; }
        }

        /// <summary>
        /// Services are looked up once, here. The host and change services come from
        /// component.Site, so the component must already be sited when the designer builds this
        /// list. AutoShow makes the panel open by itself when it is created.
        /// </summary>
        public DesignerActionList_TextBoxDataGridViewSearch(IComponent component)
            : base(component)
        {
            _textBox = component as TextBoxDataGridViewSearch;
            _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            AutoShow = true;
        }

        /// <summary>
        /// The panel calls this again whenever it refreshes. The four search items are added only
        /// while a grid is linked, because their getters read through TextBox.DataGridView and
        /// would have nothing to read when it is null.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {            
            DesignerActionItemCollection col = new DesignerActionItemCollection();
            col.Add(new DesignerActionHeaderItem("Appearance"));
            col.Add(new DesignerActionHeaderItem("SearchSettings"));
            col.Add(new DesignerActionHeaderItem("Information"));

            col.Add(new DesignerActionPropertyItem("Name", "Name", "Appearance"));            
            col.Add(new DesignerActionPropertyItem("DataGridView", "DataGridView", "SearchSettings"));

            if (TextBox.DataGridView != null)
            {
                col.Add(new DesignerActionPropertyItem("SearchColumns", "SearchColumns", "SearchSettings"));
                col.Add(new DesignerActionPropertyItem("SearchMethod", "SearchMethod", "SearchSettings"));
                col.Add(new DesignerActionPropertyItem("FilterWhenSearch", "FilterWhenSearch", "SearchSettings"));
                col.Add(new DesignerActionPropertyItem("CaseSensitive", "CaseSensitive", "SearchSettings"));                
            }
            
            col.Add(new DesignerActionTextItem("Copyright © 2016 QUAVADOR Software", "Information"));
            return col;
        }

        /// <summary>
        /// The getter and the setter both go through the "Name" descriptor of the component, and
        /// each of them also stores that descriptor in propDescriptor.
        /// </summary>
        public string Name
        {
            get
            {
                propDescriptor = TypeDescriptor.GetProperties(Component)["Name"];
                return propDescriptor.GetValue(Component).ToString();
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(Component)["Name"];
                propDescriptor.SetValue(Component, value);
            }
        }

        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_DataGridViewEx), typeof(System.Drawing.Design.UITypeEditor))]
        public DataGridViewEx DataGridView
        {
            get
            {
                return TextBox.DataGridView;
            }
            set
            {
                // The reference is written through the descriptor so the designer records it. The
                // Refresh call that follows reruns GetSortedActionItems, so the search items
                // appear as soon as a grid is chosen and vanish when it is cleared.
                propDescriptor = TypeDescriptor.GetProperties(Component)["DataGridView"];
                propDescriptor.SetValue(Component, value);
                _designerActionUISvc.Refresh(Component);
            }
        }


        /// <summary>
        /// Content visibility tells the serializer to save the items of the list rather than
        /// replace the list reference.
        /// </summary>
        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_SearchColumns), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<string> SearchColumns 
        {
            get
            {
                return TextBox.DataGridView.Settings.SearchSettings.SearchColumns;
            }
            set
            {
                // The descriptor comes from the grid's SearchSettings object, not from the text
                // box, so the value lands on the settings instance that the grid itself searches
                // with.
                propDescriptor = TypeDescriptor.GetProperties(TextBox.DataGridView.Settings.SearchSettings)["SearchColumns"];                            
                propDescriptor.SetValue(TextBox.DataGridView.Settings.SearchSettings, value);

                // The write went to the grid's settings object, so the text box needs its own
                // change notification, which HackInvalidateDesigner raises.
                HackInvalidateDesigner();
            }
        }

        public Datagrids.Classes.SearchMethod SearchMethod
        {
            get
            {
                return TextBox.DataGridView.Settings.SearchSettings.SearchMethod;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox.DataGridView.Settings.SearchSettings)["SearchMethod"];
                propDescriptor.SetValue(TextBox.DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
            }
        }

        public bool FilterWhenSearch
        {
            get
            {
                return TextBox.DataGridView.Settings.SearchSettings.FilterWhenSearch;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox.DataGridView.Settings.SearchSettings)["FilterWhenSearch"];
                propDescriptor.SetValue(TextBox.DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
            }
        }

        public bool CaseSensitive
        {
            get
            {
                return TextBox.DataGridView.Settings.SearchSettings.CaseSensitive;
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(TextBox.DataGridView.Settings.SearchSettings)["CaseSensitive"];
                propDescriptor.SetValue(TextBox.DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
            }
        }

        /// <summary>
        /// Writes the current BackColor back through its descriptor. The value stays the same, but
        /// the write still goes through the component's change notification, so the designer treats
        /// the text box as modified. It also leaves propDescriptor pointing at BackColor.
        /// </summary>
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
        /// Passes the component itself as both the old and the new value. Listeners learn which
        /// property changed but get no before and after values.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged()
        {
            Object prev = (TextBoxDataGridViewSearch)Component;
            compSvc.OnComponentChanged(Component, propDescriptor, prev, prev);
        }

        /// <summary>
        /// Raises the changing notification for the last descriptor and then always allows the
        /// change.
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
        /// Answers a request for the editor service with this list, and forwards every other
        /// request to the designer host.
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
        /// Shows the editor's form modally, with no owner, and returns its result.
        /// </summary>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }
        #endregion
    }

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_TextBoxDataGridViewSearch : ControlDesigner_Base
    {
        /// <summary>
        /// Built on first read and reused after that, so each designer keeps one action list.
        /// </summary>
        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_TextBoxDataGridViewSearch(this.Component));
                }
                return actionLists;
            }
        }

        /// <summary>
        /// The designer calls this for a newly dropped control, not for one loaded from a saved
        /// form. It clears the default text and passes the base name txtDataGridViewSearch to
        /// DesignShare.SetControlName.
        /// </summary>
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            this.Control.Text = "";
            DesignShare.SetControlName(Control, "txtDataGridViewSearch", "");
        }
    }
}
