/*
 * Declares a text box column whose cells are built from a DataGridViewPasswordCell template.
 */
using System;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewPasswordColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewPasswordColumn() => this.CellTemplate = new DataGridViewPasswordCell();

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes; otherwise the template's type must be DataGridViewPasswordCell or a
                // type it derives from, else InvalidCastException.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewPasswordCell)))
                    throw new InvalidCastException("Must be a DataGridViewPasswordCell");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }
    }
}
