/*
 * Supplies the smart-tag panel for a DataGridViewEx in the Windows Forms designer.
 * GetSortedActionItems lists headers, property rows and method rows, and the panel reads and
 * writes the matching properties on this class. Each setter forwards its value to the grid or one
 * of its nested settings objects through a TypeDescriptor property descriptor, so the write goes
 * through the component model rather than a plain assignment. Every write stores its descriptor in
 * the shared propDescriptor field, and the ITypeDescriptorContext members later report that
 * descriptor to the change service. The Edit methods open a collection's UITypeEditor with this
 * object as both its context and its service provider, and this object also serves as the editor
 * service that shows the editor's dialog.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Collections.Generic;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Datagrids.DESIGN;
using System.ComponentModel;
using System.Drawing;

namespace ControlLibrary2015.Datagrids
{
    public class DesignerActionList_DataGridViewEx : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        //
        // Fields
        //
        private DataGridViewEx _dataGridView;
        /// <summary>
        /// Used by setters whose changes alter the panel itself; it is fetched through
        /// DesignerActionList.GetService and stays null if the service is unavailable.
        /// </summary>
        DesignerActionUIService designerActionUISvc = null;
        /// <summary>
        /// Fallback for every service request other than the editor service; see
        /// IServiceProvider.GetService below.
        /// </summary>
        IDesignerHost hostSvc;
        IComponentChangeService compSvc;
        /// <summary>
        /// Holds whichever descriptor was written last and is shared by all setters and Edit
        /// methods. ITypeDescriptorContext.PropertyDescriptor returns it, so a running editor sees
        /// the property that was most recently assigned here.
        /// </summary>
        PropertyDescriptor propDescriptor;

        public DataGridViewEx DataGridView
        {
            get
            {
                return _dataGridView;
            }
        }

        public DesignerActionList_DataGridViewEx(IComponent component) : base(component)
        {
            _dataGridView = component as DataGridViewEx;
            designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            // Reads component.Site directly, so the component must already be sited; a null Site
            // throws here.
            hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            // Makes the panel open by itself when the action list is created.
            AutoShow = true;
        }
        /// <summary>
        /// Property rows are matched by name to this class's public properties, and method rows to
        /// the private Edit methods, so renaming either side breaks the row. Headers are added
        /// first, and each item names its header by the same string.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            var actionItems = new DesignerActionItemCollection();
            actionItems.Add(new DesignerActionHeaderItem("DataSource"));
            actionItems.Add(new DesignerActionHeaderItem("Collections"));
            actionItems.Add(new DesignerActionHeaderItem("SearchSettings"));
            actionItems.Add(new DesignerActionHeaderItem("Appearance"));
            actionItems.Add(new DesignerActionHeaderItem("Information"));
            actionItems.Add(new DesignerActionPropertyItem("Name", "Name", "DataSource"));
            actionItems.Add(new DesignerActionPropertyItem("DataSource", "DataSource", "DataSource"));
            actionItems.Add(new DesignerActionMethodItem(this, "EditColumns", "Edit Columns...", "Collections", true));
            actionItems.Add(new DesignerActionMethodItem(this, "EditHeaderRows", "Edit HeaderRows...", "Collections", true));
            actionItems.Add(new DesignerActionMethodItem(this, "EditFooterRows", "Edit FooterRows...", "Collections", true));
            actionItems.Add(new DesignerActionMethodItem(this, "EditScrollBarButtons", "Edit ScrollBarButtons...", "Collections", true));

            actionItems.Add(new DesignerActionPropertyItem("SearchColumns", "SearchColumns", "SearchSettings"));
            actionItems.Add(new DesignerActionPropertyItem("SearchMethod", "SearchMethod", "SearchSettings"));
            actionItems.Add(new DesignerActionPropertyItem("FilterWhenSearch", "FilterWhenSearch", "SearchSettings"));
            actionItems.Add(new DesignerActionPropertyItem("CaseSensitive", "CaseSensitive", "SearchSettings"));

            actionItems.Add(new DesignerActionPropertyItem("DrawAdditionalGridLines", "DrawAdditionalGridLines", "Appearance"));
            actionItems.Add(new DesignerActionPropertyItem("ShowSettingsButton", "ShowSettingsButton", "Appearance"));
           
            actionItems.Add(new DesignerActionPropertyItem("DrawColor", "Default Color", "Appearance"));
            actionItems.Add(new DesignerActionPropertyItem("SelectionColor", "Selected Color", "Appearance"));
            actionItems.Add(new DesignerActionPropertyItem("ShowHoverEffect", "ShowHoverEffect", "Appearance"));
            // HoverColor is listed only while ShowHoverEffect is true. The ShowHoverEffect setter
            // refreshes the panel, which rebuilds this list so the row appears or disappears.
            if (ShowHoverEffect)
                actionItems.Add(new DesignerActionPropertyItem("HoverColor", "Hover Color", "Appearance"));

            actionItems.Add(new DesignerActionTextItem("Copyright © 2016 Northwind Controls", "Information"));
            return actionItems;
        }

        public String Name
        {
            get { return DataGridView.Name; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView)["Name"];
                propDescriptor.SetValue(DataGridView, value);
            }
        }

        /// <summary>
        /// AttributeProvider borrows IListSource's attributes so the panel offers a data-source
        /// picker, and Repaint redraws the panel after a change.
        /// </summary>
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return DataGridView.DataSource; }
            set
            {
                // On an empty grid, columns are generated from the bound source; for example,
                // binding a table with three fields creates three columns. A grid that already has
                // columns keeps its current AutoGenerateColumns value during the bind.
                if (DataGridView.Columns.Count == 0)
                    DataGridView.AutoGenerateColumns = true;
                
                propDescriptor = TypeDescriptor.GetProperties(DataGridView)["DataSource"];
                propDescriptor.SetValue(DataGridView, value);
                // Switched off after binding whether or not it was switched on, so later rebinds
                // do not generate more columns.
                DataGridView.AutoGenerateColumns = false;
                
                HackInvalidateDesigner();
            }
        }

        /// <summary>
        /// Looks up the editor registered on the grid's Columns property and passes this object as
        /// context, so the editor's change calls reach compSvc with propDescriptor still set to
        /// Columns. The other three Edit methods follow the same pattern for their collections.
        /// </summary>
        private void EditColumns()
        {
            propDescriptor = TypeDescriptor.GetProperties(Component)["Columns"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            editor.EditValue(this, this, DataGridView.Columns);
        }

        private void EditHeaderRows()
        {
            propDescriptor = TypeDescriptor.GetProperties(Component)["HeaderRows"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            editor.EditValue(this, this, DataGridView.HeaderRows);
        }

        private void EditFooterRows()
        {
            propDescriptor = TypeDescriptor.GetProperties(Component)["FooterRows"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            editor.EditValue(this, this, DataGridView.FooterRows);
        }

        private void EditScrollBarButtons()
        {
            propDescriptor = TypeDescriptor.GetProperties(Component)["ScrollBarButtons"];
            UITypeEditor editor = (UITypeEditor)propDescriptor.GetEditor(typeof(UITypeEditor));
            editor.EditValue(this, this, DataGridView.ScrollBarButtons);
        }

        /// <summary>
        /// The custom editor attribute gives the SearchColumns row its own editor in the panel, and
        /// Content visibility serializes the list's items rather than the list reference.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_SearchColumns), typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> SearchColumns
        {

            get
            {
                return DataGridView.Settings.SearchSettings.SearchColumns;
            }
            set
            {
                // The descriptor comes from the SearchSettings object, not from the grid, because
                // the property lives on that nested object.
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.Settings.SearchSettings)["SearchColumns"];
                propDescriptor.SetValue(DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
                // Refreshes the panel so its rows show the new search settings.
                designerActionUISvc.Refresh(this.Component);
            }
        }


        public ControlLibrary2015.Datagrids.Classes.SearchMethod SearchMethod
        {
            get { return DataGridView.Settings.SearchSettings.SearchMethod; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.Settings.SearchSettings)["SearchMethod"];
                propDescriptor.SetValue(DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
                designerActionUISvc.Refresh(this.Component);
            }
        }

        public bool FilterWhenSearch
        {
            get { return DataGridView.Settings.SearchSettings.FilterWhenSearch; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.Settings.SearchSettings)["FilterWhenSearch"];
                propDescriptor.SetValue(DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
                designerActionUISvc.Refresh(this.Component);
            }
        }

        public bool CaseSensitive
        {
            get { return DataGridView.Settings.SearchSettings.CaseSensitive; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.Settings.SearchSettings)["CaseSensitive"];
                propDescriptor.SetValue(DataGridView.Settings.SearchSettings, value);
                HackInvalidateDesigner();
                designerActionUISvc.Refresh(this.Component);
            }
        }

        public bool ShowSettingsButton
        {
            get { return DataGridView.Settings.GridSettings.ShowSettingsButton; }
            set {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.Settings.GridSettings)["ShowSettingsButton"];
                propDescriptor.SetValue(DataGridView.Settings.GridSettings, value);
                HackInvalidateDesigner();
            }
        }
        
        public bool DrawAdditionalGridLines
        {
            get { return DataGridView.LookAndFeel.DrawAdditionalGridLines; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel)["DrawAdditionalGridLines"];
                propDescriptor.SetValue(DataGridView.LookAndFeel, value);
                HackInvalidateDesigner();
                // Repaints the grid so the grid-line change shows at once.
                DataGridView.Invalidate();
            }
        }

        public Color DrawColor
        {
            get { return DataGridView.LookAndFeel.DrawColor; }
            set {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel)["DrawColor"];
                propDescriptor.SetValue(DataGridView.LookAndFeel, value);
                HackInvalidateDesigner();
            }
        }

        public Color SelectionColor
        {
            get { return DataGridView.LookAndFeel.CurrentRowColor; }
            set
            {
                // One chosen colour is written to both CurrentRowColor and CurrentCellColor, but
                // the getter reads only CurrentRowColor. Afterwards propDescriptor is left
                // pointing at CurrentCellColor.
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel)["CurrentRowColor"];
                propDescriptor.SetValue(DataGridView.LookAndFeel, value);
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel)["CurrentCellColor"];
                propDescriptor.SetValue(DataGridView.LookAndFeel, value);
                HackInvalidateDesigner();
            }
        }

        public bool ShowHoverEffect
        {
            get { return DataGridView.LookAndFeel.HoverEffect.ShowHoverEffect; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel.HoverEffect)["ShowHoverEffect"];
                propDescriptor.SetValue(DataGridView.LookAndFeel.HoverEffect, value);
                // The refresh rebuilds the item list, which adds or removes the HoverColor row
                // according to the new value.
                designerActionUISvc.Refresh(this.Component);
                HackInvalidateDesigner();
            }
        }

        public Color HoverColor
        {
            get { return DataGridView.LookAndFeel.HoverEffect.HoverColor; }
            set 
            {
                propDescriptor = TypeDescriptor.GetProperties(DataGridView.LookAndFeel.HoverEffect)["HoverColor"];
                propDescriptor.SetValue(DataGridView.LookAndFeel.HoverEffect, value);
                HackInvalidateDesigner();
            }
        }

        /// <summary>
        /// Writes BackgroundColor back with its current value through its descriptor. This raises
        /// the designer's change notifications for the grid without altering anything visible. It
        /// also leaves propDescriptor pointing at BackgroundColor.
        /// </summary>
        private void HackInvalidateDesigner()
        {
            propDescriptor = TypeDescriptor.GetProperties(DataGridView)["BackgroundColor"];
            propDescriptor.SetValue(DataGridView, DataGridView.BackgroundColor);
        }

        IContainer ITypeDescriptorContext.Container
        {
            get { return Component.Site.Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return Component; }
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
            // Called by an editor after it changes a value. It passes the grid's Columns
            // collection as both the old and the new value, together with whatever descriptor
            // propDescriptor currently holds.
            object val =((DataGridViewEx)Component).Columns;
            compSvc.OnComponentChanged(Component, propDescriptor, val, val);
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            // Always returns true, which lets the editor go ahead. Any exception the change
            // service throws propagates to the editor.
            compSvc.OnComponentChanging(Component, propDescriptor);
            return true;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return propDescriptor; }
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            // Editors ask for IWindowsFormsEditorService to show their UI, and this object answers
            // that request itself. All other requests go to the designer host.
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
                return this;

            return hostSvc.GetService(serviceType);
        }

        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            // Shows the editor's form modally without an owner and returns its result to the
            // editor.
            return dialog.ShowDialog();
        }
    }
}
