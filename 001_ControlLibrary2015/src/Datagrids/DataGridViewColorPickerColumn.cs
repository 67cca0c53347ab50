/*
 * Defines a grid column whose cells are DataGridViewColorPickerCell instances and which carries a
 * list of strings in Items; the base constructor receives a new color picker cell as its template,
 * and the CellTemplate setter screens any later replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewColorPickerColumn : DataGridViewColumn
    {
        private List<string> _items = new List<string>();
        public DataGridViewColorPickerColumn() : base(new DataGridViewColorPickerCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // A null template skips the type check and is handed straight to the base.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewColorPickerCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewColorPickerCell");
                }
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return Functions.CloneFields(this, base.Clone());
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        [DefaultValue(new String[] { })]
        [Browsable(false)]
        public List<string> Items
        {
            // The setter stores the given list as is, so null is accepted and any caller holding
            // the same list sees later changes to it.
            get => _items;
            set => _items = value;
        }


    }
}
