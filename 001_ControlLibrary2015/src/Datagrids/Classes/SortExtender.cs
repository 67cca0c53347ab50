/*
 * Designer extender that adds a SortColumn property to grid columns and a BasicSortColumn property
 * to grids. Each value is stored in a dictionary keyed by the column or grid object. Both setters,
 * and CanExtend for columns, register this extender on a DataGridViewEx, which is how the grid
 * reaches it. An empty string means no value: setting it removes the entry, and the getters return
 * empty for objects without one.
 */
using ControlLibrary2015.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [ProvideProperty("SortColumn", typeof(DataGridViewColumn))]
    [ProvideProperty("BasicSortColumn", typeof(DataGridViewEx))]
    public class SortExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Entries stay in the dictionary until their value is set back to empty.
        /// </summary>
        private Dictionary<DataGridViewColumn, string> _columns = new Dictionary<DataGridViewColumn, string>();
        private Dictionary<DataGridView, string> _basicSortOrder = new Dictionary<DataGridView, string>();

        public bool CanExtend(object extendee)
        {
            try
            {
                // Any column can be extended, even one in a plain DataGridView, but only a
                // DataGridViewEx owner gets the extender assigned. Grids can be extended only when
                // they are a DataGridViewEx.
                if (extendee is DataGridViewColumn)
                {
                    DataGridViewColumn extendeeColumn = extendee as DataGridViewColumn;
                    if (extendeeColumn.DataGridView is DataGridViewEx)
                    {
                        (extendeeColumn.DataGridView as DataGridViewEx).SortExtender = this;
                    }

                    return true;
                }
                else if (extendee is DataGridViewEx)
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                // An error during the check is shown in a message box, and the object is treated
                // as not extendable.
                MessageBoxEx.Show(ex.Message);
            }
            return false;
        }
        [DisplayName("SortColumn")]
        [Category("Proprietatile mele")]
        [DefaultValue("")]
        public string GetSortColumn(DataGridViewColumn column)
        {
            if (_columns.ContainsKey(column))
                return _columns[column];
            return string.Empty;
        }

        public void SetSortColumn(DataGridViewColumn column, string value)
        {
            // CanExtend runs only in the designer, so at run time the grid learns of the extender
            // here.
            if (column.DataGridView is DataGridViewEx)
                (column.DataGridView as DataGridViewEx).SortExtender = this;
            // Example: setting "Name" adds an entry, setting "Code" replaces it, and setting ""
            // removes it. Setting "" on a column without an entry does nothing.
            if (!_columns.ContainsKey(column))
            {
                if (value != string.Empty)
                    _columns.Add(column, value);
            }
            else // dictionary contains key
            {
                if (value == string.Empty)
                    _columns.Remove(column);
                else
                    _columns[column] = value;
            }
        }


        [DisplayName("BasicSortColumn")]
        [Category("Proprietatile mele")]
        [DefaultValue("")]
        public string GetBasicSortColumn(DataGridView dataGridView)
        {
            // A grid without an entry reports an empty basic sort column.
            if (_basicSortOrder.ContainsKey(dataGridView))
                return _basicSortOrder[dataGridView];
            return string.Empty;
        }

        public void SetBasicSortColumn(DataGridView dataGridView, string value)
        {
            if (dataGridView is DataGridViewEx)
                (dataGridView as DataGridViewEx).SortExtender = this;
            if (!_basicSortOrder.ContainsKey(dataGridView))
            {
                if (value != string.Empty)
                    _basicSortOrder.Add(dataGridView, value);
            }
            else // dictionary contains key
            {
                if (value == string.Empty)
                    _basicSortOrder.Remove(dataGridView);
                else
                    _basicSortOrder[dataGridView] = value;
            }
        }
    }
}
