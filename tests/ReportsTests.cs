/*
 * Tests the CustomReport print engine, its PrintPreviewControlEx preview, the Reper marker control
 * and CrystalReportViewerEx, with the forms driven through the Ui helper. Report builds a fixed
 * layout: a header, 100 detail rows and a footer. Preview runs the PrintDocument through a
 * PreviewPrintController, so every report event fires and nothing reaches a printer. Tests that
 * really print then poll ~/PDF through AssertPrinted for a finished file with the expected page
 * count. Modal dialogs opened by a print or an export are answered by the timer from Answer, with
 * Click pressing a button by its caption. The xUnit "UI" collection keeps these tests from running
 * in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.CrystalReports;
using ControlLibrary2015.Helpers;
using ControlLibrary2015.UserControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The custom report, its preview, the report markers and the Crystal viewer on the stand-in.
    /// Printing needs the CUPS queue "PDF" that .ci/run sets up.
    /// </summary>
    [Collection("UI")]
    public class ReportsTests
    {
        /// <summary>
        /// Builds one layout entry. The section name picks SectionType: "antet" gives "header",
        /// "rand" gives "details" and anything else, such as "subsol", gives "footer". Every
        /// optional text argument defaults to an empty string.
        /// </summary>
        private static ReportSetting S(string type, string name, string section, int x, int y, int w, int h,
            string kind = "", string source = "", string text = "", string align = "", string format = "", string sourceName = "")
        {
            return new ReportSetting { Type = type, FieldName = name, SectionType = section == "antet" ? "header" : section == "rand" ? "details" : "footer",
                SectionName = section, X = x, Y = y, Width = w, Height = h, FieldKind = kind, Datasource = source, Text = text,
                TextAlign = align, CustomFormat = format, DatasourceName = sourceName };
        }

        /// <summary>A header, 100 detail rows (nr, denumire, valoare = nr * 1.5) and a footer.</summary>
        private static CustomReport Report()
        {
            CustomReport report = new CustomReport("test");
            // The three SECTION entries set the header at y 0 with height 60, the details at y 70
            // with height 30 and the footer at y 100. The fields cover the kinds under test: a
            // Parameter, a Function with a source ("printdate"), a Function without one, a
            // DataBaseField of the detail rows, a DataBaseField of the named source "Tarife", and
            // a Line.
            report.Settings = new List<ReportSetting>
            {
                S("SECTION", "antet", "antet", 0, 0, 800, 60),
                S("SECTION", "rand", "rand", 0, 70, 800, 30),
                S("SECTION", "subsol", "subsol", 0, 100, 800, 30),
                S("FIELD", "titlu", "antet", 40, 10, 500, 30, "Parameter", "titlu"),
                S("FIELD", "data", "antet", 560, 10, 200, 20, "Function", "printdate", "", "Right"),
                S("FIELD", "tarif", "antet", 560, 30, 200, 20, "DataBaseField", "valoare", "", "Right", "", "Tarife"),
                S("FIELD", "nr", "rand", 40, 0, 60, 20, "DataBaseField", "nr", "", "Right"),
                S("FIELD", "denumire", "rand", 120, 0, 400, 20, "DataBaseField", "denumire"),
                S("FIELD", "valoare", "rand", 540, 0, 150, 20, "DataBaseField", "valoare", "", "Right", "N2"),
                S("FIELD", "linie", "subsol", 40, 5, 650, 1, "Line"),
                S("FIELD", "final", "subsol", 40, 10, 400, 20, "Function", "", "Sfarsit raport"),
            };
            // Valoare is i * 1.5m, so row 67 holds 100.5 and is the first above 100, and row 100
            // holds 150.
            DataTable table = new DataTable();
            table.Columns.Add("nr", typeof(int));
            table.Columns.Add("denumire");
            table.Columns.Add("valoare", typeof(decimal));
            for (int i = 1; i <= 100; i++)
                table.Rows.Add(i, "Articol " + i, i * 1.5m);
            report.Details = table.Rows.Cast<DataRow>().ToList();
            report.Parameters["titlu"] = "Raport de proba";
            // Clone copies only the columns. The single row (valoare 7.25) is what the "tarif"
            // field reads through its DatasourceName "Tarife".
            DataTable tarife = table.Clone();
            tarife.Rows.Add(0, "tarif", 7.25m);
            report.DataSources["Tarife"] = tarife;
            // "PDF" is the print queue whose output files AssertPrinted reads.
            report.PrinterName = "PDF";
            return report;
        }

        private static void Preview(CustomReport report)
        {
            // PreviewPrintController renders the pages into memory instead of sending them to a
            // printer, so PageCount and the row and field events can be checked without any
            // output.
            report.PrintDocument.PrintController = new PreviewPrintController();
            report.PrintDocument.Print();
        }
        /// <summary>Hands every other visible form (the job's modal dialogs) to the handler, from a timer.</summary>
        private static Timer Answer(Form host, Action<Form> handler)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, and a modal dialog
            // keeps pumping that loop. This is how the handler reaches dialogs opened inside a
            // blocking call such as Print or PerformClick, every 300 ms.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because a handler that clicks a button can close
                // a form and change Application.OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != host && f.Visible).ToList())
                    handler(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>Clicks the dialog's button; other forms (Form_Debug in a Debug build) are left alone.</summary>
        private static bool Click(Form form, string text)
        {
            // Removing "&" lets a mnemonic caption such as "&OK" match "OK". The bool result tells
            // the caller whether this form had such a button, so it can count dialogs that were
            // really answered.
            Button button = Ui.All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            button?.PerformClick();
            return button != null;
        }

        [Fact]
        public void CustomReport_PrintsHeaderAnd100RowsOverSeveralPagesToThePdfPrinter()
        {
            // The start is moved one second back, so a PDF stamped in the same second as the start
            // still passes the LastWriteTime >= start filter.
            DateTime start = DateTime.Now.AddSeconds(-1);
            CustomReport report = Report();
            int rows = 0, values = 0;
            report.AfterRowPrint += (s, e) => rows++;
            // This counts each print of valoare and turns the values above 100 (rows 67 to 100)
            // red. The later Assert.Same shows that the brush set by the handler stays on the
            // field setting.
            report.FieldSettings["valoare"].BeforeFieldPrint += e => { values++; if ((decimal)e.ReportField.Value > 100) e.Brush = Brushes.Red; };

            // A preview first: the print after it starts again at the first row.
            Preview(report);
            // The page count of the preview is saved so the real print can be shown to lay out the
            // same number of pages.
            int previewPages = report.PageCount;
            Assert.Equal(100, rows);
            report.PrintDocument.PrintController = new StandardPrintController();
            report.PrintDocument.Print();

            // 200 = 100 rows from the preview plus 100 from the print. Any other total would mean
            // the second pass did not start again at row 1.
            Assert.Equal(200, rows);
            Assert.True(values >= 200);
            Assert.True(report.PageCount > 1);
            Assert.Equal(previewPages, report.PageCount);
            Assert.Same(Brushes.Red, report.FieldSettings["valoare"].Brush);
            AssertPrinted(start, report.PageCount);
        }

        [Fact]
        public void CustomReport_SectionNamesInCapitals_PrintEveryRow()
        {
            CustomReport report = Report();
            List<ReportSetting> settings = report.Settings;
            // ForEach changes the ReportSetting objects themselves, turning "antet", "rand" and
            // "subsol" into upper case. SectionType was already set from the lower-case names, so
            // only SectionName differs. The list is then assigned back through the Settings
            // setter.
            settings.ForEach(setting => setting.SectionName = setting.SectionName.ToUpper());
            report.Settings = settings;
            int rows = 0;
            report.AfterRowPrint += (s, e) => rows++;
            Preview(report);
            Assert.Equal(100, rows);
        }

        [Fact]
        public void CustomReport_ACancelledFieldLeavesTheNextFieldItsValue()
        {
            CustomReport report = Report();
            // Cancelling nr on every row must not shift values: denumire still receives its own
            // row's text, from "Articol 1" through "Articol 100".
            report.FieldSettings["nr"].BeforeFieldPrint += e => e.Cancel = true;
            List<string> names = new List<string>();
            report.FieldSettings["denumire"].BeforeFieldPrint += e => names.Add(e.ReportField.Text);
            Preview(report);
            Assert.Equal("Articol 1", names.First());
            Assert.Equal("Articol 100", names.Last());
        }

        [Fact]
        public void CustomReport_AGrownHeaderFieldPushesTheRowsDownOnce()
        {
            CustomReport report = Report();
            // Thirty copies of a 16-character phrase make 480 characters, more than the
            // 500-px-wide title prints on one line. The test expects PrintHeight to grow past 50,
            // from the 30 in the layout.
            report.Parameters["titlu"] = string.Concat(Enumerable.Repeat("Raport de proba ", 30));
            int firstRowTop = -1;
            report.FieldSettings["nr"].BeforeFieldPrint += e =>
            {
                // Only the first nr print records the value, because later rows sit lower.
                // TopOffSet is non-public and is read through reflection.
                if (firstRowTop < 0)
                    firstRowTop = (int)typeof(CustomReport).GetProperty("TopOffSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report);
            };
            Preview(report);
            ReportField titlu = report.FieldSettings["titlu"];
            Assert.True(titlu.PrintHeight > 50);
            // The first detail row must start exactly at the bottom of the grown title, Top +
            // PrintHeight, so the extra height is added once and not per row.
            Assert.Equal(titlu.Top + titlu.PrintHeight, firstRowTop);
        }

        /// <summary>cups-pdf writes the job to ~/PDF a moment later: the page counts of the finished PDFs since the start.</summary>
        private static void AssertPrinted(DateTime start, int pageCount)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            int[] pages = new int[0];
            // Polls up to 100 times, 300 ms apart (about 30 s), and stops as soon as a PDF with
            // the expected page count appears. The Sleep in the iterator runs after each pass.
            for (int i = 0; i < 100 && !pages.Contains(pageCount); i++, Thread.Sleep(300))
                pages = !Directory.Exists(folder) ? pages : new DirectoryInfo(folder).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start)
                    .Select(f => File.ReadAllText(f.FullName)).Where(c => c.StartsWith("%PDF") && c.TrimEnd().EndsWith("%%EOF"))
                    .Select(c => Regex.Matches(c, @"/Type\s*/Page[^s]").Count).ToArray();
            // Contains, not Equal, so other PDFs written in the same window do no harm as long as
            // one has the right count.
            Assert.Contains(pageCount, pages);
        }

        [Theory]
        [InlineData("titlu", "Raport de proba")]   // Parameter
        [InlineData("data", "printdate")]          // Function PrintDate
        [InlineData("final", "Sfarsit raport")]    // unknown Function keeps its text
        [InlineData("tarif", "7,25")]              // DataBaseField of a lookup table: its first row
        [InlineData("nr", "100")]                  // DataBaseField of the last detail row
        [InlineData("valoare", "150,00")]          // CustomFormat N2, ro-RO
        [InlineData("valoare3", "150,000")]        // AllowNumarZecimale with NumarZecimale 3
        public void CustomReport_FillsEachFieldKindAndFormat(string field, string expected)
        {
            // ro-RO uses a comma as the decimal separator, which gives the expected "7,25",
            // "150,00" and "150,000". The thread culture is put back in finally so later tests are
            // not affected.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
            try
            {
                CustomReport report = Report();
                // TrimEnd('3') maps "valoare3" to the "valoare" field. No other field name ends in
                // 3.
                ReportField reportField = report.FieldSettings[field.TrimEnd('3')];
                if (field == "valoare3")
                {
                    // The test expects three decimals ("150,000") here even though the layout
                    // gives this field CustomFormat N2.
                    reportField.AllowNumarZecimale = true;
                    reportField.NumarZecimale = 3;
                }
                Preview(report);
                // After the preview each field keeps the text of the last row printed, which is
                // why nr reads "100". "printdate" is compared with today's date in dd.MM.yyyy.
                Assert.Equal(expected == "printdate" ? DateTime.Now.ToString("dd.MM.yyyy") : expected, reportField.Text);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PrintPreviewControlEx_PreviewsTheReportAndACancelledPrintPrintsNothing()
        {
            Ui.Run(() =>
            {
                CustomReport report = Report();
                int passes = 0;
                // Each EndPrint is one finished pass over the document. Rendering the preview must
                // cause exactly one pass.
                report.PrintDocument.EndPrint += (s, e) => passes++;
                using (Form form = new Form { Size = new Size(500, 700) })
                {
                    PrintPreviewControlEx preview = new PrintPreviewControlEx { Dock = DockStyle.Fill, Raport = report };
                    form.Controls.Add(preview);
                    Ui.Show(form);
                    // Pumps messages until the preview's first pass has ended, for up to 100
                    // rounds.
                    for (int i = 0; i < 100 && passes == 0; i++)
                        Ui.Pump();
                    Assert.Equal(1, passes);
                    Assert.True(report.PageCount > 1);
                    // The preview is expected to show every page, stacked in rows.
                    Assert.Equal(report.PageCount, preview.printPreviewControl.Rows);

                    bool asked = false;
                    // Cancelling PrintButtonClicked must stop the print. Because passes stays 1,
                    // no second pass ran. The timer answers any dialog with OK so that a modal
                    // window cannot block preview.Print.
                    preview.PrintButtonClicked += (s, e) => { asked = true; e.Cancel = true; };
                    Timer timer = Answer(form, dialog => Click(dialog, "OK"));
                    preview.Print();
                    // The timer is stopped before the asserts so it cannot press buttons on later
                    // forms. The pump then handles the messages that are still queued.
                    timer.Stop();
                    Ui.Pump();
                    Assert.True(asked);
                    Assert.Equal(1, passes);
                }
            });
        }

        // O.2b: the preview's print button, answered OK, puts the pages on the printer and leaves the preview as it was.
        [Fact]
        public void PrintPreviewControlEx_PrintButtonPrintsAndKeepsThePreview()
        {
            DateTime start = DateTime.Now.AddSeconds(-1);
            CustomReport report = Report();
            Ui.OnForm(new Size(500, 700), form =>
            {
                PrintPreviewControlEx preview = new PrintPreviewControlEx { Dock = DockStyle.Fill, Raport = report };
                form.Controls.Add(preview);
                // Waits until the preview shows as many rows as the report has pages, that is,
                // until layout has finished.
                for (int i = 0; i < 100 && preview.printPreviewControl.Rows != report.PageCount; i++)
                    Ui.Pump();
                List<string> shown = new List<string>();
                // Records each dialog's caption and answers it with OK. A dialog titled "Error"
                // fails the test.
                Timer timer = Answer(form, dialog => { shown.Add(dialog.Text); Click(dialog, "OK"); });
                // The preview is expected to hold exactly one VistaButton, its print button.
                // Single throws if there is none or more than one.
                Ui.All(preview).OfType<Buttons.VistaButton>().Single().PerformClick();
                Ui.Pump();
                timer.Stop();
                Assert.DoesNotContain("Error", shown);
                // The preview still shows every page after printing, so the print did not reset
                // it.
                Assert.Equal(report.PageCount, preview.printPreviewControl.Rows);
            });
            // This runs after OnForm returns, once the form has closed, and waits for the printed
            // PDF.
            AssertPrinted(start, report.PageCount);
        }

        // O.2a: the print button's icon is one of the library's own, so no Debug window opens over the preview.
        [Fact]
        public void PrintPreviewControlEx_OpensNoDebugWindow()
        {
            Ui.OnForm(new Size(500, 700), form =>
            {
                form.Controls.Add(new PrintPreviewControlEx { Dock = DockStyle.Fill, Raport = Report() });
                Ui.Pump();
                // Once the preview has been laid out, no Form_Debug window may be open.
                Assert.Empty(Application.OpenForms.OfType<Forms.Form_Debug>());
            });
        }

        /// <summary>
        /// 1 mm = 1440 / 25.4 ≈ 56.69 twips, so 10 mm ≈ 566.9 → 567 and 2.5 mm ≈ 141.7 → 142. 100
        /// px ↔ 1440 twips means 96 px per inch, and 100 px ≈ 26.46 mm → 26. InlineData passes 10
        /// as a boxed int and 2.5 as a boxed double.
        /// </summary>
        [Theory]
        [InlineData("mm", 10, 567)]
        [InlineData("mm", 2.5, 142)]
        [InlineData("px>twips", 100, 1440)]
        [InlineData("twips>px", 1440, 100)]
        [InlineData("px>mm", 100, 26)]
        public void CRFunctions_ConvertsUnits(string conversion, object value, int expected)
        {
            // The cast on the last branches gives the conditional expression a delegate type,
            // because method groups alone have none.
            Func<object, int> convert = conversion == "mm" ? CRFunctions.GetTwipFromMilimeters
                : conversion == "px>twips" ? CRFunctions.PixelsToTwips
                : conversion == "twips>px" ? (Func<object, int>)CRFunctions.TwipsToPixels : CRFunctions.PixelsToMilimeters;
            Assert.Equal(expected, convert(value));
            // A numeric string and null both give 0, so only numeric objects are converted. 720
            // twips is half of the 1440 twips in an inch.
            Assert.Equal(0, convert("10"));
            Assert.Equal(0, convert(null));
            Assert.Equal(0.5m, CRFunctions.TwipsToInches(720));
        }

        [Fact]
        public void CRFunctions_ConfigureReportSection_FitsTheVisibleObjects()
        {
            // The visible object ends at 100 + 200 = 300 twips. The suppressed one (height 5000)
            // must be ignored when the section is sized.
            ReportClass report = new ReportClass();
            CrystalDecisions.CrystalReports.Engine.Section section = new CrystalDecisions.CrystalReports.Engine.Section();
            section.ReportObjects.Add(new ReportObject { Top = 100, Height = 200 });
            ReportObject hidden = new ReportObject { Top = 0, Height = 5000 };
            hidden.ObjectFormat.EnableSuppress = true;
            section.ReportObjects.Add(hidden);
            report.ReportDefinition.Sections["rand"] = section;
            ReportField field = new ReportField(new ReportSetting { FieldName = "rand", Height = 30 });

            CRFunctions.ConfigureReportSection(report, field);
            // A field height of 30 px is 30 × 14.4 = 432 twips, which is more than 300, so the
            // section takes 432.
            Assert.Equal(432, section.Height);
            field.Height = 10;
            CRFunctions.ConfigureReportSection(report, field);
            // At 10 px (144 twips) the field is shorter than the visible content, so the section
            // fits the bottom of the visible object, 300.
            Assert.Equal(300, section.Height);
        }

        private static ProprietatiReper Panel(Reper reper)
        {
            // Reads the private _proprietatiReper field, the popup property panel, through
            // reflection.
            return (ProprietatiReper)typeof(Reper).GetField("_proprietatiReper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reper);
        }

        [Fact]
        public void Reper_ShowsItsPopupPropertiesAndRaisesItsChangeEvents()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form { Size = new Size(500, 400) })
                {
                    Reper reper = new Reper { Location = new Point(20, 20), Size = new Size(200, 20), Text = "Denumire", Descriere = "Denumirea articolului" };
                    form.Controls.Add(reper);
                    Ui.Show(form);
                    List<string> events = new List<string>();
                    reper.PropertyChanged += (s, e) => events.Add("Property");
                    reper.SupressChanged += (s, e) => events.Add("Supress");
                    reper.AlignmentChanged += (s, e) => events.Add("Alignment");
                    reper.DescriereChanged += (s, e) => events.Add("Descriere");

                    // The panel must show the marker's Descriere, Text and width (200) once the
                    // popup is open.
                    reper.ShowPopup();
                    Ui.Pump();
                    ProprietatiReper panel = Panel(reper);
                    Assert.True(panel.Visible);
                    Assert.Equal("Denumirea articolului", panel.label_Descriere.Text);
                    Assert.Equal("Denumire", panel.textBoxEx_Text.Text);
                    Assert.Equal("200", panel.textBoxEx_Latime.Text);

                    // Expected trace: checking the box raises Supress then Property. The first
                    // alignment change raises Alignment then Property. Setting the same alignment
                    // again raises nothing. Setting Descriere raises only Descriere.
                    panel.chk_Afiseaza.Checked = true;
                    panel.comboBox_Aliniere.SelectedItem = ContentAlignment.MiddleCenter;
                    panel.comboBox_Aliniere.SelectedItem = ContentAlignment.MiddleCenter;
                    reper.Descriere = "Alta";
                    Assert.True(reper.Supress);
                    Assert.Equal(ContentAlignment.MiddleCenter, reper.label_Text.TextAlign);
                    Assert.Equal("Alta", panel.label_Descriere.Text);
                    Assert.Equal(new[] { "Supress", "Property", "Alignment", "Property", "Descriere" }, events);

                    // A parent marker that suppresses PropertyChanged silences its children.
                    Reper parent = new Reper { SuppressPropertyChanged = true };
                    // With a parent whose SuppressPropertyChanged is true, unchecking still raises
                    // Supress but no Property.
                    reper.ParentReper = parent;
                    events.Clear();
                    panel.chk_Afiseaza.Checked = false;
                    Assert.Equal(new[] { "Supress" }, events);
                    reper.PopupControlVisible = false;
                    // The parent was never added to the form, so disposing the form would not
                    // dispose it, and it is disposed here.
                    parent.Dispose();
                }
            });
        }

        /// <summary>
        /// None locks both boxes, ResizeAll locks neither, ResizeHeight locks only width and
        /// ResizeWidth locks only height. The panel is read right after construction, without
        /// ShowPopup.
        /// </summary>
        [Theory]
        [InlineData(ResizingOptions.None, true, true)]
        [InlineData(ResizingOptions.ResizeAll, false, false)]
        [InlineData(ResizingOptions.ResizeHeight, false, true)]
        [InlineData(ResizingOptions.ResizeWidth, true, false)]
        public void Reper_ResizingOptions_LockTheSizeBoxesOfThePopup(ResizingOptions options, bool heightLocked, bool widthLocked)
        {
            Ui.Run(() =>
            {
                using (Reper reper = new Reper { ResizingOptions = options })
                {
                    Assert.Equal(heightLocked, Panel(reper).textBoxEx_Inaltime.ReadOnly);
                    Assert.Equal(widthLocked, Panel(reper).textBoxEx_Latime.ReadOnly);
                }
            });
        }

        /// <summary>
        /// Gives each viewer test a shown form whose viewer's ReportSource is an empty
        /// ReportDocument. The form is disposed once the action returns.
        /// </summary>
        private static void WithViewer(Action<Form, CrystalReportViewerEx, ReportDocument> action)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form { Size = new Size(500, 400) })
                {
                    CrystalReportViewerEx viewer = new CrystalReportViewerEx { Dock = DockStyle.Fill };
                    ReportDocument document = new ReportDocument();
                    viewer.ReportSource = document;
                    form.Controls.Add(viewer);
                    Ui.Show(form);
                    action(form, viewer, document);
                }
            });
        }

        [Fact]
        public void CrystalReportViewerEx_KeepsItsZoomWhenThePrinterChanges()
        {
            WithViewer((form, viewer, document) =>
            {
                // new PrinterSettings() starts on the system default printer, so the document must
                // start with that printer, a left margin of 2 and zoom 100.
                Assert.Equal(new PrinterSettings().PrinterName, document.PrintOptions.PrinterName);
                Assert.Equal(2, document.PrintOptions.PageMargins.leftMargin);
                Assert.Equal(100, viewer.ZoomLevel);
                viewer.ZoomLevel = 150;
                viewer.PrinterName = "PDF";
                // Changing PrinterName must keep zoom 150 and the same ReportSource, and the empty
                // document still has one page.
                Assert.Equal(150, viewer.ZoomLevel);
                Assert.Equal("PDF", viewer.PrinterName);
                Assert.Same(document, viewer.ReportSource);
                Assert.Equal(1, viewer.Pages);
            });
        }

        [Theory]
        [InlineData(true, false, null, false)]   // PrintButtonClicked cancelled: no dialog, no print
        [InlineData(false, false, true, true)]   // printed
        [InlineData(false, true, false, true)]   // BeginPrint handled: not printed
        public void CrystalReportViewerEx_PrintButton_RaisesItsPrintEvents(bool cancel, bool handled, bool? printed, bool dialog)
        {
            WithViewer((form, viewer, document) =>
            {
                // Each handler applies its InlineData value. endPrinted stays null if EndPrint
                // never fires, which is the expectation in the cancelled case.
                bool? endPrinted = null;
                bool dialogShown = false;
                viewer.PrintButtonClicked += (s, e) => e.Cancel = cancel;
                viewer.BeginPrint += (s, e) => e.Handled = handled;
                viewer.EndPrint += (s, e) => endPrinted = e.Printed;
                // |= keeps dialogShown true once any dialog had an OK button that was clicked.
                Timer timer = Answer(form, d => dialogShown |= Click(d, "OK"));
                // The print button is found by its tooltip in the viewer's single ToolStrip. If it
                // opens a modal dialog, PerformClick returns only after the timer has answered it.
                Ui.All(viewer).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.ToolTipText == "Tipareste raport").PerformClick();
                timer.Stop();
                Assert.Equal(dialog, dialogShown);
                Assert.Equal(printed, endPrinted);
            });
        }

        /// <summary>
        /// filterIndex is 1-based, so it is lowered by one to select in the dialog's type combo.
        /// Expected pairs: 1 gives PDF with PdfRtfWordFormatOptions, 3 gives CrystalReport (.rpt)
        /// with ExcelFormatOptions, and 6 gives HTML32 with HTMLFormatOptions.
        /// </summary>
        [Theory]
        [InlineData(1, ExportFormatType.PortableDocFormat, typeof(PdfRtfWordFormatOptions), ".pdf")]
        [InlineData(3, ExportFormatType.CrystalReport, typeof(ExcelFormatOptions), ".rpt")]
        [InlineData(6, ExportFormatType.HTML32, typeof(HTMLFormatOptions), ".htm")]
        public void CrystalReportViewerEx_Export_SetsTheOptionsOfTheChosenFormat(int filterIndex, ExportFormatType format, Type options, string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), "raport-jrep" + extension);
            WithViewer((form, viewer, document) =>
            {
                bool done = false;
                Timer timer = Answer(form, dialog =>
                {
                    // The save dialog is recognised by a type combo listing "HTML(*.htm)". Any
                    // other dialog falls through to the Form_MessageBox branch.
                    ComboBox type = Ui.All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.Items.Contains("HTML(*.htm)"));
                    if (type != null)
                    {
                        type.SelectedIndex = filterIndex - 1;
                        // The file-name box is the combo with DropDown style. It receives the full
                        // temp path, which the export options must then carry.
                        Ui.All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        Click(dialog, "Save");
                    }
                    else if (dialog is Forms.Form_MessageBox)
                    {
                        done = true;   // the success message
                        // Setting DialogResult on a modal form closes it, which lets the export
                        // call return.
                        dialog.DialogResult = DialogResult.OK;
                    }
                });
                Ui.All(viewer).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.ToolTipText == "Exporta raport").PerformClick();
                timer.Stop();
                Assert.True(done);
                ExportOptions exportOptions = document.ExportOptions;
                Assert.Equal(ExportDestinationType.DiskFile, exportOptions.ExportDestinationType);
                Assert.Equal(format, exportOptions.ExportFormatType);
                Assert.Equal(file, ((DiskFileDestinationOptions)exportOptions.DestinationOptions).DiskFileName);
                Assert.IsType(options, exportOptions.FormatOptions);
                if (exportOptions.FormatOptions is HTMLFormatOptions html)
                    Assert.Equal(Path.GetDirectoryName(file), html.HTMLBaseFolderName);
            });
        }
    }
}
