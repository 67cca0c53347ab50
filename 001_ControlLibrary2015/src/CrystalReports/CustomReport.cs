using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Linq;
using ControlLibrary2015;

namespace ControlLibrary2015.CrystalReports
{
    /// <summary>
    /// Classe de baza pentru orice raport
    /// </summary>
    public class CustomReport
    {

        #region Atribute

        private PrintAction _printAction = PrintAction.PrintToPreview;
        protected PrintAction PrintAction { get { return _printAction; } set { _printAction = value; } }
        private Dictionary<string, Dictionary<string, ReportSection>> _sectionSettings = new Dictionary<string, Dictionary<string, ReportSection>>();
        /// <summary>
        /// Dictionary-ul where se salveaza setarile pe sectiuni
        /// </summary>
        protected Dictionary<string, Dictionary<string, ReportSection>> SectionSettings { get { return _sectionSettings; } }
        private Dictionary<string, ReportField> _fieldSettings = new Dictionary<string, ReportField>();
        public Dictionary<string, ReportField> FieldSettings { get { return _fieldSettings; } }
        private Dictionary<string, object> _parameters;
        private Dictionary<string, DataTable> _dataSources;
        /// <summary>
        /// Numarul pagini pe care se va tiparii
        /// </summary>
        private int _pageCount = 1;
        /// <summary>
        /// Numele raportului
        /// </summary>
        private string _reportName = "";
        /// <summary>
        /// Offset-ul pentru tiparire
        /// </summary>
        private int _topOffSet = 0;
        /// <summary>
        /// Date pentru tiparire
        /// </summary>
        private List<DataRow> _dtDetails;
        /// <summary>
        /// Setari raport
        /// </summary>
        private List<ReportSetting> _settings = new List<ReportSetting>();
        /// <summary>
        /// DataSet-ul in care se salveaza datele de setari ale raportului
        /// </summary>
        private DataTable _dtSetari;
        /// <summary>
        /// Print Document principal pentru tiparire
        /// </summary>
        private System.Drawing.Printing.PrintDocument _pd;

        internal PrintPageEventArgs _printEventArgs;

        private string _lastSectionName;
        private int _lastPrintedSectionHeight = 0;
        private int currentRowPosition = 0;
        private RectangleF printableArea;

        #endregion

        #region Constructor
        /// <summary>
        /// Creeaza raportul si documentul de tiparire
        /// </summary>
        public CustomReport(string reportName)
        {
            _reportName = reportName;
            _pd = new System.Drawing.Printing.PrintDocument();
            _pd.BeginPrint += new PrintEventHandler(_pd_BeginPrint);
            _pd.PrintPage += new PrintPageEventHandler(_pd_PrintPage);
            PrintBordersAroundFields = false;
            PrintPageMargins = true;
        }
        #endregion

        #region Proprietati
        public bool PrintTextFieldsOnEveryRow { get; set; } = false;
        /// <summary>
        /// Variabila to see if something has changed
        /// </summary>
        public bool HasChanges { get; set; }
        /// <summary>
        /// Numele raportului pe baza caruia se salveaza setarile
        /// </summary>
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        /// <summary>
        /// Date pentru randurile raportului
        /// </summary>
        public List<DataRow> Details
        {
            get { return _dtDetails; }
            set { _dtDetails = value; }
        }

        /// <summary>
        /// Setarile pentru raport
        /// </summary>
        public List<ReportSetting> Settings
        {
            get { if (_settings == null) _settings = new List<ReportSetting>(); return _settings; }
            set { _settings = value; InitSectionSettings(); }
        }

        /// <summary>
        /// Incarca setarile raportului
        /// </summary>
        public virtual void LoadSettings(string reportName = null)
        {
        }

        /// <summary>
        /// Parametri ajutatori pentru raport
        /// </summary>
        public Dictionary<string, object> Parameters { get { if (_parameters == null) _parameters = new Dictionary<string, object>(); return _parameters; } set { _parameters = value; } }
        /// <summary>
        /// Surse de date pentru campurile raportului
        /// </summary>
        public Dictionary<string, DataTable> DataSources { get { if (_dataSources == null) _dataSources = new Dictionary<string, DataTable>(); return _dataSources; } set { _dataSources = value; } }
        /// <summary>
        /// Numarul de pagini pe care se va produce raportul
        /// </summary>
        public int PageCount { get { return _pageCount; } set { _pageCount = value; } }
        private int currentRowPrintHeight;
        /// <summary>
        /// Inaltimea randului curat in curs de tiparire pe pagina curenta
        /// </summary>
        public int CurrentRowPrintHeight { get { return currentRowPrintHeight; } }
        protected int TopOffSet
        {
            get { return _topOffSet; }
            set { _topOffSet = value; }
        }

