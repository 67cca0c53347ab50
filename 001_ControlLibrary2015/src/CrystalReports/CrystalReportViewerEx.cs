/*
 * Extends the report viewer so that it resolves its source to a ReportDocument and, by default,
 * gives each new report the default printer's settings. It also replaces the toolbar's stock print
 * and export buttons with its own. The constructor sets display defaults and caches the first
 * child control as the page view; later Pages and ConfigMainReportButton read that page view. Once
 * the base viewer builds its toolbar in InitReportViewer, the stock buttons are swapped for ones
 * wired to PrintReportEx and ExportButtonClick. PrintReportEx runs a print dialog between the
 * cancelable PrintButtonClicked event and the BeginPrint and EndPrint events. The zoom level is
 * kept in a field so that reloading a report after a printer change can restore it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing; // pentru Margins si Duplex
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using ControlLibrary2015.Forms;

namespace ControlLibrary2015.CrystalReports
{
    [Description("Extinde controlul cu proprietati noi si adauga evenimente pentru inceputul si sfarsitul tiparirii cat si evenimentul de apasare pe butonul de tiparire.")]
    [Designer(typeof(ControlDesigner_CrystalReportViewerEx))]
    public class CrystalReportViewerEx : CrystalReportViewer
    {
        /// <summary>
        /// Backs ShowMainReportButton. While it is false, the report tab strip is collapsed each
        /// time a source is set.
        /// </summary>
        private bool _showMainReportButton = false;
        /// <summary>
        /// Cached once by the constructor; Pages reads the page count from it.
        /// </summary>
        private PageView pageView;

        /// <summary>
        /// When true, the ReportSource setter applies SetPrinter's default-printer settings to each
        /// report it resolves.
        /// </summary>
        public bool SetPrinterAtLoad { get; set; } = true;
        public CrystalReportViewerEx()
        {
            // InitializeComponent runs first, and the statements after it set the same display
            // defaults again.
            InitializeComponent();

            //default
            ShowCloseButton = false;
            ShowCopyButton = false;
            ShowGroupTreeButton = false;
            ShowLogo = false;
            ShowParameterPanelButton = false;
            ShowPrintErrors = true;
            ShowRefreshButton = false;
            ToolPanelView = ToolPanelViewType.None;

            // Assumes the base viewer's first child is its PageView; the cast throws otherwise.
            // ZoomLevel = 100 goes through the setter, so both the field and the view get the
            // level.
            pageView = (PageView)Controls[0]; ZoomLevel = 100;
        }

        [DefaultValue(BorderStyle.FixedSingle)]
        new public BorderStyle BorderStyle { get => base.BorderStyle; set => base.BorderStyle = value; }

        [DefaultValue(typeof(Cursor), "Default")]
        public override Cursor Cursor { get => base.Cursor; set => base.Cursor = value; }

        [Category("Appearance")]
        [DefaultValue(ToolPanelViewType.None)]
        [Localizable(true)]
        new public ToolPanelViewType ToolPanelView { get => base.ToolPanelView; set => base.ToolPanelView = value; }

        /// <summary>
        /// Each redeclared property only forwards to the base one. Its DefaultValue matches the
        /// value the constructor sets, so the designer writes the property into form code only when
        /// it differs from that value.
        /// </summary>
        [DefaultValue(false)]
        new public bool ShowCloseButton { get => base.ShowCloseButton; set => base.ShowCloseButton = value; }

        [DefaultValue(false)]
        new public bool ShowCopyButton { get => base.ShowCopyButton; set => base.ShowCopyButton = value; }

        [DefaultValue(false)]
        new public bool ShowGroupTreeButton { get => base.ShowGroupTreeButton; set => base.ShowGroupTreeButton = value; }

        [DefaultValue(false)]
        new public bool ShowLogo { get => base.ShowLogo; set => base.ShowLogo = value; }

        [DefaultValue(false)]
        new public bool ShowParameterPanelButton { get => base.ShowParameterPanelButton; set => base.ShowParameterPanelButton = value; }

        [DefaultValue(false)]
        new public bool ShowRefreshButton { get => base.ShowRefreshButton; set => base.ShowRefreshButton = value; }

        [DefaultValue(false)]
        [Description("Afiseaza/ascunde butonul principal al controlului. De obicei nu e nevoie de el.")]
        public bool ShowMainReportButton
        {
            get
            {
                return _showMainReportButton;
            }
            // Only the false case changes the viewer: ConfigMainReportButton returns early when
            // this is true or when no source is set, leaving the tab strip as it already is.
            set
            {
                _showMainReportButton = value;
                ConfigMainReportButton();
            }
        }

        /// <summary>
        /// The constructor sets this to true, matching the declared default. PrintReportEx checks
        /// it before showing a Win32 print error.
        /// </summary>
        [DefaultValue(true)]
        [Description("Activeaza sau nu afisarea erorilor ce pot aparea in timpul tiparirii, intr-un MessageBoxEx.")]
        public bool ShowPrintErrors { get; set; }

        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(null)]
        [Editor("CrystalDecisions.ReportSource.ReportSourceEditor, CrystalDecisions.ReportSource, Version=13.0.2000.0, Culture=neutral, PublicKeyToken=692fbea5521e1304", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("CrystalDecisions.ReportSource.ReportSourceConverter, CrystalDecisions.ReportSource, Version=13.0.2000.0, Culture=neutral, PublicKeyToken=692fbea5521e1304")]
        new public object ReportSource
        {
            get
            {
                return base.ReportSource;
            }

            // A ReportDocument is kept as it is, and a string is loaded as a report file path. Any
            // other non-null value resolves to null, so the viewer ends up with no source. With
            // SetPrinterAtLoad on, the resolved report gets the default-printer settings before
            // the base viewer receives it, and the tab strip is reconfigured after every
            // assignment.
            set
            {
                {
                    ReportDocument rpt = null;
                    if (value != null)
                    {
                        rpt = this.GetReportDocument(value);
                        if (rpt != null)
                            if (SetPrinterAtLoad)
                                SetPrinter(rpt);
                    }
                    base.ReportSource = rpt;
                    ConfigMainReportButton();
                }
            }
        }

        public string PrinterName
        {
            get
            {
                // Returns an empty string when no report can be resolved from the current source.
                ReportDocument _rpt = GetReportDocument();
                if (Functions.IsNullOrEmpty(_rpt))
                    return "";
                return _rpt.PrintOptions.PrinterName;
            }
            set
            {
                ReportDocument _rpt = GetReportDocument();
                if (Functions.IsNullOrEmpty(_rpt))
                    return;

                // Assigning base.ReportSource instead of this.ReportSource skips the
                // SetPrinterAtLoad pass, which would reset the printer to the default. The zoom
                // level saved just before the reload is reapplied after it.
                SetPrinter(_rpt, value);
                int zl = ZoomLevel;
                base.ReportSource = _rpt;
                Zoom(zl);
            }
        }
        // ------------------------------------------------------------------------
        void SetPrinter(ReportDocument rpt, string printerName = "")
        {
            try
            {
                rpt.PrintOptions.NoPrinter = false;
                PrintDocument pdoc = new PrintDocument();
                if (!Functions.IsNullOrEmpty(printerName))
                    pdoc.PrinterSettings.PrinterName = printerName;
                pdoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(2, 2, 2, 2);
                pdoc.PrinterSettings.Duplex = Duplex.Simplex;
                pdoc.PrinterSettings.DefaultPageSettings.Landscape = false;
                rpt.PrintOptions.DissociatePageSizeAndPrinterPaperSize = false;
                rpt.PrintOptions.PrinterName = pdoc.PrinterSettings.PrinterName;
                rpt.PrintOptions.CopyFrom(pdoc.PrinterSettings, pdoc.PrinterSettings.DefaultPageSettings);
                // A failure here is swallowed, so the printer settings already copied stay in
                // place.
                try
                {
                    PageMargins crPageMargins = new PageMargins(2, 2, 2, 2);
                    rpt.PrintOptions.ApplyPageMargins(crPageMargins);
                }
                catch
                { }
                // pdoc is disposed only when nothing threw. Any failure is logged together with
                // the printer name the report holds at that moment.
                pdoc.Dispose(); pdoc = null;
            }
            catch (Exception ex) { DEBUG.Log(ex.GetFullErrorMessage() + Environment.NewLine + rpt.PrintOptions.PrinterName); }
        }

        [Browsable(false)]
        [Description("Returneaza un ReportDocument bazat pe ReportSource")]
        public ReportDocument GetReportDocument(object reportSource = null)
        {
            ReportDocument rpt = null;
            try
            {
                if (Functions.IsNullOrEmpty(reportSource))
                    reportSource = ReportSource;
                if (reportSource != null)
                {
                    if (reportSource is ReportDocument)
                        rpt = (ReportDocument)reportSource;
                    else if (reportSource is string)
                    {
                        rpt = new ReportDocument();
                        rpt.Load(reportSource.ToString());
                    }
                }
            }
            catch (Exception ex) { MessageBoxEx.Show(ex.Message, "GetReportDocument", System.Drawing.SystemIcons.Error); }
            return rpt;
        }

        [Browsable(false)]
        [Description("Intoarce numarul de pagini ale raportului")]
        public int Pages
        {
            get
            {
                return pageView.GetLastPageNumber();
            }
        }

        /// <summary>
        /// Starts at 1, but the constructor immediately sets 100 through ZoomLevel.
        /// </summary>
        int _zoomLevel = 1;
        [DefaultValue(100)]
        [Category("Proprietatile mele")]
        [Description("Seteaza zoom-ul implicit pentru raport.")]
        public int ZoomLevel
        {
            get
            {
                return _zoomLevel;
            }
            set
            {
                _zoomLevel = value;
                Zoom(value);
            }
        }

        /// <summary>
        /// Every zoom request is recorded in _zoomLevel before it reaches the base viewer. That way
        /// ZoomLevel always reports the last requested level, and PrinterName can restore it.
        /// </summary>
        public override void Zoom(int zoomLevel)
        {
            _zoomLevel = zoomLevel;
            base.Zoom(ZoomLevel);
        }

        public override void InitReportViewer()
        {
            // The base call must run first, because it builds the toolbar that the two Config
            // methods search.
            base.InitReportViewer();
            ConfigPrintButton(Controls);
            ConfigExportButton(Controls);
        }

        /// <summary>
        /// Collapses the report tab strip. The first child whose type name, upper-cased, equals
        /// PAGEVIEW has its first child cast to TabControl. Those tabs are then given a fixed size
        /// of 0 wide by 1 high in button style, which leaves the strip almost no height.
        /// </summary>
        void ConfigMainReportButton()
        {
            if (ReportSource == null || ShowMainReportButton)
                return;

            foreach (Control ctrl in Controls)
            {
                if (ctrl.GetType().Name.ToUpper() == "PAGEVIEW")
                {
                    TabControl tc = (TabControl)((PageView)ctrl).Controls[0];
                    tc.ItemSize = new System.Drawing.Size(0, 1);
                    tc.SizeMode = TabSizeMode.Fixed;
                    tc.Appearance = TabAppearance.Buttons;
                    break;
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth first. At each level, the first ToolStrip ends the scan of
        /// that level, and within it the first ToolStripButton whose ImageIndex is 8 is taken.
        /// Children of other controls are searched by recursive calls that do their own
        /// replacement, so a button found at one level is never passed back up.
        /// </summary>
        void ConfigExportButton(Control.ControlCollection _controls)
        {
            ToolStrip toolStrip2000 = null;
            ToolStripItem tbPrint = null;
            foreach (Control c in _controls)
            {
                if (c is ToolStrip)
                {
                    toolStrip2000 = c as ToolStrip;
                    foreach (ToolStripItem t in toolStrip2000.Items)
                    {
                        if (t is ToolStripButton && t.ImageIndex == 8)
                        {
                            tbPrint = t;
                            break;
                        }
                    }
                    break;
                }
                else if (c.Controls != null)
                    ConfigExportButton(c.Controls);
            }
            // The new button takes the old one's image and scaling and is inserted at the old
            // button's index before that button is removed, so it keeps the same toolbar position.
            if (tbPrint != null)
            {
                ToolStripButton tbCustomPrint = new ToolStripButton("", tbPrint.Image, ExportButtonClick);
                tbCustomPrint.ToolTipText = "Exporta raport";
                tbCustomPrint.ImageScaling = tbPrint.ImageScaling;
                toolStrip2000.Items.Insert(toolStrip2000.Items.IndexOf(tbPrint), tbCustomPrint);
                toolStrip2000.Items.Remove(tbPrint);
            }
        }

        /// <summary>
        /// Uses the same depth-first search as ConfigExportButton, but matches a button only when
        /// its tooltip is exactly "Print Report".
        /// </summary>
        void ConfigPrintButton(Control.ControlCollection _controls)
        {
            ToolStrip toolStrip2000 = null;
            ToolStripItem tbPrint = null;

            foreach (Control c in _controls)
            {
                if (c is ToolStrip)
                {
                    toolStrip2000 = c as ToolStrip;
                    foreach (ToolStripItem t in toolStrip2000.Items)
                    {
                        if (t.ToolTipText == "Print Report")
                        {
                            tbPrint = t;
                            break;
                        }
                    }
                    break;
                }
                else if (tbPrint == null && c.Controls != null)
                    ConfigPrintButton(c.Controls);
            }

            if (tbPrint != null)
            {
                // Wired to PrintButtonClick, so clicks go through PrintReport and the custom print
                // flow instead of the stock handler.
                ToolStripButton tbCustomPrint = new ToolStripButton("", tbPrint.Image, PrintButtonClick);
                tbCustomPrint.ToolTipText = "Tipareste raport";
                tbCustomPrint.ImageScaling = ToolStripItemImageScaling.None;
                toolStrip2000.Items.Insert(toolStrip2000.Items.IndexOf(tbPrint), tbCustomPrint);
                toolStrip2000.Items.Remove(tbPrint);
            }
        }
		
		void PrintButtonClick(object sender, System.EventArgs e)
        {
            PrintReport();
        }

        /// <summary>
        /// PrintReportEx handles Win32Exception itself, so only other exceptions reach this catch.
        /// They are shown, and then the base viewer's own PrintReport runs instead.
        /// </summary>
        public override void PrintReport()
        {
            try
            {
                PrintReportEx();
            }
            catch (Exception ex) { MessageBox.Show(ex.GetFullErrorMessage(), "PrintReportEx"); base.PrintReport(); }
        }

        /// <summary>
        /// Raised first. A handler that sets Cancel stops printing before any dialog opens, and no
        /// EndPrint follows.
        /// </summary>
        [Category("Evenimentele mele")]
        [Description("Are loc atunci cand se apasa pe butonul de tiparire.")]
        public event CancelEventHandler PrintButtonClicked;
        protected virtual void OnPrintButtonClicked(CancelEventArgs e)
        {
            if (PrintButtonClicked != null)
                PrintButtonClicked(this, e);
        }

        /// <summary>
        /// A handler that sets Handled takes over printing, and PrintReportEx then skips
        /// PrintToPrinter.
        /// </summary>
        [Category("Evenimentele mele")]
        [Description("Are loc dupa ce a fost aleasa imprimanta inainte de a incepe procesul de tiparire.")]
        public event PrintHandledEventHandlerEx BeginPrint;
        protected virtual void OnBeginPrint(PrintHandledEventArgs phEArgs)
        {
            if (BeginPrint != null)
                BeginPrint(this, phEArgs);
        }

        /// <summary>
        /// Raised after the dialog closes, carrying whether the report was printed, or carrying the
        /// Win32Exception that stopped it.
        /// </summary>
        [Category("Evenimentele mele")]
        [Description("Are loc dupa ce s-a terminat tiparirea raportului.")]
        public event PrintEventHandlerEx EndPrint;
        protected virtual void OnEndPrint(object sender, CRPrintEventArgs e)
        {
            if (EndPrint != null)
                EndPrint(sender, e);
        }

        /// <summary>
        /// Runs in this order: PrintButtonClicked, report lookup, a print dialog prefilled from the
        /// report's options, settings copied back, BeginPrint, PrintToPrinter unless a handler took
        /// over, then EndPrint. A missing report returns silently, without EndPrint.
        /// </summary>
        internal void PrintReportEx()
        {
            CancelEventArgs cEArgs = new CancelEventArgs();
            OnPrintButtonClicked(cEArgs);
            if (cEArgs.Cancel)
                return;

            // Page settings for the default printer, used only as the target of CopyTo.
            PageSettings pageSettings = new PageSettings(new PrinterSettings());

            ReportDocument rpt = this.GetReportDocument();
            if (rpt == null)
                return;

            PrintDialog pdlg = new PrintDialog();
            pdlg.PrinterSettings.PrinterName = rpt.PrintOptions.PrinterName;
            rpt.PrintOptions.CopyTo(pdlg.PrinterSettings, pageSettings);
            // Selection and page-range choices are enabled; the FromPage and ToPage picked in the
            // dialog later bound the printed pages.
            pdlg.AllowSelection = true;
            pdlg.AllowSomePages = true;
            pdlg.UseEXDialog = true;

            try
            {
                DialogResult dlgR = pdlg.ShowDialog();
                if (dlgR == DialogResult.OK)
                {
                    rpt.PrintOptions.NoPrinter = false;
                    rpt.PrintOptions.PrinterName = pdlg.PrinterSettings.PrinterName;
                    // The report's current margins are saved before CopyFrom, which may replace
                    // them, and are reapplied afterward. Both steps swallow their own failures.
                    PageMargins pgMargins = rpt.PrintOptions.PageMargins;
                    pdlg.PrinterSettings.Duplex = Duplex.Simplex;
                    try
                    {
                        rpt.PrintOptions.CopyFrom(pdlg.PrinterSettings, pdlg.PrinterSettings.DefaultPageSettings);
                    }
                    catch
                    {

                    }
                    // Orientation follows the dialog's default page settings rather than the
                    // report's earlier value.
                    if (pdlg.PrinterSettings.DefaultPageSettings.Landscape)
                        rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Landscape;
                    else
                        rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Portrait;

                    try
                    {
                        rpt.PrintOptions.ApplyPageMargins(pgMargins);
                    }
                    catch
                    { 

                    }

                    PrintHandledEventArgs phEArgs = new PrintHandledEventArgs(false);
					OnBeginPrint(phEArgs);
					if (!phEArgs.Handled)
                    {
                        // For example, 2 copies, collated, pages 3 to 5 chosen in the dialog lead
                        // to PrintToPrinter(2, true, 3, 5).
                        rpt.PrintToPrinter(pdlg.PrinterSettings.Copies, pdlg.PrinterSettings.Collate, pdlg.PrinterSettings.FromPage, pdlg.PrinterSettings.ToPage);
                        phEArgs.Printed = true;
                    }
                    OnEndPrint(this, new CRPrintEventArgs(phEArgs.Printed));
                }
                else
                {
                    OnEndPrint(this, new CRPrintEventArgs(false));
                }
            }
            catch (Win32Exception ex)
            {
                // The message box depends on ShowPrintErrors, but EndPrint receives the exception
                // in both cases.
                if (ShowPrintErrors)
                    MessageBoxEx.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Tiparire raport", MessageBoxButtonsEx.Accept, System.Drawing.SystemIcons.Error);

                CRPrintEventArgs ePArgs = new CRPrintEventArgs();
                ePArgs.Exception = ex;
                OnEndPrint(this, ePArgs);
            }
        }

        /// <summary>
        /// Asks for a target file, then exports the current report there in the format of the
        /// chosen filter. FilterIndex is 1-based and follows the order of the entries in the filter
        /// string.
        /// </summary>
        void ExportButtonClick(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.AutoUpgradeEnabled = true;
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.Filter = "Adobe Acorbat Files (*.pdf)|*.pdf|Microsoft Excel (*.xls)|*.xls|Crystal Reports (*.rpt)|*.rpt|Microsoft Word (*.doc)|*.doc|Rich Text Format(*.rtf)|*.rtf|HTML(*.htm)|*.htm";
            saveFileDialog.DefaultExt = ".pdf";
            saveFileDialog.Title = "Export raport";
            DialogResult dialogRs = saveFileDialog.ShowDialog();

            if (dialogRs != DialogResult.OK)
                return;

            String saveDocPath = saveFileDialog.FileName;
            ReportDocument rpt = this.GetReportDocument();
            if (rpt == null)
                return;

            ExportOptions exportOptions = rpt.ExportOptions;
            exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;

            // Excel options are the starting value. The cases that create their own options
            // replace it, while the Crystal Reports case keeps it.
            ExportFormatOptions _exportFormatOptions = ExportOptions.CreateExcelFormatOptions();

            DiskFileDestinationOptions _diskFileDestinationOptions = new DiskFileDestinationOptions();
            _diskFileDestinationOptions.DiskFileName = saveDocPath;
            exportOptions.DestinationOptions = _diskFileDestinationOptions;

            switch (saveFileDialog.FilterIndex)
            {
                case 1://PDF
                    _exportFormatOptions = ExportOptions.CreatePdfRtfWordFormatOptions();
                    ((PdfRtfWordFormatOptions)_exportFormatOptions).UsePageRange = false;
                    exportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                    break;
                case 2:// Excel
                    _exportFormatOptions = ExportOptions.CreateExcelFormatOptions();
                    ((ExcelFormatOptions)_exportFormatOptions).ExcelUseConstantColumnWidth = true;
                    exportOptions.ExportFormatType = ExportFormatType.Excel;
                    break;
                case 3:				// Crystal Reports
                    exportOptions.ExportFormatType = ExportFormatType.CrystalReport;
                    break;
                case 4:				// Word
                    _exportFormatOptions = ExportOptions.CreatePdfRtfWordFormatOptions();
                    ((PdfRtfWordFormatOptions)_exportFormatOptions).UsePageRange = false;
                    exportOptions.ExportFormatType = ExportFormatType.WordForWindows;
                    break;
                case 5:				// Rich text
                    _exportFormatOptions = ExportOptions.CreatePdfRtfWordFormatOptions();
                    ((PdfRtfWordFormatOptions)_exportFormatOptions).UsePageRange = false;
                    exportOptions.ExportFormatType = ExportFormatType.RichText;
                    break;
                // HTML export gets the file's directory as its base folder and the full path as
                // its file name.
                case 6:				// Html
                    _exportFormatOptions = ExportOptions.CreateHTMLFormatOptions();
                    ((HTMLFormatOptions)_exportFormatOptions).UsePageRange = false;
                    ((HTMLFormatOptions)_exportFormatOptions).HTMLBaseFolderName = System.IO.Path.GetDirectoryName(saveDocPath);
                    ((HTMLFormatOptions)_exportFormatOptions).HTMLFileName = saveDocPath;
                    exportOptions.ExportFormatType = ExportFormatType.HTML32;
                    break;

            }

            exportOptions.FormatOptions = _exportFormatOptions;

            try
            {
                // The dialog is disposed before exporting; its FileName has already been copied
                // into saveDocPath.
                saveFileDialog.Dispose();
                rpt.Export(exportOptions);
                MessageBoxEx.Show("Exportul a fost realizat cu succes!" + Environment.NewLine + "Fisierul se numeste " + saveDocPath, "Export", System.Drawing.SystemIcons.Information);
            }
            catch (Exception ex) { MessageBoxEx.Show(ex.Message, "Crystal reports export", MessageBoxButtonsEx.Accept, System.Drawing.SystemIcons.Error); }

        }

        #region InitializeComponent

        /// <summary>
        /// Applies the display defaults that the constructor sets again, plus the name, the initial
        /// 388 by 280 size and a 400-wide tool panel, all inside a suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CrystalReportViewerEx
            // 
            this.Name ="CrystalReportViewerEx";
            this.ShowCloseButton = false;
            this.ShowCopyButton = false;
            this.ShowGroupTreeButton = false;
            this.ShowLogo = false;
            this.ShowParameterPanelButton = false;
            this.ShowRefreshButton = false;
            this.Size = new System.Drawing.Size(388, 280);
            this.ToolPanelView =  CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            this.ToolPanelWidth = 400;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
