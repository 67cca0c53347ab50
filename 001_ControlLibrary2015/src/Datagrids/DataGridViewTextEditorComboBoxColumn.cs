/*
 * Defines a grid column whose template is a DataGridViewTextEditorComboBoxCell and exposes that
 * template's DropDownOnEnter flag as a designer property in the Data category; the cells read the
 * flag back through this column when they position their editing control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewTextEditorComboBoxColumn : DataGridViewColumn
    {
        public DataGridViewTextEditorComboBoxColumn()
            : base(new DataGridViewTextEditorComboBoxCell())
        {
            // The template is replaced with a new cell through the overridden setter, after the
            // base constructor has received its own cell.
            CellTemplate = new DataGridViewTextEditorComboBoxCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate;}
            set
            {
                if (value != null && !value.GetType().IsAssignableFrom(typeof (DataGridViewTextEditorComboBoxCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewTextEditorComboBoxCell");
                }
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return Functions.CloneFields(this, base.Clone());
        }

        [DefaultValue(false)]
        [Category("Data")]
        public bool DropDownOnEnter
        {
            get
            {
                // Both accessors need a template; with none they throw InvalidOperationException
                // instead of returning the default false.
                if (CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }
                return (CellTemplate as DataGridViewTextEditorComboBoxCell).DropDownOnEnter;
            }
            set
            {
                if (CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }
                (CellTemplate as DataGridViewTextEditorComboBoxCell).DropDownOnEnter = value;
            }
        }
    }
}