        protected int CurrentRowPosition
        { get { return currentRowPosition; } }

        /// <summary>
        /// Printuyeste margionile paginii de printare
        /// </summary>
        public bool PrintPageMargins { get; set; } = true;
        /// <summary>
        /// Printeaza borderul in jurul obiectelor vizuale tiparite
        /// </summary>
        public bool PrintBordersAroundFields { get; set; } = false;
        /// <summary>
        /// Numele printerului pe care se face tiparirea
        /// </summary>
        public string PrinterName
        {
            get { return _pd.PrinterSettings.PrinterName; }
            set
            {
                _pd.PrinterSettings.PrinterName = value;
                _pd.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            }
        }
        public PrintDocument PrintDocument
        {
            get { return _pd; }
        }
        #endregion

        #region Evenimente
        public event EventHandler AfterRowPrint;
        private void OnAfterRowPrint(object sender, EventArgs e)
        {
            if (AfterRowPrint != null)
                AfterRowPrint(null, e);
        }

        #endregion

        #region initializari Raport si obiect PrintDocument
        /// <summary>
        /// Initializarile necesare pentru tiparirea raportului
        /// </summary>
        private void InitReportPrintSettings()
        {
            // Captured once on the first page and reused for every page-fit check and for the
            // preview margin rectangle.
            this.printableArea = _printEventArgs.PageSettings.PrintableArea;
            // Mono leaves PrintableArea empty; there the whole page counts.
            if (this.printableArea.IsEmpty)
                this.printableArea = _printEventArgs.PageBounds;

            // Zero margins so field coordinates are measured from the page origin;
            // PrintPageEventArgs.PageSettings is replaced with the same zero margins.
            _printEventArgs.PageSettings.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            _printEventArgs.PageSettings.Margins = _printEventArgs.PageSettings.PrinterSettings.DefaultPageSettings.Margins;
        }

        /// <summary>
        /// Initializeaza colectia cu setarile pentru sectiuni
        /// </summary>
        protected virtual void InitSectionSettings()
        {
            // Both dictionaries are rebuilt from Settings, so assigning Settings discards any
            // per-section state such as Printed or Brush.
            _sectionSettings.Clear();
            _fieldSettings.Clear();
            #region Load Settings
            //load sections ordered by Y
            foreach (ReportSetting report in Settings.Where(s => s.Type == "SECTION" && !s.SectionType.IsNullOrEmptyEx()).OrderBy(s => s.Y))
            {
                // Sections are added in ascending Y order, so SectionIndex reflects vertical
                // position within each section type and dictionary enumeration follows that order.
                ReportSection rs = new ReportSection(report);
                rs.FieldName = rs.FieldName.ToLower();
                if (!_sectionSettings.ContainsKey(rs.SectionType))
                {
                    _sectionSettings.Add(rs.SectionType, new Dictionary<string, ReportSection>());
                }
                // A second section with the same type and lower-cased name throws on Add.
                _sectionSettings[rs.SectionType].Add(rs.FieldName, rs);
                _sectionSettings[rs.SectionType][rs.FieldName].SectionHeight = rs.Height;
                _sectionSettings[rs.SectionType][rs.FieldName].SectionIndex = _sectionSettings[rs.SectionType].Count - 1;
                _sectionSettings[rs.SectionType][rs.FieldName].Printed = false;
            }
            //set order of sections
            foreach (ReportSetting setting in Settings.Where(s => !s.SectionType.IsNullOrEmptyEx()))
            {
                if (_sectionSettings.ContainsKey(setting.SectionType))
                {
                    if (_sectionSettings[setting.SectionType].ContainsKey(setting.SectionName.ToLower()))
                    {
                        // Copies the section index onto every setting of that section so fields
                        // can be sorted by section first; settings whose section is unknown keep
                        // their existing SectionOrder.
                        setting.SectionOrder = _sectionSettings[setting.SectionType][setting.SectionName.ToLower()].SectionIndex;
                    }
                }
            }
            //load fields ordered by SectionOrder, Y and X
            foreach (ReportSetting report in Settings.Where(s => s.Type == "FIELD" && !s.SectionType.IsNullOrEmptyEx()).OrderBy(s => s.SectionOrder).ThenBy(s => s.Y).ThenBy(s => s.X))
            {
                ReportField rf = new ReportField(report);
                // Parameter field names keep their case because they stay as configured; all other
                // field names are lower-cased to match the lower-cased section keys.
                if (rf.ReportFieldKind != ReportFieldKind.Parameter) //DataFields are case insensitive
                    rf.FieldName = rf.FieldName.ToLower();
                // The field's SectionType must match exactly and its SectionName, in lower case,
                // must name a loaded section, otherwise the lookup throws; a field name repeated
                // anywhere in the report throws on the second Add.
                rf.SectionName = rf.SectionName.ToLower();
                _sectionSettings[rf.SectionType][rf.SectionName].FieldSettings.Add(rf.FieldName, rf);
                _fieldSettings.Add(rf.FieldName, rf);
            }
            #endregion
        }

