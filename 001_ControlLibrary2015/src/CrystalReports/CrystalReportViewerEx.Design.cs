/*
 * Gives the report viewer control a design-time smart-tag panel and a designer that paints the
 * control's name on the design surface. The designer builds one action list on first use. The
 * list's properties mirror selected viewer properties, and each setter writes through the viewer's
 * own PropertyDescriptor, so the designer sees the change, then keeps that descriptor in a shared
 * field. The same list also acts as ITypeDescriptorContext, IServiceProvider and
 * IWindowsFormsEditorService. As the context it reports the most recently stored descriptor, it
 * answers editor-service requests itself, and it forwards every other service request to the
 * designer host.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Security.Permissions;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ControlLibrary2015.DESIGN;
#endregion

namespace ControlLibrary2015.CrystalReports
{
    #region DesignerActionList

    public class DesignerActionList_CrystalReportViewerEx : DesignerActionList, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        private CrystalReportViewerEx _crystalReportViewerEx;
        private DesignerActionUIService _designerActionUISvc;
        private IDesignerHost _hostSvc;
        private IComponentChangeService _compSvc;
        /// <summary>
        /// Shared by every setter and by the ITypeDescriptorContext members. It holds the
        /// descriptor of the property written last, which is what PropertyDescriptor returns and
        /// what OnComponentChanging and OnComponentChanged report. It stays null until a setter
        /// runs.
        /// </summary>
        private PropertyDescriptor _propDescriptor;

        public CrystalReportViewerEx CrystalReportViewerEx
        {
            get
            {
                return this._crystalReportViewerEx;
            }
        }

        /// <summary>
        /// The component must be sited, because the host and change services are read from its
        /// Site. It must also be a CrystalReportViewerEx; otherwise the cast yields null and every
        /// property getter below throws.
        /// </summary>
        public DesignerActionList_CrystalReportViewerEx(IComponent component)
            : base(component)
        {
            _crystalReportViewerEx = component as CrystalReportViewerEx;
            _designerActionUISvc = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;

            // Cache service instances for use in the Actions
            _hostSvc = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            _compSvc = component.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            // Set AutoShow to true to automatically display DesignerActions when they are bound
            AutoShow = true;
        }

        // Overridden to return our commands
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Headers are added first to define the three groups. Each property item's first
            // argument must name a public property of this class, which the panel binds to by
            // reflection. Its last argument places it under the header with the same name.
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem("DataSource"));
            items.Add(new DesignerActionHeaderItem("Appearance"));
            items.Add(new DesignerActionHeaderItem("Information"));

            items.Add(new DesignerActionPropertyItem("Name", "Name", "DataSource"));
            items.Add(new DesignerActionPropertyItem("ReportSource", "ReportSource", "DataSource"));

            items.Add(new DesignerActionPropertyItem("ZoomLevel", "ZoomLevel", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowCloseButton", "ShowCloseButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowCopyButton", "ShowCopyButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowGroupTreeButton", "ShowGroupTreeButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowMainReportButton", "ShowMainReportButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowRefreshButton", "ShowRefreshButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("ShowTextSearchButton", "ShowTextSearchButton", "Appearance"));
            items.Add(new DesignerActionPropertyItem("DisplayToolbar", "DisplayToolbar", "Appearance"));
            items.Add(new DesignerActionPropertyItem("DisplayStatusBar", "DisplayStatusBar", "Appearance"));

            // Adds a read-only text line to the Information group.
            items.Add(new DesignerActionTextItem("Copyright © 2016 Northwind Labs", "Information"));

            return items;
        }

        public string Name
        {
            // Reads the designer-assigned site name. Setting it goes through the viewer's Name
            // descriptor, so the designer applies the rename rather than this list.
            get { return this.CrystalReportViewerEx.Site.Name; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["Name"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        /// <summary>
        /// The editor and converter are given as assembly-qualified type-name strings, so the
        /// property grid resolves them by name when it needs them.
        /// </summary>
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(null)]
        [Editor(@"CrystalDecisions.ReportSource.ReportSourceEditor, CrystalDecisions.ReportSource, Version=13.0.2000.0, Culture=neutral, PublicKeyToken=692fbea5521e1304", typeof(UITypeEditor))]
        [TypeConverter(@"CrystalDecisions.ReportSource.ReportSourceConverter, CrystalDecisions.ReportSource, Version=13.0.2000.0, Culture=neutral, PublicKeyToken=692fbea5521e1304")]
        public object ReportSource
        {
            get { return this.CrystalReportViewerEx.ReportSource; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ReportSource"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        /// <summary>
        /// Like every property below, the getter reads the viewer directly. The setter looks up the
        /// viewer's descriptor of the same name, stores it in _propDescriptor and calls SetValue,
        /// so the write raises the designer's change notifications instead of bypassing them.
        /// </summary>
        public int ZoomLevel
        {
            get { return this.CrystalReportViewerEx.ZoomLevel; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ZoomLevel"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowCloseButton
        {
            get { return this.CrystalReportViewerEx.ShowCloseButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowCloseButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowCopyButton
        {
            get { return this.CrystalReportViewerEx.ShowCopyButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowCopyButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowGroupTreeButton
        {
            get { return this.CrystalReportViewerEx.ShowGroupTreeButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowGroupTreeButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowMainReportButton
        {
            get { return this.CrystalReportViewerEx.ShowMainReportButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowMainReportButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowRefreshButton
        {
            get { return this.CrystalReportViewerEx.ShowRefreshButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowRefreshButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool ShowTextSearchButton
        {
            get { return this.CrystalReportViewerEx.ShowTextSearchButton; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["ShowTextSearchButton"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool DisplayToolbar
        {
            get { return this.CrystalReportViewerEx.DisplayToolbar; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["DisplayToolbar"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        public bool DisplayStatusBar
        {
            get { return this.CrystalReportViewerEx.DisplayStatusBar; }
            set
            {
                _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["DisplayStatusBar"];
                _propDescriptor.SetValue(this.CrystalReportViewerEx, value);
            }
        }

        // Somewhat ugly hack to make the control update
        private void HackInvalidateDesigner()
        {
            // Assigns BackColor its own current value through the descriptor. The value stays the
            // same, but the write still goes through the designer's change path. It also replaces
            // _propDescriptor with the BackColor descriptor.
            _propDescriptor = TypeDescriptor.GetProperties(this.CrystalReportViewerEx)["BackColor"];
            _propDescriptor.SetValue(this.CrystalReportViewerEx, this.CrystalReportViewerEx.BackColor);
        }

        #region Explicit Interface Implementations

        /// <summary>
        /// Reads the container from the component's site, so it needs a sited component.
        /// </summary>
        IContainer ITypeDescriptorContext.Container
        {
            get
            {
                return this.Component.Site.Container;
            }
        }

        Object ITypeDescriptorContext.Instance
        {
            get
            {
                return this.Component;
            }
        }

        /// <summary>
        /// Reports the change for whichever property _propDescriptor last held, passing the
        /// viewer's current ReportSource as both the old and the new value.
        /// </summary>
        void ITypeDescriptorContext.OnComponentChanged()
        {
            object newValue = ((CrystalReportViewerEx)this.Component).ReportSource;
            _compSvc.OnComponentChanged(this.Component, _propDescriptor, newValue, newValue);
        }

        /// <summary>
        /// Announces the change for the last stored descriptor and always allows it by returning
        /// true.
        /// </summary>
        bool ITypeDescriptorContext.OnComponentChanging()
        {
            _compSvc.OnComponentChanging(this.Component, _propDescriptor);
            return (true);
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return _propDescriptor; }
        }

        /// <summary>
        /// An editor asking for IWindowsFormsEditorService gets this list, so any dialog it opens
        /// goes through ShowDialog below. Every other service request is forwarded to the designer
        /// host. A null serviceType throws on the Equals call.
        /// </summary>
        Object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType.Equals(typeof(IWindowsFormsEditorService)))
                return this;
            else
                return this._hostSvc.GetService(serviceType);
        }

        /// <summary>
        /// Drop-down requests do nothing here; only modal dialog editing is served.
        /// </summary>
        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        /// <summary>
        /// Shows the editor's form modally with no owner and returns its result.
        /// </summary>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Crystal Report Viewer控件的设计时行为
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_CrystalReportViewerEx : ControlDesigner_Base
    {
        /// <summary>
        /// Built on the first ActionLists access and reused for every later one.
        /// </summary>
        DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_CrystalReportViewerEx(this.Component));
                }
                return actionLists;
            }
        }

        /// <summary>
        /// Draws the control's name in red near its bottom-right corner. For a 388 by 280 control
        /// whose name measures 100 by 13, the box starts at x = 388 - 17 - 100 = 271 and y = 280 -
        /// 17 - 13 = 250, and is 103 wide by the font height. The x offset uses the client area's
        /// right edge, while the y offset uses the full control height.
        /// </summary>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);

            String designername = this.Control.Name;
            SizeF sizef = pe.Graphics.MeasureString(designername, Control.Font);
            Rectangle rectangle = new Rectangle(this.Control.ClientRectangle.Right - 17 - ((int)sizef.Width), this.Control.Height - 17 - ((int)sizef.Height), ((int)sizef.Width) + 3, Control.Font.Height);
            pe.Graphics.DrawString(designername, Control.Font, System.Drawing.Brushes.Red, rectangle);
        }
    }
}
