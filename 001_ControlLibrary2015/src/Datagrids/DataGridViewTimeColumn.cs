/*
 * Makes a grid column whose cells hold dates as text, in the column's format. The column sets the
 * cell template and the default format "dd.MM.yyyy", and holds the options for the date picker.
 * When editing starts, the cell copies the format and those options into its editing control.
 * Values are read back through DateTime.Parse with the current culture and rewritten in the column
 * format, so stored text must parse under that culture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ControlLibrary2015.Datagrids
{
    [ToolboxBitmap(typeof(System.Windows.Forms.DateTimePicker))]
    public class DataGridViewTimeColumn : DataGridViewTextBoxColumn

    {
        /// <summary>
        /// The default format "dd.MM.yyyy" is ten characters long, which matches the cell's
        /// MaxInputLength of 10.
        /// </summary>
        public DataGridViewTimeColumn()
        {
            this.CellTemplate = new DataGridViewTimeCell();
            this.DefaultCellStyle.Format = "dd.MM.yyyy";
            this.ShowDateTimePicker = false;
            this.DaysToClosestMonth = 0;
            this.Width = 65;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewTimeCell)))
                    throw new InvalidCastException("Must be a DataGridViewTimeCell");
                // A null template is passed to the base setter without the type check.
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return ControlLibrary2015.Functions.CloneFields(this, base.Clone());
        }

        [DefaultValue(false)]
        public bool ShowDateTimePicker { get; set; }

        /// <summary>
        /// Within this code, the value is only copied to the editing control when a cell begins
        /// editing.
        /// </summary>
        [Description("Show previous/next month also.\r\n Specify the number of days to calculate the closest month.\r\n0 to only show sthe month for the selected date.")]
        [DefaultValue(0)]
        public int DaysToClosestMonth { get; set; }
    }

    public class DataGridViewTimeCell : DataGridViewTextBoxCell
    {
        public DataGridViewTimeCell()
        {
            // Ten characters fit the default format, for example two day digits, a dot, two month
            // digits, a dot and four year digits.
            this.MaxInputLength = 10;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid builds its editing control from EditType. The settings are copied each time
            // editing starts, so changes to the column take effect on the next edit.
            DataGridViewDateTimeColumnEditingControl ctl = this.DataGridView.EditingControl as DataGridViewDateTimeColumnEditingControl;
            ctl.DateTimeFormat = this.OwningColumn.DefaultCellStyle.Format;
            ctl.ShowDateTimePicker = ((DataGridViewTimeColumn) this.OwningColumn).ShowDateTimePicker;
            ctl.DaysToClosestMonth = ((DataGridViewTimeColumn)this.OwningColumn).DaysToClosestMonth;
            // When the initial text is empty, the control gets no date. Otherwise the text is
            // parsed with the current culture.
            if (!ControlLibrary2015.Functions.IsNullOrEmpty(initialFormattedValue))
                ctl.Date = DateTime.Parse(initialFormattedValue.ToString());
            else
                ctl.Date = null;
        }

        protected override object GetValue(int rowIndex)
        {
            // A negative row index returns DBNull before any stored value is read.
            if (rowIndex < 0)
                return DBNull.Value;
            object val = base.GetValue(rowIndex);
            // Empty stored values become DBNull. Other values are parsed and then rewritten as
            // text in the column format.
            if (ControlLibrary2015.Functions.IsNullOrEmpty(val))
                return DBNull.Value;
            else if (this.Style.Format != string.Empty)
                return DateTime.Parse(val.ToString()).ToString(this.OwningColumn.DefaultCellStyle.Format);
            else
                return val.ToString();
        }

        public override Type EditType
        {
            // The grid creates an instance of this type as the editor for the cell.
            get { return typeof(DataGridViewDateTimeColumnEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                // New rows start with the current time in the column format. Without an owning
                // column, the default DateTime text is used.
                if (this.OwningColumn != null)
                    return DateTime.Now.ToString(this.OwningColumn.DefaultCellStyle.Format);
                else
                    return DateTime.Now.ToString();
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex,
            ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter,
            System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            object val = base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter,
                formattedValueTypeConverter, context);
            // The base output is parsed again and formatted with the column's format, so the
            // display follows the column's format.
            if (!ControlLibrary2015.Functions.IsNullOrEmpty(val))
            {
                DateTime date = DateTime.Parse(val.ToString());
                val = date.ToString(this.OwningColumn.DefaultCellStyle.Format);
            }
            DateTime dt = DateTime.MaxValue;
            dt = dt.Date;
            if (dt.Equals(val))
                val = DBNull.Value;
            return val;
        }
    }
}
