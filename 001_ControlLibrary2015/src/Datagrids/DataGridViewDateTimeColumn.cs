/*
 * Declares a text box column whose cells are DataGridViewDateTimeCell. It holds the settings those
 * cells read when they format, parse and start editing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class DataGridViewDateTimeColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewDateTimeColumn()
        {
            this.CellTemplate = new DataGridViewDateTimeCell();
            // The cells both format and parse with this column format, so changing it changes
            // display and input together.
            this.DefaultCellStyle.Format = "dd.MM.yyyy";
            ShowDateTimePicker = false;
            DaysToClosestMonth = 0;
            Width = 65;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes; otherwise the template's type must be DataGridViewDateTimeCell or a
                // type it derives from, else InvalidCastException.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewDateTimeCell)))
                    throw new InvalidCastException("Must be a DataGridViewDateTimeCell");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }

        /// <summary>
        /// Copied onto the editing control each time a cell starts editing, together with
        /// DaysToClosestMonth.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowDateTimePicker { get; set; }

        [Description(
            "Show previous/next month also.\r\n " +
            "Specify the number of days to calculate the closest month.\r\n" +
            "0 to only show sthe month for the selected date.")]
        [DefaultValue(0)]
        public int DaysToClosestMonth { get; set; }
    }
}
