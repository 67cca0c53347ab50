using ControlLibrary2015.Datagrids.Classes;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Lookup column: its cells store a code (ValueMember) and show the DisplayMember of the row
    /// of DataSource with that code. Cells are edited with a ComboBoxMultiColumn whose drop-down
    /// grid is DataGridViewComboBox.
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class DataGridViewComboBoxColumnEx : DataGridViewColumn
    {
        private object _dataSource;
        private BindingSource _bs;
        private DataGridViewEx _dataGridViewComboBox;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;

        public DataGridViewComboBoxColumnEx() : base(new DataGridViewComboBoxCellEx())
        {
            SearchMethod = SearchMethod.Contains;
            FilterOnTextChange = true;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !(value is DataGridViewComboBoxCellEx))
                    throw new InvalidCastException("Must be a DataGridViewComboBoxCellEx");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }

        /// <summary>
        /// Lista din care se alege codul (DataTable, BindingSource etc.).
        /// </summary>
        [Category("Data")]
        [DefaultValue(null)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                _bs = null;
            }
        }

        /// <summary>
        /// The BindingSource over DataSource in which the cells look up their codes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingSource BS
        {
            get
            {
                if (_bs == null && _dataSource != null)
                    _bs = _dataSource as BindingSource ?? new BindingSource(_dataSource, string.Empty);
                return _bs;
            }
        }

        [Category("Data")]
        [DefaultValue("")]
        public string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value;
                foreach (DataGridViewComboBoxCellEx cell in GetCells())
                    cell.DisplayMember = value;
            }
        }

        [Category("Data")]
        [DefaultValue("")]
        public string ValueMember
        {
            get { return _valueMember; }
            set
            {
                _valueMember = value;
                foreach (DataGridViewComboBoxCellEx cell in GetCells())
                    cell.ValueMember = value;
            }
        }

        /// <summary>
        /// The template cell and the cells of the grid's rows.
        /// </summary>
        private System.Collections.Generic.IEnumerable<DataGridViewComboBoxCellEx> GetCells()
        {
            if (CellTemplate != null)
                yield return (DataGridViewComboBoxCellEx)CellTemplate;
            if (DataGridView == null)
                yield break;
            for (int i = 0; i < DataGridView.Rows.Count; i++)
            {
                DataGridViewComboBoxCellEx cell = DataGridView.Rows.SharedRow(i).Cells[Index] as DataGridViewComboBoxCellEx;
                if (cell != null)
                    yield return cell;
            }
        }

        /// <summary>
        /// Campul din sursa gridului in care se scrie textul (DisplayMember) elementului ales.
        /// La cautare si export se foloseste in locul DataPropertyName.
        /// </summary>
        [Category("Data")]
        [DefaultValue(null)]
        public string UpdateField { get; set; }

        /// <summary>
        /// The grid shown in the drop-down; its columns and look are set at design time.
        /// </summary>
        [Category("Proprietatile mele")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridViewEx DataGridViewComboBox
        {
            get
            {
                if (_dataGridViewComboBox == null)
                    _dataGridViewComboBox = new DataGridViewEx { AllowUserToAddRows = false, AllwaysPositionOnLastRow = false };
                return _dataGridViewComboBox;
            }
        }

        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        public bool AutoSizePopupWidth { get; set; }

        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        public bool AllowNewItems { get; set; }

        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        public bool DropDownOnEnter { get; set; }

        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        [Description("In momentul cautarii datele se filtreaza sau nu!")]
        public bool FilterOnTextChange { get; set; }

        [Category("Proprietatile mele")]
        [DefaultValue(SearchMethod.Contains)]
        public SearchMethod SearchMethod { get; set; }

        /// <summary>
        /// Handler of the editing control's SelectionChangeCommitted: writes the text of the chosen
        /// item into UpdateField of the grid's current row.
        /// </summary>
        public void OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(UpdateField) || string.IsNullOrEmpty(DisplayMember) || DataGridView == null || DataGridView.CurrentRow == null)
                return;

            DataRowView rowView = DataGridView.CurrentRow.DataBoundItem as DataRowView;
            DataGridViewComboBoxExEditingControl editingControl = sender as DataGridViewComboBoxExEditingControl;
            DataRowView item = editingControl == null || editingControl.DataGridViewComboBox.BS == null ? null : editingControl.DataGridViewComboBox.BS.Current as DataRowView;
            if (rowView != null && item != null && rowView.Row.Table.Columns.Contains(UpdateField))
                rowView[UpdateField] = item[DisplayMember];
        }
    }
}
