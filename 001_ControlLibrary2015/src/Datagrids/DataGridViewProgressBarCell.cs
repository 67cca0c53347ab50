/*
 * Draws an int value as a coloured bar inside an image cell, with text over the bar. Maximum and
 * DisplayMode fall back to the owning DataGridViewProgressBarColumn while they hold their sentinel
 * values, so cells follow the column unless set individually; the bar colour belongs to each cell.
 * Paint reads the value and scales it to the cell width against Maximum. It then lets the base
 * draw the background and borders, and draws the bar and the percentage, value or error text on
 * top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewProgressBarCell : DataGridViewImageCell
    {
        /// <summary>
        /// -1 means unset, and Maximum then reads the column's value, so a cell cannot hold -1 as
        /// its own maximum.
        /// </summary>
        private int _maximum = -1;
        private Color _progressBarColor = Color.LimeGreen;
        /// <summary>
        /// Inherited plays the same role for DisplayMode.
        /// </summary>
        private DisplayMode _displayMode = DisplayMode.Inherited;

        public DataGridViewProgressBarCell()
        {
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }

        [DefaultValue(-1)]
        public int Maximum
        {
            get
            {
                // The owning column must be a DataGridViewProgressBarColumn; with any other owner
                // or none, the as cast yields null and reading the property throws
                // NullReferenceException.
                if (_maximum == -1)
                    return (this.OwningColumn as DataGridViewProgressBarColumn).Maximum;
                return _maximum;
            }
            set { _maximum = value; }
        }

        [DefaultValue(DisplayMode.Inherited)]
        public DisplayMode DisplayMode
        {
            get
            {
                if (_displayMode == DisplayMode.Inherited)
                    return (this.OwningColumn as DataGridViewProgressBarColumn).DisplayMode;
                return _displayMode;
            }
            set { _displayMode = value; }
        }

        [DefaultValue(typeof(Color), "LimeGreen")]
        public Color ProgressBarColor
        {
            get { return _progressBarColor; }
            set { _progressBarColor = value; }
        }

        public override Type ValueType => typeof(int);

        /// <summary>
        /// The new row has no value, as for any int cell (Mono's image cell gives its error bitmap).
        /// </summary>
        public override object DefaultNewRowValue => null;

        /// <summary>
        /// Always empty text, so the image cell has nothing to render as its content; Paint builds
        /// the visible text itself.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context) => "";

        protected override void Paint(Graphics g, Rectangle clipBounds,
                                    Rectangle cellBounds, int rowIndex,
                                    DataGridViewElementStates cellState, object value,
                                    object formattedValue, string errorText,
                                    DataGridViewCellStyle cellStyle,
                                    DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                    DataGridViewPaintParts paintParts)
        {
            // Null, DBNull or empty text counts as 0. If parsing fails, the exception message
            // becomes the text and the bar stays empty.
            int newValue = 0;
            string text = string.Empty;
            if (!value.IsNullOrEmpty())
            {
                try { newValue = int.Parse(value.ToString()); } catch (Exception er) { text = er.Message; }
            }
            // Maximum is turned into a float so the divisions below are not integer divisions,
            // e.g. 1 of 3 shows 33 % rather than 0 %.
            float maxValue = float.Parse(this.Maximum.ToString());

            int width = 0;
            // A maximum of 0 draws a full bar, the cell width less the 5 px margin, instead of
            // dividing by zero.
            if (maxValue == 0)
                width = cellBounds.Width - 5;
            else
                width = Math.Min(Convert.ToInt32((newValue * (cellBounds.Width - 5)) / maxValue), cellBounds.Width - 5);

            // Call the base class method to paint the default cell appearance. No image part:
            // Mono casts the empty formatted value to Image.
            base.Paint(g, clipBounds, cellBounds,
                rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.ContentForeground));

            // Text from a failed parse takes precedence over the display mode; a mode other than
            // Percentage or Values leaves the text empty.
            if (text == string.Empty)
            {
                switch (this.DisplayMode)
                {
                    case DisplayMode.Percentage:
                        // For example, value 30 of 100 gives 30 %, and a maximum of 0 always shows
                        // 100 %.
                        if (maxValue == 0)
                            text = (100).ToString("N0") + " %";
                        else
                            text = ((newValue / maxValue) * 100).ToString("N0") + " %";
                        break;
                    case DisplayMode.Values:
                        // Uses the cell style's numeric format string, so an empty format gives
                        // the plain number.
                        text = newValue.ToString(cellStyle.Format);
                        break;
                }
            }

            StringFormat s = Functions.GetStringFormatAlignment(cellStyle.Alignment);
            s.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            using (Brush brBar = new SolidBrush(this.ProgressBarColor))
            {
                // The bar is inset 2 px from the left and top and is 5 px shorter than the cell.
                g.FillRectangle(brBar, cellBounds.X + 2, cellBounds.Y + 2, width, cellBounds.Height - 5);
            }
            using (Brush brText = new SolidBrush(cellStyle.ForeColor))
            {
                // Drawn after the bar so the text sits on top of it, across the whole cell
                // rectangle with the alignment-based format.
                g.DrawString(text, cellStyle.Font, brText, cellBounds, s);
            }
        }
    }
}
