// Stand-in for CrystalDecisions.Windows.Forms (the Crystal Reports viewer control, not on NuGet).
// Only what ControlLibrary2015's CrystalReportViewerEx names, with the child layout it relies on:
// Controls[0] is a PageView whose first child is a TabControl, and a ToolStrip holds the
// "Print Report" button and the export button (image index 8). No report is rendered.
using System.Windows.Forms;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None,
        GroupTree,
        ParameterPanel
    }

    /// <summary>
    /// The viewer: a page view under a toolbar. The flags are only kept.
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        public CrystalReportViewer()
        {
            InitReportViewer();
        }

        public bool ShowCloseButton { get; set; } = true;
        public bool ShowCopyButton { get; set; } = true;
        public bool ShowGroupTreeButton { get; set; } = true;
        public bool ShowLogo { get; set; } = true;
        public bool ShowParameterPanelButton { get; set; } = true;
        public bool ShowRefreshButton { get; set; } = true;
        public bool ShowTextSearchButton { get; set; } = true;
        public bool DisplayToolbar { get; set; } = true;
        public bool DisplayStatusBar { get; set; } = true;
        public ToolPanelViewType ToolPanelView { get; set; } = ToolPanelViewType.GroupTree;
        public int ToolPanelWidth { get; set; } = 200;
        public object ReportSource { get; set; }

        /// <summary>
        /// Builds the page view and the toolbar; the constructor calls it.
        /// </summary>
        public virtual void InitReportViewer()
        {
            PageView pageView = new PageView();
            pageView.Dock = DockStyle.Fill;
            Controls.Add(pageView);
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton { ImageIndex = 8, ToolTipText = "Export Report" });
            toolStrip.Items.Add(new ToolStripButton { ToolTipText = "Print Report" });
            Controls.Add(toolStrip);
        }

        public virtual void Zoom(int zoomFactor)
        {
        }

        /// <summary>
        /// The real viewer prints through its engine; here nothing is printed.
        /// </summary>
        public virtual void PrintReport()
        {
        }
    }

    /// <summary>
    /// The page area: a tab control with the main report's tab. The stand-in shows one page.
    /// </summary>
    public class PageView : Control
    {
        public PageView()
        {
            TabControl tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.Add("Main Report");
            Controls.Add(tabControl);
        }

        public int GetLastPageNumber()
        {
            return 1;
        }
    }
}
