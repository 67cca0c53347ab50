// Stand-in for CrystalDecisions.Shared (Crystal Reports' shared types, not on NuGet).
// Only what ControlLibrary2015's CrystalReports folder names.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public struct PageMargins
    {
        public PageMargins(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            this.leftMargin = leftMargin;
            this.topMargin = topMargin;
            this.rightMargin = rightMargin;
            this.bottomMargin = bottomMargin;
        }

        public int leftMargin;
        public int topMargin;
        public int rightMargin;
        public int bottomMargin;
    }

    public enum PaperOrientation
    {
        Portrait,
        Landscape
    }

    public enum ParameterValueKind
    {
        BooleanParameter,
        DateParameter,
        DateTimeParameter,
        StringParameter,
        TimeParameter
    }

    public class ParameterValues : List<object>
    {
        /// <summary>
        /// Keeps the raw object in the list, whereas Crystal Reports wraps it in a discrete
        /// parameter value.
        /// </summary>
        public void AddValue(object value)
        {
            Add(value);
        }
    }

    public enum ExportDestinationType
    {
        DiskFile
    }

    public enum ExportFormatType
    {
        PortableDocFormat,
        Excel,
        CrystalReport,
        WordForWindows,
        RichText,
        HTML32
    }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object DestinationOptions { get; set; }
        public object FormatOptions { get; set; }

        public static ExcelFormatOptions CreateExcelFormatOptions()
        {
            return new ExcelFormatOptions();
        }

        public static PdfRtfWordFormatOptions CreatePdfRtfWordFormatOptions()
        {
            return new PdfRtfWordFormatOptions();
        }

        public static HTMLFormatOptions CreateHTMLFormatOptions()
        {
            return new HTMLFormatOptions();
        }
    }

    public abstract class ExportFormatOptions
    {
    }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    public class PdfRtfWordFormatOptions : ExportFormatOptions
    {
        public bool UsePageRange { get; set; }
    }

    public class ExcelFormatOptions : ExportFormatOptions
    {
        public bool ExcelUseConstantColumnWidth { get; set; }
    }

    public class HTMLFormatOptions : ExportFormatOptions
    {
        public bool UsePageRange { get; set; }
        public string HTMLBaseFolderName { get; set; }
        public string HTMLFileName { get; set; }
    }
}
