/*
 * Stores dates in a grid cell and converts them between text and DateTime using the owning
 * column's DefaultCellStyle.Format. When editing starts, the cell copies the column's settings
 * onto the grid's date editing control and gives it the current date. For display, the value is
 * parsed and rewritten in the column format. On commit, the text is parsed back, first exactly in
 * that format and then by the base cell. ParseDate is the shared reader, and the cell expects its
 * owning column to be a DataGridViewDateTimeColumn.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewDateTimeCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Ten characters is exactly the length of text in the column's default dd.MM.yyyy format,
        /// such as 07.03.2015.
        /// </summary>
        public DataGridViewDateTimeCell() => MaxInputLength = 10;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // On .NET the base call applies the cell style to the grid's EditingControl; Mono's text
            // box cell would put its own text box there instead.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The grid builds its editing control from EditType, so this is the date editing
            // control; the settings below are copied from the column each time editing starts.
            var datetimeControl = this.DataGridView.EditingControl as DataGridViewDateTimeColumnEditingControl;

            datetimeControl.DateTimeFormat = this.OwningColumn.DefaultCellStyle.Format;
            // These are hard casts: the owning column must be a DataGridViewDateTimeColumn, or
            // InvalidCastException is thrown here.
            datetimeControl.ShowDateTimePicker = ((DataGridViewDateTimeColumn)this.OwningColumn).ShowDateTimePicker;
            datetimeControl.DaysToClosestMonth = ((DataGridViewDateTimeColumn)this.OwningColumn).DaysToClosestMonth;

            // A non-empty value goes through ParseDate, so text that cannot be read as a date
            // throws FormatException before editing starts; an empty value leaves the control with
            // no date.
            if (!initialFormattedValue.IsNullOrEmpty())
            {
                datetimeControl.Date = ParseDate(initialFormattedValue.ToString());
            }
            else
            {
                datetimeControl.Date = null;
            }
        }

        protected override object GetValue(int rowIndex)
        {
            // A negative row index returns DBNull.Value without reaching the base lookup.
            if (rowIndex < 0)
            {
                return DBNull.Value;
            }

            var value = base.GetValue(rowIndex);

            if (value.IsNullOrEmpty())
            {
                return DBNull.Value;
            }

            // The test uses the cell's own Style.Format, but the text is produced in the column's
            // format; a stored value read as 7 March 2015 becomes 07.03.2015 under the default.
            // The result is text or DBNull.Value.
            if (this.Style.Format != string.Empty)
                return DateTime.Parse(value.ToString()).ToString(this.OwningColumn.DefaultCellStyle.Format);

            // With an empty cell format, the stored value comes back as its plain ToString text.
            return value.ToString();
        }

        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewDateTimeColumnEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                if (this.OwningColumn != null)
                {
                    // Today's date as text in the column format, such as 07.03.2015 with the
                    // default; with no owning column, the current culture's full text, which
                    // includes the time.
                    return DateTime.Now.ToString(this.OwningColumn.DefaultCellStyle.Format);
                }
                else
                    return DateTime.Now.ToString();
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
        TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
        DataGridViewDataErrorContexts context)
        {
            var formattedValue = base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

            // Whatever text the base produced is rewritten in the column format, and ParseDate
            // throws FormatException here if that text is not a date.
            if (!formattedValue.IsNullOrEmpty())
            {
                var dt = ParseDate(formattedValue.ToString());

                formattedValue = dt.ToString(this.OwningColumn.DefaultCellStyle.Format);
            }

            // A value equal to the date part of DateTime.MaxValue is shown as DBNull.Value.
            if (DateTime.MaxValue.Date.Equals(formattedValue))
            {
                formattedValue = DBNull.Value;
            }

            return formattedValue;
        }

        /// <summary>
        /// An emptied or rejected date (the editing control gives "") stores the null value.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
        TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            if (formattedValue.IsNullOrEmpty())
                return cellStyle.DataSourceNullValue;

            DateTime date;
            // An exact match in the column format comes first, so 07.03.2015 gives 7 March 2015;
            // any other text is left to the base cell's converters.
            if (DateTime.TryParseExact(formattedValue.ToString(), this.OwningColumn.DefaultCellStyle.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date;
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        /// <summary>
        /// The text is read in the column's format, else by the current culture, which throws
        /// FormatException if the text is not a date.
        /// </summary>
        private DateTime ParseDate(string text)
        {
            DateTime date;
            if (!DateTime.TryParseExact(text, this.OwningColumn.DefaultCellStyle.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                date = DateTime.Parse(text);
            return date;
        }
    }
}
