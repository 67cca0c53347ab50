/*
 * Turns one ReportSetting into a field that the printing code can lay out and draw. The
 * constructor copies the setting's names, position, size, suppression flag, format and decimals.
 * It parses the kind by name, ignoring case, and falls back to a default font when the setting's
 * font text gives none. It also maps the alignment text to a StringFormat and decodes the image
 * from the setting's bytes. Value, PrintHeight, Printed and AllowNumarZecimale are not set by the
 * constructor. OnBeforeFieldPrint raises BeforeFieldPrint so a handler can inspect or adjust the
 * field through PrintFieldEventArgs before it is drawn.
 */
using System;
using System.Drawing;
using System.IO;
using ControlLibrary2015.Extensions.Font;

namespace ControlLibrary2015.CrystalReports
{
    /// <summary>
    /// Felul campului din raport
    /// </summary>
    public enum ReportFieldKind
    {
        /// <summary>
        /// First member, so it has value 0, the default that Enum.TryParse writes to its output
        /// when parsing fails.
        /// </summary>
        DataBaseField,
        Parameter,
        Function,
        Picture,
        Line,
        Box
    }

    /// <summary>
    /// Un camp din raport, construit din setarea lui
    /// </summary>
    public class ReportField
    {
        /// <summary>
        /// Raised only through OnBeforeFieldPrint. Because the args derive from CancelEventArgs,
        /// handlers can set Cancel.
        /// </summary>
        public event PrintFieldEventHandler BeforeFieldPrint;

        public ReportField(ReportSetting setare)
        {
            FieldName = setare.FieldName;
            SectionType = setare.SectionType;
            SectionName = setare.SectionName;
            // Un FieldKind gol sau necunoscut ramane DataBaseField.
            Enum.TryParse(setare.FieldKind, true, out ReportFieldKind reportFieldKind);
            ReportFieldKind = reportFieldKind;
            DataSourceName = setare.DatasourceName;
            DataSource = setare.Datasource;
            Text = setare.Text;
            Left = setare.X;
            Top = setare.Y;
            Width = setare.Width;
            Height = setare.Height;
            Supress = setare.Supress;
            CustomStringFormat = setare.CustomFormat;
            NumarZecimale = setare.DecimalPlaces;
            // The same converter that the properties panel uses reads the font text. A null result
            // falls back to the library's default font.
            Font = FontExtensions.FontConverter.FromString(setare.TextFont) ?? ControlLibrary2015.DESIGN.DEFAULT_VALUES.DEFAULT_FONT;
            StringFormat = new StringFormat();
            // Matching is case-sensitive and only "Right" and "Center" are recognised. Any other
            // text, including "Left" or null, keeps the Near alignment of a new StringFormat.
            switch (setare.TextAlign)
            {
                case "Right":
                    StringFormat.Alignment = StringAlignment.Far;
                    break;
                case "Center":
                    StringFormat.Alignment = StringAlignment.Center;
                    break;
            }
            // The MemoryStream is left open, because an image from Image.FromStream needs its
            // stream for as long as the image is used.
            if (setare.Image != null)
                Image = Image.FromStream(new MemoryStream(setare.Image));
        }

        public void OnBeforeFieldPrint(PrintFieldEventArgs e)
        {
            // With no handler attached, the call does nothing.
            if (BeforeFieldPrint != null)
                BeforeFieldPrint(e);
        }

        public string FieldName { get; set; }
        public string SectionType { get; set; }
        public string SectionName { get; set; }
        public ReportFieldKind ReportFieldKind { get; set; }
        public string DataSourceName { get; set; }
        public string DataSource { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Not filled from the setting; it is left for the code that reads the field's data.
        /// </summary>
        public object Value { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Inaltimea cu care se tipareste campul, dupa textul lui
        /// </summary>
        public int PrintHeight { get; set; }
        public bool Printed { get; set; }
        public bool Supress { get; set; }
        public Brush Brush { get; set; } = Brushes.Black;
        public Font Font { get; set; }
        public StringFormat StringFormat { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// Not read from the setting, so it stays false unless other code sets it.
        /// </summary>
        public bool AllowNumarZecimale { get; set; }
        public int NumarZecimale { get; set; }
        public string CustomStringFormat { get; set; }
    }
}