        /// <summary>
        /// Actiuni pentru inceputul printarii raportului
        /// </summary>
        private void _pd_BeginPrint(object sender, PrintEventArgs e)
        {
            //initializeaza variabilele reportului
            PageCount = 1;
            // Resets paging state so a report printed again, for example after preview, starts at
            // the first detail row at the top of the page.
            currentRowPosition = 0;
            _printAction = e.PrintAction;
            TopOffSet = 0;
            // Settings are only built lazily here when nothing was loaded; if Settings was
            // assigned they are already built.
            if (SectionSettings.Count == 0)
                InitSectionSettings();


            foreach (KeyValuePair<string, Dictionary<string, ReportSection>> section in this.SectionSettings)
            {
                foreach (KeyValuePair<string, ReportSection> rs in section.Value)
                {
                    // Clears the per-run Printed flags so header and footer sections and fields
                    // print again on a new run.
                    rs.Value.Printed = false;
                    foreach (KeyValuePair<string, ReportField> field in rs.Value.FieldSettings)
                    {
                        field.Value.Printed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Tipareste campurile in raport
        /// </summary>
        private void _pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Mono's printer graphics places text in points, not in page units, so under Mono each
            // page is drawn on a 300 dpi bitmap that is then printed.
            if (Type.GetType("Mono.Runtime") != null && !(sender is Bitmap))
            {
                using (Bitmap pagina = new Bitmap(e.PageBounds.Width * 3, e.PageBounds.Height * 3))
                {
                    pagina.SetResolution(100, 100);
                    using (Graphics g = Graphics.FromImage(pagina))
                    {
                        g.ScaleTransform(3, 3);
                        PrintPageEventArgs paginaEventArgs = new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings);
                        _pd_PrintPage(pagina, paginaEventArgs);
                        e.HasMorePages = paginaEventArgs.HasMorePages;
                    }
                    e.Graphics.DrawImage(pagina, 0f, 0f, e.PageBounds.Width, e.PageBounds.Height);
                }
                return;
            }
            _printEventArgs = e;
            // PageCount is incremented whenever a page break is requested, so printable-area
            // initialization happens only on the first page.
            if (this.PageCount == 1)
                InitReportPrintSettings();
            TiparesteRaport();
        }


        #endregion

        #region Functii Auxiliare
        /// <summary>
        /// Tipareste raportul
        /// </summary>
        protected void TiparesteRaport()
        {
            // Sections print in fixed order header, details, footer; as soon as one requests
            // another page, the rest wait for the next PrintPage call, which resumes from the
            // Printed flags and currentRowPosition.
            TiparesteSectiune("header");
            if (_printEventArgs.HasMorePages)
            {
                this.PrintPageMarginsPreview();
                return;
            }
            TiparesteSectiune("details");
            if (_printEventArgs.HasMorePages)
            {
                this.PrintPageMarginsPreview();
                return;
            }

            TiparesteSectiune("footer");
            // On the last page the preview rectangle ends under the last printed section instead
            // of at the page bottom.
            this.PrintPageMarginsPreview(!_printEventArgs.HasMorePages);
        }

        private void PrintPageMarginsPreview(Boolean lastPage = false)
        {
            if ((this.PrintAction == PrintAction.PrintToPreview) && (this.PrintPageMargins))
            {
                if (lastPage)
                    _printEventArgs.Graphics.DrawRectangle(Pens.Red, 0.1f, 0.1f, printableArea.Width, this.TopOffSet + _lastPrintedSectionHeight - 0.1f);
                else
                    _printEventArgs.Graphics.DrawRectangle(Pens.Red, 0.1f, 0.1f, printableArea.Width, printableArea.Height - printableArea.Y - 0.1f);
            }
        }

        PrintFieldEventArgs _printFieldEventArgs = null;
        /// <summary>
        /// Tipareste o anumita sectiune
        /// </summary>
        protected void TiparesteSectiune(string sectiune)
        {
            //nu exista sectiunea curenta in configurare
            if (!this.SectionSettings.ContainsKey(sectiune))
                return;
            //sectiunea exista in configurari
            if (sectiune != "details")
            {
                #region Before check of "supress" actions from sections and fields
                foreach (KeyValuePair<string, ReportSection> section in this._sectionSettings[sectiune])
                {
                    if (!section.Value.Printed)
                    {
                        // Reset to the configured height before fields may grow it in
                        // PrepareFieldForPrint.
                        section.Value.SectionHeight = section.Value.Height;
                        section.Value.Supress = false;

                        // Shared field: PrepareFieldForPrint reads its Cancel flag, so it must be
                        // set before the fields are prepared.
                        _printFieldEventArgs = new PrintFieldEventArgs { Cancel = false, PrintPageEventArgs = _printEventArgs, ReportField = null };
                        section.Value.OnBeforeRowSectionPrint(_printFieldEventArgs);
                        if (_printFieldEventArgs.Cancel)
                        {
                            section.Value.Supress = true; continue;
                        }
                        section.Value.Brush = _printFieldEventArgs.Brush;
                        foreach (KeyValuePair<string, ReportField> field in section.Value.FieldSettings)
                        {
                            if ((!field.Value.Printed) && (!field.Value.Supress))
                            {
                                PrepareFieldForPrint(field.Value, null);
                            }
                        }
                        // A negative TopOffSet is left over from a section split across pages;
                        // shrinking the section height by it accounts for the part already
                        // printed.
                        if (TopOffSet < 0)
                            section.Value.SectionHeight += TopOffSet;
                    }
                }
                #endregion
                #region Tipareste Campurile
                foreach (KeyValuePair<string, ReportSection> section in this.SectionSettings[sectiune])
                {
                    if ((!section.Value.Printed) && (!section.Value.Supress))
                    {
                        _lastSectionName = section.Key;
                        _lastPrintedSectionHeight = 0;
                        foreach (KeyValuePair<string, ReportField> field in section.Value.FieldSettings)
                        {
                            if ((!field.Value.Printed) && (!field.Value.Supress))
                            {
                                //verifica daca textul se mai incadreaza in zona de tiparire 
                                if (printableArea.Height < TopOffSet + field.Value.Top + field.Value.PrintHeight + printableArea.Y)
                                {
                                    // Negative offset makes the remaining fields of this section
                                    // print as if shifted up by the breaking field's Top, so it
                                    // continues at the top of the next page.
                                    TopOffSet = -field.Value.Top;
                                    _printEventArgs.HasMorePages = true;
                                    _pageCount++;
                                    return;
                                }

                                TiparesteCamp(field.Value, null);
                            }
                        }
                        // After a split section the offset restarts at the top; otherwise the next
                        // section starts under this one.
                        if (TopOffSet < 0)
                            TopOffSet = 0;
                        else
                            TopOffSet += _lastPrintedSectionHeight;
                        section.Value.Printed = true;
                        section.Value.OnAfterRowSectionPrint(new PrintFieldEventArgs { Cancel = false, PrintPageEventArgs = _printEventArgs, ReportField = null });

                    }
                }
                #endregion
            }
            else//sectiunea curenta este de tip details
            {
                // ElementAt(0) throws if the details section type has no sections; Details must
                // not be null here.
                _lastSectionName = SectionSettings[sectiune].ElementAt(0).Key;
                while (currentRowPosition < Details.Count)
                {

                    currentRowPrintHeight = 0;

                    this._lastSectionName = SectionSettings[sectiune].ElementAt(0).Key;
                    #region Initializeaza setarile campurilor de tipar
                    foreach (KeyValuePair<string, ReportSection> section in this._sectionSettings[sectiune])
                    {
                        section.Value.SectionHeight = section.Value.Height;
                        // Details sections repeat per row, so Printed is cleared every row unlike
                        // header and footer.
                        section.Value.Printed = false;
                        section.Value.Supress = false;

                        _printFieldEventArgs = new PrintFieldEventArgs { Cancel = false, PrintPageEventArgs = _printEventArgs, ReportField = null };
                        section.Value.OnBeforeRowSectionPrint(_printFieldEventArgs);
                        if (_printFieldEventArgs.Cancel)
                        {
                            section.Value.Supress = true;
                            continue;
                        }
                        section.Value.Brush = _printFieldEventArgs.Brush;
                        foreach (KeyValuePair<string, ReportField> field in section.Value.FieldSettings)
                        {
                            if (!field.Value.Supress)
                            {
                                // Prepares every non-suppressed field for the current row, growing
                                // SectionHeight to fit the text.
                                PrepareFieldForPrint(field.Value, Details[currentRowPosition]);
                            }
                        }
                    }
                    #endregion

                    #region Calculeaza inaltimea totala a randului curat in curs de tiparire si verifica daca se incadreaza  la limita paginii
                    //calculeaza inaltimea randului curent
                    foreach (KeyValuePair<string, ReportSection> section in this._sectionSettings[sectiune])
                    {
                        // Row height is the sum of all non-suppressed details sections after
                        // growth, so a row is never split across pages.
                        if (!section.Value.Supress)
                            currentRowPrintHeight += section.Value.SectionHeight;
                    }
                    //verifica daca se incadreaza in pagina pana la limita de sus
                    if (TopOffSet > 0 && printableArea.Height < TopOffSet + currentRowPrintHeight + printableArea.Y)
                    {//daca nu se incadreaza
                        // The row is not consumed; currentRowPosition stays unchanged so the same
                        // row prints first on the next page.
                        TopOffSet = 0;
                        _printEventArgs.HasMorePages = true;
                        _pageCount++;
                        return;
                    }
                    #endregion

                    #region Tipareste Randul Curent
                    foreach (KeyValuePair<string, ReportSection> section in this.SectionSettings[sectiune])
                    {
                        if (!section.Value.Supress)
                        {
                            _lastSectionName = section.Key;
                            _lastPrintedSectionHeight = 0;
                            #region Tipareste Campurile
                            //tiparesc campurile cu pozitionarea inceputului de randul curent
                            foreach (KeyValuePair<string, ReportField> field in section.Value.FieldSettings)
                            {
                                if (!field.Value.Supress)
                                {
                                    TiparesteCamp(field.Value, this.Details[currentRowPosition]);
                                }
                            }
                            // Advances by the height recorded from the last field of this section
                            // for the next section or row.
                            TopOffSet += _lastPrintedSectionHeight;
                            section.Value.OnAfterRowSectionPrint(new PrintFieldEventArgs { Cancel = false, PrintPageEventArgs = _printEventArgs, ReportField = null });
                            #endregion
                        }
                    }
                    #endregion
                    // The row counts as done only after all its sections are drawn.
                    currentRowPosition++;
                    if (_printEventArgs.HasMorePages)
                        return;
                    else
                        this.OnAfterRowPrint(null, null);
                }

            }
        }

        protected virtual void PrepareFieldForPrint(ReportField rField, DataRow dataRow)
        {
            // Fields inherit the brush chosen for their section in OnBeforeRowSectionPrint.
            rField.Brush = _sectionSettings[rField.SectionType][rField.SectionName].Brush;
            rField.PrintHeight = rField.Height;
            rField.Printed = false;
            #region Initializeaza valoare campului
            // Skips value loading when the section-level event was cancelled; _printFieldEventArgs
            // is the instance set by the caller.
            if (!this._printFieldEventArgs.Cancel)
                switch (rField.ReportFieldKind)
                {
                    case ReportFieldKind.DataBaseField:
                        try
                        {
                            if (rField.DataSourceName != string.Empty)
                            {
                                // Lookup tables always use their first row; a missing table, row
                                // or column leaves the text empty through the catch.
                                rField.Text = DataSources[rField.DataSourceName].Rows[0][rField.DataSource].ToString();
                                rField.Value = DataSources[rField.DataSourceName].Rows[0][rField.DataSource];
                            }
                            else
                            {
                                // Reads from currentRowPosition, not the dataRow argument; in
                                // header and footer this is whatever row the position currently
                                // points at.
                                rField.Text = Details[currentRowPosition][rField.DataSource].ToString();
                                rField.Value = Details[currentRowPosition][rField.DataSource];
                            }
                        }
                        catch
                        { rField.Text = ""; }
                        break;
                    case ReportFieldKind.Parameter:
                        if (Parameters.ContainsKey(rField.DataSource))
                        {
                            rField.Text = Parameters[rField.DataSource].ToString();
                        }
                        else
                            return;
                        break;
                    case ReportFieldKind.Function:
                        // Field data sources are compared in lower case, so configured function
                        // names must be stored lower-cased.
                        if (rField.DataSource == "PrintDate".ToLower())
                        {
                            rField.Text = DateTime.Now.ToString("dd.MM.yyyy");
                        }
                        else if (rField.DataSource == "PrintTime".ToLower())
                        {
                            rField.Text = DateTime.Now.ToString("HH:mm:ss");
                        }
                        break;
                    case ReportFieldKind.Picture:
                        return;
                    case ReportFieldKind.Line:
                        return;
                    case ReportFieldKind.Box:
                        return;
                    default:
                        return;
                }
            _printFieldEventArgs = new PrintFieldEventArgs { Cancel = false, PrintPageEventArgs = _printEventArgs, ReportField = rField, Brush = rField.Brush };
            rField.Printed = false;
            rField.OnBeforeFieldPrint(_printFieldEventArgs);
            if (_printFieldEventArgs.Cancel)
            {
                _printFieldEventArgs.Cancel = false;
                return;
            }
            // Empty text leaves PrintHeight at the configured height and does not grow the
            // section.
            if (rField.Text == string.Empty)
                return;
            rField.Brush = _printFieldEventArgs.Brush;
            #endregion
            #region Rezolva format pentru Numar zecimale
            if (rField.AllowNumarZecimale)
                rField.CustomStringFormat = "N" + rField.NumarZecimale.ToString();
            if ((rField.Value != null) && (rField.CustomStringFormat != string.Empty))
                rField.Text = string.Format("{0:" + rField.CustomStringFormat + "}", rField.Value);
            #endregion

            #region Initializeaza inaltimea campului pe baza inaltimii textului in curs de tiparire
            SizeF preSize = _printEventArgs.Graphics.MeasureString(rField.Text, rField.Font, rField.Width, rField.StringFormat);
            // Fields only grow, never shrink below the configured Height; the section grows to
            // contain the field bottom.
            rField.PrintHeight = Math.Max(rField.Height, (int)preSize.Height);
            _sectionSettings[rField.SectionType][rField.SectionName].SectionHeight = Math.Max(_sectionSettings[rField.SectionType][rField.SectionName].SectionHeight, rField.Top + rField.PrintHeight);
            #endregion

        }

        /// <summary>
        /// Tipareste un camp anume
        /// </summary>
        /// <param name="rField">Field-ul specificat pentru raport</param>
        protected void TiparesteCamp(ReportField rField, DataRow dataRow)
        {
            RectangleF pr_rect = new RectangleF(rField.Left, rField.Top + TopOffSet, rField.Width, rField.PrintHeight);
            //la fiecare camp verific inaltimea inigiala a sectiunii
            //este posibil ca aceasta sa fi fost modificata in eventul OnBeforeFieldPrint
            //pentru a se putea ajusta inaltimea sectiunii in functie de inaltimea campurilor
            //in cazul in care sectiunile sunt pe durata a mai multor pagini
            this._lastPrintedSectionHeight = this._sectionSettings[rField.SectionType][this._lastSectionName].SectionHeight;

            // Printed fields are still framed below; a field's growth moves what follows only
            // through SectionHeight.
            if (!rField.Printed) //daca nu se printeaza repetat pe fiecare rand al documentului (footer, header, etc)
            {
                #region Tiparesc textul sau imaginea
                switch (rField.ReportFieldKind)
                {
                    //Tiparesc imaginea indiferent daca este vorba de caclulul indiferent, sau field care vine din date
                    case ReportFieldKind.Picture:
                        if (rField.Image != null)
                        {
                            this._printEventArgs.Graphics.DrawImage(rField.Image, rField.Left, rField.Top + TopOffSet, rField.Width, rField.PrintHeight);
                        }
                        break;
                    case ReportFieldKind.Line:
                        _printEventArgs.Graphics.DrawLine(Pens.Black, rField.Left, TopOffSet + rField.Top, rField.Left + rField.Width, TopOffSet + rField.Top);
                        break;
                    case ReportFieldKind.Box:
                        _printEventArgs.Graphics.DrawRectangle(Pens.Black, rField.Left, rField.Top + TopOffSet, rField.Width, rField.PrintHeight);
                        break;
                    default:
                        //daca este string si nu este gol output-ul
                        if (!Functions.IsNullOrEmptyEx(rField.Text))
                        {
                            _printEventArgs.Graphics.DrawString(rField.Text, rField.Font, rField.Brush, pr_rect, rField.StringFormat);
                        }
                        break;
                }
                #endregion
                // With the flag off, header and footer fields print once per run; details fields
                // are unaffected because their Printed is reset in PrepareFieldForPrint.
                if ((!PrintTextFieldsOnEveryRow))
                {
                    rField.Printed = true;
                }
            }
            #region Preview pentru margini
            if ((this.PrintAction == PrintAction.PrintToPreview) && (this.PrintBordersAroundFields))
            {
                _printEventArgs.Graphics.DrawRectangle(Pens.Red, Rectangle.Round(pr_rect));
            }
            #endregion
        }
        #endregion

        public static bool ShowConfigWindowsOnError = true;
    }

    /// <summary>
    /// Clasa para la setarile din raport
    /// </summary>
    public class ReportSetting
    {
        /// <summary>
        /// Id <br />
        /// 1:Report
        /// 1XXXXXXXX:Bordero
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Raport Id-ul tipului
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string ReportType { get; set; } = "";
        /// <summary>
        /// Numele raportului
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string ReportName { get; set; } = "";
        /// <summary>
        /// Numele campului ca Key in Report
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string FieldName { get; set; } = "";
        /// <summary>
        /// Informatii despre camp
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string FieldInfo { get; set; } = "";
        /// <summary>
        /// Textul care va aparea in Report
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string Text { get; set; } = "";
        /// <summary>
        /// Inaltimea campului
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// Latimea campului
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Centrarea textului campului TextAlign
        /// <para>Left,Right,Center</para>
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string TextAlign { get; set; } = "";
        /// <summary>
        /// Font-ul textului
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string TextFont { get; set; } = "";
        /// <summary>
        /// Imaginea ca byte[]
        /// </summary>
        public byte[] Image { get; set; }
        /// <summary>
        /// Tipul: SECTION, FIELD
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string Type { get; set; } = "";
        /// <summary>
        /// Pozitia pornind de la stanga a reportului
        /// </summary>
        public int X { get; set; }
        /// <summary>
        /// Pozitia pornind de la sus a reportului
        /// </summary>
        public int Y { get; set; }
        /// <summary>
        /// Field Kind
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string FieldKind { get; set; } = "";
        /// <summary>
        /// Datasource Name
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string DatasourceName { get; set; } = "";
        /// <summary>
        /// Datasource
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string Datasource { get; set; } = "";
        /// <summary>
        /// Surpresed rendering on this field
        /// </summary>
        public bool Supress { get; set; }
        /// <summary>
        /// Numele sectiunii careia ii apartine field-ul
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string SectionName { get; set; } = "";
        /// <summary>
        /// Tipul sectiunii header,details,footer
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string SectionType { get; set; } = "";
        /// <summary>
        /// Custom Format pentru campurile care nu sunt de tip string
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string CustomFormat { get; set; } = "";
        /// <summary>
        /// Numar Zecimale
        /// </summary>
        public int DecimalPlaces { get; set; }
        /// <summary>
        /// Order
        /// </summary>
        public int SectionOrder { get; set; }
        public ReportSetting() { }
    }
}
