/*
 * Supplies the editing support for the control at design time. ShortcutKeys holds five mnemonic
 * characters and a flag that switches four of them to a second set. Its converter makes the
 * property grid show it as an expandable object. DesignerActionList_DRADEREXControl builds the
 * smart-tag panel: GetSortedActionItems names the properties of this class by string, and each
 * property forwards reads and writes through TypeDescriptor property descriptors to the control,
 * its buttons or its grid's settings. The list also serves as ITypeDescriptorContext,
 * IServiceProvider and IWindowsFormsEditorService for the type editors, and those interface
 * members report propDescriptor, the descriptor used most recently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace ControlLibrary2015.UserControls
{
    //---------------------------------------------------------------------------
    //  classes: ShortcutKeys, ShortcutKeysConverter
    //  purpose: Implements shortcut keys for the control.
    //---------------------------------------------------------------------------
    [TypeConverter(typeof(ShortcutKeysConverter))]
    public class ShortcutKeys
    {
        public ShortcutKeys() {}

        /// <summary>
        /// The property grid shows this fixed text as the collapsed value of a ShortcutKeys
        /// property; the child rows come from ShortcutKeysConverter.GetProperties.
        /// </summary>
        public override string ToString()
        {
            return "Shortcut mnemonics";
        }

        /// <summary>
        /// Each field's initial value must match the DefaultValue attribute on its property; a
        /// designer treats a value equal to its DefaultValue as unchanged, so it does not bold or
        /// persist it.
        /// </summary>
        private bool _useShortcutKeysSet2;
        private char _adaug = 'A';
        private char _modific = 'M';
        private char _sterg = 'S';
        private char _salvez = 'S';
        private char _renunt = 'R';

        [DefaultValue('A')]
        public char Adaug
        {
            get { return _adaug; }
            set { _adaug = value; }
        }

        [DefaultValue('M')]
        public char Modific
        {
            get { return _modific; }
            set { _modific = value; }
        }

        [DefaultValue('S')]
        public char Sterg
        {
            get { return _sterg; }
            set { _sterg = value; }
        }

        [DefaultValue('S')]
        public char Salvez
        {
            get { return _salvez; }
            set { _salvez = value; }
        }

        [DefaultValue('R')]
        public char Renunt
        {
            get { return _renunt; }
            set { _renunt = value; }
        }

        [DefaultValue(false)]
        public bool UseShortcutKeysSet2
        {
            get { return _useShortcutKeysSet2; }
            // Setting the flag to true overwrites Adaug, Modific, Salvez and Sterg with 'd', 'o',
            // 'l' and 't', and Renunt keeps its value. Setting it to false stores only the flag,
            // so after true and then false, Adaug still reads 'd'.
            set {
                _useShortcutKeysSet2 = value;
                if (_useShortcutKeysSet2)
                {
                    _adaug = 'd';
                    _modific = 'o';
                    _salvez = 'l';
                    _sterg = 't';
                }
            }
        }

        public bool ShouldSerializeInstance()
        {
            // Returns true as soon as any one of the five characters differs from its default. The
            // flag is not compared, so UseShortcutKeysSet2 counts only through the characters it
            // changed; for example, after true it returns true because Adaug is 'd'.
            return (Adaug != 'A'
                || Modific != 'M'
                || Sterg != 'S'
                || Salvez != 'S'
                || Renunt != 'R');
        }
    }

    public class ShortcutKeysConverter : TypeConverter
    {
        public ShortcutKeysConverter() {}

        /// <summary>
        /// Returning true makes the property grid give a ShortcutKeys value an expand box, with its
        /// child rows supplied by GetProperties below.
        /// </summary>
        public override bool GetPropertiesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context,
            object value,
            Attribute[] attributes)
        {
            // The descriptors come from the type, not from the value passed in, and the attributes
            // filter is ignored, so every public property of ShortcutKeys is listed; edits to a
            // child row go through these descriptors to the instance being shown.
            return TypeDescriptor.GetProperties(typeof(ShortcutKeys));
        }
    }

    //---------------------------------------------------------------------------
    //  class: DesignerActionList_DRADEREXControl
    //  purpose: Implements the DesignerActionList for DRADEREXControl
    //---------------------------------------------------------------------------
    public class DesignerActionList_DRADEREXControl : DesignerActionList,
        ITypeDescriptorContext, IServiceProvider,
        System.Windows.Forms.Design.IWindowsFormsEditorService
    {
        /// <summary>
        /// Precondition: the component is sited in a designer host, because Site is read without a
        /// check. If the component is not an DRADEREXControl, _draderexControl is null and every property
        /// getter below throws.
        /// </summary>
        public DesignerActionList_DRADEREXControl(IComponent component)
            : base(component)
        {
            // With the 'as' cast, a component of any other type leaves the field null instead of
            // throwing here.
            this._draderexControl = component as DRADEREXControl;

            // get a reference to the DesignerActionUIService
            this.designerActionUISvc = GetService(
                typeof(DesignerActionUIService)) as DesignerActionUIService;

            // hostSvc is the fallback for IServiceProvider.GetService below, and compSvc is what
            // the ITypeDescriptorContext change methods call. Because of the 'as' casts, either
            // stays null if the site does not provide that service.
            this.hostSvc = component.Site.GetService(
                typeof(IDesignerHost)) as IDesignerHost;

            this.compSvc = component.Site.GetService(
                typeof(IComponentChangeService)) as IComponentChangeService;

            // AutoShow makes the designer open this smart-tag panel on its own when the component
            // is added to a form.
            this.AutoShow = true;
        }

        // Helper property to simplify our property getters and setters
        private DRADEREXControl _draderexControl;

        // References to reused designer services
        private DesignerActionUIService designerActionUISvc;
        private System.ComponentModel.Design.IDesignerHost hostSvc;
        private System.ComponentModel.Design.IComponentChangeService compSvc;

        //---------------------------------------------------------------------------
        //  purpose: Generate the Smart Tags' action lists.
        //---------------------------------------------------------------------------
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The designer shows the items in the order they are added. Each property item's first
            // argument must match the name of a public property of this class, because the
            // designer finds that property by this string. The third argument must match one of
            // the header categories added above.
            System.ComponentModel.Design.DesignerActionItemCollection items =
                new System.ComponentModel.Design.DesignerActionItemCollection();
            
            items.Add(new DesignerActionHeaderItem("DataGridView"));
            items.Add(new DesignerActionHeaderItem("Appearance"));
            items.Add(new DesignerActionHeaderItem("Information"));

            // This entry is displayed as a text box in the designer task area
            items.Add(new DesignerActionPropertyItem("Name", "Name", "DataGridView"));
            items.Add(new DesignerActionPropertyItem("DataGridView", "DataGridView", "DataGridView"));

            items.Add(new DesignerActionPropertyItem("Dock", "Dock", "Appearance"));

            items.Add(new DesignerActionPropertyItem("EnableAddButton", "EnableAddButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("EnableEditButton", "EnableEditButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("EnableDeleteButton", "EnableDeleteButton", "Appearance"));
            
            items.Add(new DesignerActionPropertyItem("ShowExportButton", "ShowExportButton", "Appearance"));
            // The column items appear only when a grid is assigned and the export button is
            // visible, because their getters dereference DataGridView without a check. The
            // DataGridView and ShowExportButton setters call Refresh, so this list is rebuilt
            // whenever either of those conditions changes.
            if (_draderexControl.DataGridView != null && this.ShowExportButton)
            {
                items.Add(new DesignerActionPropertyItem("ExportColumns", "ExportColumns", "Appearance"));
                items.Add(new DesignerActionPropertyItem("HiddenExportColumns", "HiddenExportColumns", "Appearance"));
            }

            items.Add(new DesignerActionPropertyItem("ShowCopyPasteButtons", "ShowCopyPasteButtons", "Appearance"));
            // This follows the same rule as the export items: CopyPasteExcludedColumns reads the
            // grid's settings, and the ShowCopyPasteButtons setter refreshes the panel.
            if (_draderexControl.DataGridView != null && this.ShowCopyPasteButtons)
            {
                items.Add(new DesignerActionPropertyItem("CopyPasteExcludedColumns", "CopyPasteExcludedColumns", "Appearance"));
            }

            items.Add(new DesignerActionPropertyItem("ShowLinkButton", "ShowLinkButton", "Appearance"));

            // Copyright
            items.Add(new DesignerActionTextItem("Copyright © 2016 Northwind Labs", "Information"));

            return items;
        }

        //---------------------------------------------------------------------------
        //  purpose: Implements get and set
        //---------------------------------------------------------------------------
        public string Name
        {
            get { return _draderexControl.Name; }
            set
            {
                // The value is written through the property descriptor rather than by plain
                // assignment, so the change passes through the component model's property
                // machinery. Storing the descriptor also makes it what
                // ITypeDescriptorContext.PropertyDescriptor reports.
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl)["Name"];
                propDescriptor.SetValue(_draderexControl, value);
            }
        }

        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_DataGridViewEx), typeof(UITypeEditor))]
        public ControlLibrary2015.Datagrids.DataGridViewEx DataGridView
        {
            get { return _draderexControl.DataGridView; }
            set 
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl)["DataGridView"];
                propDescriptor.SetValue(_draderexControl, value);
                // Refresh makes the designer call GetSortedActionItems again, so the column items
                // that depend on the grid appear or disappear at once.
                designerActionUISvc.Refresh(this.Component);
            }
        }

        //---------------------------------------------------------------------------
        //  purpose: Implements UserControl's Dock property:
        //---------------------------------------------------------------------------
        public System.Windows.Forms.DockStyle Dock
        {
            get { return _draderexControl.Dock; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl)["Dock"];
                propDescriptor.SetValue(_draderexControl, value);
            }
        }

        public bool EnableAddButton
        {
            get
            {
                // The getter also replaces propDescriptor, so even a read changes which property
                // the context members below report.
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonAdd)["Enabled"];
                return Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonAdd));
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonAdd)["Enabled"];
                propDescriptor.SetValue(_draderexControl.ButtonAdd, value);
                // Without this forced repaint, the design surface could keep showing the button in
                // its old state.
                this.HackInvalidateDesigner();
            }
        }

        public bool EnableEditButton
        {
            get
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonEdit)["Enabled"];
                return Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonEdit));
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonEdit)["Enabled"];
                propDescriptor.SetValue(_draderexControl.ButtonEdit, value);
                this.HackInvalidateDesigner();
            }
        }

        public bool EnableDeleteButton
        {
            get
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonDelete)["Enabled"];
                return Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonDelete));
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonDelete)["Enabled"];
                propDescriptor.SetValue(_draderexControl.ButtonDelete, value);
                this.HackInvalidateDesigner();
            }
        }

        public bool ShowExportButton
        {
            get
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonExport)["Visible"];
                return Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonExport));
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonExport)["Visible"];
                propDescriptor.SetValue(_draderexControl.ButtonExport, value);
                this.HackInvalidateDesigner();
                // The panel is refreshed because GetSortedActionItems lists the export column
                // items only while this property reads true.
                designerActionUISvc.Refresh(this.Component);
            }
        }

        public bool ShowCopyPasteButtons
        {
            get 
            {
                // This reads true only when both buttons are visible. If any other code hides just
                // one of them, the panel shows false, and the setter then writes the same value to
                // both.
                bool copyVisible, pasteVisible;
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonCopy)["Visible"];
                copyVisible = Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonCopy));

                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonPaste)["Visible"];
                pasteVisible = Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonPaste));

                return (copyVisible && pasteVisible);
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonCopy)["Visible"];
                propDescriptor.SetValue(_draderexControl.ButtonCopy, value);

                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonPaste)["Visible"];
                propDescriptor.SetValue(_draderexControl.ButtonPaste, value);

                this.HackInvalidateDesigner();
                designerActionUISvc.Refresh(this.Component);
            }
        }

        public bool ShowLinkButton
        {
            get
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonLink)["Visible"];
                return Functions.ParseBoolObject(propDescriptor.GetValue(_draderexControl.ButtonLink));
            }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.ButtonLink)["Visible"];
                propDescriptor.SetValue(_draderexControl.ButtonLink, value);
                this.HackInvalidateDesigner();
            }
        }

        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_ExportColumns),
            typeof(UITypeEditor))]
        public List<string> ExportColumns
        {
            // This needs an assigned grid, because DataGridView is dereferenced here and in the
            // setter without a check.
            get { return _draderexControl.DataGridView.Settings.ExportSettings.ExportColumns; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.DataGridView.Settings.ExportSettings)["ExportColumns"];
                propDescriptor.SetValue(_draderexControl.DataGridView.Settings.ExportSettings, value);
                this.HackInvalidateDesigner();
            }
        }

        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_HiddenExportColumns),
            typeof(UITypeEditor))]
        public List<string> HiddenExportColumns
        {
            get { return _draderexControl.DataGridView.Settings.ExportSettings.HiddenColumns; }
            set
            {
                // The descriptor is looked up as "HiddenColumns" on the export settings, which is
                // not the same as this property's name.
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.DataGridView.Settings.ExportSettings)["HiddenColumns"];
                propDescriptor.SetValue(_draderexControl.DataGridView.Settings.ExportSettings, value);
                this.HackInvalidateDesigner();
            }
        }

        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_CopyPasteExcludedColumns),
            typeof(UITypeEditor))]
        public List<string> CopyPasteExcludedColumns
        {
            get { return _draderexControl.DataGridView.Settings.CopyPasteExcludedColumns; }
            set
            {
                propDescriptor = TypeDescriptor.GetProperties(_draderexControl.DataGridView.Settings)["CopyPasteExcludedColumns"];
                propDescriptor.SetValue(_draderexControl.DataGridView.Settings, value);
                this.HackInvalidateDesigner();
            }
        }

        //---------------------------------------------------------------------------
        //  purpose: Forces the designr area to refresh
        //  notes: Setting BackColor to same value will fire back color changed event
        //          and will draw the control on desgner area
        //---------------------------------------------------------------------------
        private void HackInvalidateDesigner()
        {
            // Besides forcing a repaint, this leaves propDescriptor holding the BackColor
            // descriptor. After any setter that calls this method, the context therefore reports
            // BackColor rather than the property that was just edited.
            propDescriptor = TypeDescriptor.GetProperties(_draderexControl)["BackColor"];
            propDescriptor.SetValue(_draderexControl, _draderexControl.BackColor);
        }

        //---------------------------------------------------------------------------
        //  purpose: Interface of ITypeDescriptorContext, IServiceProvider
        //           and IWindowsFormsEditorService
        //---------------------------------------------------------------------------
        #region Interface members...
        System.ComponentModel.IContainer System.ComponentModel.ITypeDescriptorContext.Container
        {
            // This reads Component.Site without a check, so it requires a sited component.
            get { return Component.Site.Container; }
        }

        //---------------------------------------------------------------------------
        object System.ComponentModel.ITypeDescriptorContext.Instance
        {
            get { return this.Component; }
        }

        //---------------------------------------------------------------------------
        void System.ComponentModel.ITypeDescriptorContext.OnComponentChanged()
        {
            // The control's Controls collection is passed as both the old and the new value. The
            // member named in the notification is whatever descriptor propDescriptor holds at that
            // moment.
            object controlsCollection = ((DRADEREXControl)Component).Controls;
            compSvc.OnComponentChanged(Component, propDescriptor, controlsCollection, controlsCollection);
        }

        //---------------------------------------------------------------------------
        bool System.ComponentModel.ITypeDescriptorContext.OnComponentChanging()
        {
            // This always returns true, so a change is never refused here. It requires compSvc to
            // have been resolved in the constructor.
            this.compSvc.OnComponentChanging(Component, propDescriptor);
            return true;
        }

        //---------------------------------------------------------------------------
        System.ComponentModel.PropertyDescriptor System.ComponentModel.ITypeDescriptorContext.PropertyDescriptor
        {
            get { return this.propDescriptor; }
        }

        //---------------------------------------------------------------------------
        object System.IServiceProvider.GetService(Type serviceType)
        {
            // A type editor that asks for IWindowsFormsEditorService gets this object, so its
            // ShowDialog calls come to the method below. Every other service request is passed on
            // to the designer host.
            if (serviceType.Equals(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)))
                return this;
            return hostSvc.GetService(serviceType);
        }

        /// <summary>
        /// A shared field that every property getter, property setter and HackInvalidateDesigner
        /// overwrites. The ITypeDescriptorContext members read it, so it always holds the
        /// descriptor used most recently.
        /// </summary>
        private System.ComponentModel.PropertyDescriptor propDescriptor;

        void System.Windows.Forms.Design.IWindowsFormsEditorService.CloseDropDown() { }

        void System.Windows.Forms.Design.IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control) { }

        System.Windows.Forms.DialogResult System.Windows.Forms.Design.IWindowsFormsEditorService.ShowDialog(System.Windows.Forms.Form dialog )
        {
            // Shows the editor's form modally with no owner and passes its DialogResult back to
            // the editor.
            return dialog.ShowDialog();
        }
        #endregion
    }
}
