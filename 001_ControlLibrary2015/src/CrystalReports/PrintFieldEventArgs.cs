using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace ControlLibrary2015.CrystalReports
{
    public delegate void PrintFieldEventHandler(PrintFieldEventArgs e);

    /// <summary>
    /// Datele evenimentelor de tiparire a unui camp sau a unei sectiuni
    /// </summary>
    public class PrintFieldEventArgs : CancelEventArgs
    {
        public PrintPageEventArgs PrintPageEventArgs { get; set; }
        public ReportField ReportField { get; set; }
        /// <summary>
        /// Pensula cu care se scrie textul; implicit negru
        /// </summary>
        public Brush Brush { get; set; } = Brushes.Black;
    }
}
