// Stand-in for CrystalDecisions.CrystalReports.Engine (the Crystal Reports engine, not on NuGet).
// Only what ControlLibrary2015's CrystalReports folder names; the options are kept, and nothing is
// loaded, printed or exported.
using System.Collections.Generic;
using System.Drawing.Printing;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        public ExportOptions ExportOptions { get; } = new ExportOptions();

        public void Load(string filename)
        {
        }

        public void Export(ExportOptions options)
        {
        }

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
        }
    }

    /// <summary>
    /// A report compiled into a program.
    /// </summary>
    public class ReportClass : ReportDocument
    {
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();
    }

    public class PrintOptions
    {
        public bool NoPrinter { get; set; }
        public string PrinterName { get; set; } = "";
        public bool DissociatePageSizeAndPrinterPaperSize { get; set; }
        /// <summary>
        /// Holds the default struct until ApplyPageMargins sets it; Crystal Reports gives the
        /// report's saved margins.
        /// </summary>
        public PageMargins PageMargins { get; private set; }
        public PaperOrientation PaperOrientation { get; set; }

        /// <summary>
        /// The engine's page setup is not kept.
        /// </summary>
        public void CopyFrom(PrinterSettings printer, PageSettings page)
        {
        }

        /// <summary>
        /// Leaves both settings unchanged, whereas Crystal Reports fills them from the report's
        /// print options.
        /// </summary>
        public void CopyTo(PrinterSettings printer, PageSettings page)
        {
        }

        public void ApplyPageMargins(PageMargins margins)
        {
            PageMargins = margins;
        }
    }

    public class DataDefinition
    {
        public List<ParameterFieldDefinition> ParameterFields { get; } = new List<ParameterFieldDefinition>();
    }

    public class ParameterFieldDefinition
    {
        public ParameterValueKind ParameterValueKind { get; set; }
        public ParameterValues CurrentValues { get; private set; } = new ParameterValues();

        /// <summary>
        /// Only swaps the held list; Crystal Reports applies the values to the report's parameter.
        /// </summary>
        public void ApplyCurrentValues(ParameterValues currentValues)
        {
            CurrentValues = currentValues;
        }
    }

    public class ReportDefinition
    {
        /// <summary>
        /// By section name.
        /// </summary>
        public Dictionary<string, Section> Sections { get; } = new Dictionary<string, Section>();
    }

    public class Section
    {
        public List<ReportObject> ReportObjects { get; } = new List<ReportObject>();
        public int Height { get; set; }
    }

    public class ReportObject
    {
        public ObjectFormat ObjectFormat { get; } = new ObjectFormat();
        public int Top { get; set; }
        public int Height { get; set; }
    }

    public class ObjectFormat
    {
        public bool EnableSuppress { get; set; }
    }
}
