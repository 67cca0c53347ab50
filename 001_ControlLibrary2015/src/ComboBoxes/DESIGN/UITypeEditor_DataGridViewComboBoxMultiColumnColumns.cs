using System;
using System.ComponentModel;
using ControlLibrary2015.Datagrids.DESIGN;

namespace ControlLibrary2015.ComboBoxes.DESIGN
{
    /// <summary>
    /// Columns editor of <see cref="ComboBoxMultiColumn"/>: the grid's columns editor, run on the
    /// combo's DataGridViewComboBox.
    /// </summary>
    public class UITypeEditor_DataGridViewComboBoxMultiColumnColumns : UITypeEditor_DataGridViewColumns
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The base edits the grid given as the context's instance.
            ComboBoxMultiColumn comboBox = context.Instance as ComboBoxMultiColumn;
            return base.EditValue(new TypeDescriptionContext(comboBox?.DataGridViewComboBox, context.PropertyDescriptor), provider, value);
        }
    }
}
