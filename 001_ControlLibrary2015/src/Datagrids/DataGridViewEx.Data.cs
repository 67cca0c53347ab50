using ControlLibrary2015.Datagrids.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Data source, search, sorting and the grid's commands.
    /// </summary>
    public partial class DataGridViewEx
    {
        private object _dataSource;
        private BindingSource _bs;
        /// <summary>
        /// The filter Search last set, and the filter the BS had before searching.
        /// </summary>
        private string _searchFilter;
        private string _filterBeforeSearch;
        /// <summary>
        /// Set while searching or sorting, so AllwaysPositionOnLastRow does not move the row.
        /// </summary>
        private bool _keepPosition;
        private bool _detailsVisible;
        private List<DataGridViewColumn> _detailColumns = new List<DataGridViewColumn>();
        private Dictionary<string, object> _copiedRow;
        /// <summary>
        /// The count of BS when the grid last made its rows; see SetCurrentCellAddressCore.
        /// </summary>
        private int _rowsListCount;
        private bool _settingCurrentCell;

        #region Data source

        [Category("Data")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [AttributeProvider(typeof(IListSource))]
        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                // A source that is not a BindingSource is bound through a new one, so BS is always
                // there. BS is set before binding: Mono raises RowEnter inside the base setter.
                _dataSource = value;
                SetBS(value as BindingSource ?? (value == null ? null : new BindingSource(value, "")));
                base.DataSource = _bs;
            }
        }

        /// <summary>
        /// The BindingSource the grid is bound to, or null without a data source.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingSource BS
        {
            get { return _bs; }
        }

        /// <summary>
        /// The DataTable under BS, or null when BS does not list DataRowViews.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataTable
        {
            get
            {
                DataView dataView = _bs == null ? null : _bs.List as DataView;
                return dataView == null ? null : dataView.Table;
            }
        }

        private void SetBS(BindingSource bs)
        {
            if (_bs != null)
            {
                _bs.ListChanged -= BS_ListChanged;
                _bs.PositionChanged -= BS_PositionChanged;
            }
            _bs = bs;
            _searchFilter = null;
            _filterBeforeSearch = null;
            if (_bs != null)
            {
                _bs.ListChanged += BS_ListChanged;
                _bs.PositionChanged += BS_PositionChanged;
            }
        }

        private void BS_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Mono rebuilds the rows on a new sort without DataBindingComplete.
            if (e.ListChangedType == ListChangedType.Reset)
                FreezeFirstRow();
            _rowsListCount = _bs.Count;
            RefreshRowsValues();
        }

        /// <summary>
        /// With LookAndFeel.FreezeFirstRow the first row stays in place whatever the sort order.
        /// </summary>
        private void FreezeFirstRow()
        {
            if (LookAndFeel.FreezeFirstRow && Rows.Count > 0)
                Rows[0].Frozen = true;
        }

        private void BS_PositionChanged(object sender, EventArgs e)
        {
            RefreshRowsValues();
        }

        /// <summary>
        /// Recomputes the header and footer boxes.
        /// </summary>
        private void RefreshRowsValues()
        {
            if (_initializing)
                return;
            if (HeaderRows.Count > 0)
                HeaderRows.RefreshValues();
            if (FooterRows.Count > 0)
                FooterRows.RefreshValues();
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            RefreshRowsValues();
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            _rowsListCount = _bs == null ? 0 : _bs.Count;
            base.OnDataBindingComplete(e);
            FreezeFirstRow();

            // After a load the grid goes to the last row, but not after its own search or sort.
            if (AllwaysPositionOnLastRow && !_keepPosition && e.ListChangedType == ListChangedType.Reset && _bs != null && _bs.Count > 0)
                _bs.Position = _bs.Count - 1;

            RefreshRowsValues();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // The new context rebinds the list and loses the filter; the combo box puts it back
            // from oldBSFilter when it opens.
            if (_bs != null && !string.IsNullOrEmpty(_bs.Filter))
            {
                oldBSFilter = _bs.Filter;
                oldBSFilterSet = true;
            }
            base.OnBindingContextChanged(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // Mono starts a new item in BS whenever the grid lands on the new row, and it moves
            // there when BS is empty or changed before the grid has its rows (e.g. a search that
            // finds nothing, then is cleared): blank rows nobody typed.
            if (Type.GetType("Mono.Runtime") != null && !_settingCurrentCell && !throughMouseClick && _bs != null && rowIndex >= 0 && rowIndex == NewRowIndex && (_bs.Count == 0 || _bs.Count > _rowsListCount))
                return false;
            bool nested = _settingCurrentCell;
            _settingCurrentCell = true;
            try
            {
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            finally
            {
                _settingCurrentCell = nested;
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // CHAR fields come padded with spaces.
            if (EliminateEmptySpaces && e.Value is string)
                e.Value = ((string)e.Value).Trim();
            FormatRowColours(e);
            base.OnCellFormatting(e);
        }

        #endregion

        #region Search

        public int Search(string text)
        {
            return Search(text, null);
        }

        /// <summary>
        /// Looks for text with LIKE in the search columns, joined by OR. With FilterWhenSearch the
        /// BS is filtered (on top of its own filter), otherwise it moves to the first match.
        /// keyColumn names a field whose value keeps the current row after filtering. Returns the
        /// number of matches, or -1 when the grid cannot be searched.
        /// </summary>
        public int Search(string text, string keyColumn)
        {
            SearchSettings searchSettings = Settings.SearchSettings;
            DataTable dataTable = DataTable;
            if (dataTable == null || searchSettings.SearchType == SearchType.Custom)
                return -1;

            dataTable.CaseSensitive = searchSettings.CaseSensitive;

            // A filter set by someone else since the last search is the one to keep.
            if (_bs.Filter != _searchFilter)
                _filterBeforeSearch = _bs.Filter;

            string textFilter = string.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                string pattern = searchSettings.SearchStartCharacter + EscapeLikeValue(text) + searchSettings.SearchEndCharacter;
                foreach (string column in searchSettings.SearchColumnsInternal)
                {
                    if (dataTable.Columns.Contains(column))
                        textFilter = Functions.CompuneFiltru(textFilter, "Convert([" + column + "], 'System.String') LIKE '" + pattern + "'", "OR");
                }
            }

            _keepPosition = true;
            try
            {
                string filter = searchSettings.FilterWhenSearch ? Functions.CompuneFiltru(_filterBeforeSearch, textFilter, "AND") : _filterBeforeSearch;
                if (_bs.Filter != filter)
                {
                    object key = keyColumn != null && _bs.Current is DataRowView ? ((DataRowView)_bs.Current)[keyColumn] : null;
                    _bs.Filter = filter;
                    if (key != null && key != DBNull.Value)
                    {
                        int index = _bs.Find(keyColumn, key);
                        if (index >= 0)
                            _bs.Position = index;
                    }
                }
                _searchFilter = _bs.Filter;

                if (searchSettings.FilterWhenSearch || textFilter == string.Empty)
                    return _bs.Count;

                // Without filtering, the rows of the BS that match are counted and the first is
                // made current.
                HashSet<DataRow> matches = new HashSet<DataRow>();
                foreach (DataRowView rowView in new DataView(dataTable, textFilter, string.Empty, DataViewRowState.CurrentRows))
                    matches.Add(rowView.Row);

                int count = 0;
                for (int i = 0; i < _bs.Count; i++)
                {
                    DataRowView rowView = _bs[i] as DataRowView;
                    if (rowView != null && matches.Contains(rowView.Row))
                    {
                        if (count == 0)
                            _bs.Position = i;
                        count++;
                    }
                }
                return count;
            }
            catch (Exception)
            {
                // For example a search column whose values cannot be compared as text.
                return -1;
            }
            finally
            {
                _keepPosition = false;
            }
        }

        /// <summary>
        /// Quotes are doubled and LIKE wildcards are bracketed, e.g. "50%" becomes "50[%]".
        /// </summary>
        private static string EscapeLikeValue(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\'')
                    sb.Append("''");
                else if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion

        #region Sorting

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // No sorting while the editing toolbar is in edit mode.
            if (draderexControl != null && draderexControl.InEditMode)
                return;

            DataGridViewColumn column = Columns[e.ColumnIndex];
            _keepPosition = true;
            try
            {
                if (SortExtender == null || _bs == null || !_bs.SupportsSorting || e.Button != MouseButtons.Left ||
                    column.SortMode != DataGridViewColumnSortMode.Automatic || column.DataPropertyName == string.Empty)
                {
                    base.OnColumnHeaderMouseClick(e);
                    return;
                }

                // The SortExtender may name another field for the column (e.g. a sort code) and a
                // basic sort that always follows, e.g. "nume_sort DESC, id".
                string sortColumn = SortExtender.GetSortColumn(column);
                if (sortColumn == string.Empty)
                    sortColumn = column.DataPropertyName;
                string basicSortColumn = SortExtender.GetBasicSortColumn(this);
                SortOrder order = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

                // In programmatic mode the base raises the event without sorting again.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
                base.OnColumnHeaderMouseClick(e);
                column.SortMode = DataGridViewColumnSortMode.Automatic;

                string sort = sortColumn + (order == SortOrder.Ascending ? " ASC" : " DESC") + (basicSortColumn == string.Empty ? string.Empty : ", " + basicSortColumn);
                // A BindingSourceEx sorts through its own Sort, which raises its events and may refuse.
                if (_bs is Collections.BindingSourceEx)
                    ((Collections.BindingSourceEx)_bs).Sort = sort;
                else
                    _bs.Sort = sort;
                foreach (DataGridViewColumn c in Columns)
                    c.HeaderCell.SortGlyphDirection = SortOrder.None;
                column.HeaderCell.SortGlyphDirection = order;
            }
            finally
            {
                _keepPosition = false;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens the export dialog for this grid.
        /// </summary>
        public void ExportData()
        {
            using (Forms.Form_Export frm = new Forms.Form_Export(this))
            {
                frm.ShowDialog(FindForm());
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+F opens the find dialog. Ctrl+C also keeps the current row's fields, which
            // Ctrl+V writes into the row being edited.
            if (e.Control && e.KeyCode == Keys.F)
            {
                new Forms.Form_Cautare(this).Show(FindForm());
                e.Handled = true;
                return;
            }
            if (e.Control && e.KeyCode == Keys.C)
                CopyRow();
            if (e.Control && e.KeyCode == Keys.V && PasteRow())
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        internal void CopyRow()
        {
            DataRowView rowView = _bs == null ? null : _bs.Current as DataRowView;
            if (rowView == null)
                return;

            _copiedRow = new Dictionary<string, object>();
            foreach (DataColumn column in rowView.Row.Table.Columns)
            {
                if (!Settings.CopyPasteExcludedColumns.Contains(column.ColumnName))
                    _copiedRow[column.ColumnName] = rowView[column.ColumnName];
            }
        }

        /// <summary>
        /// Only while the editing toolbar is in edit mode, so only a row being added or changed
        /// is filled. Read-only fields and excluded columns are left as they are.
        /// </summary>
        internal bool PasteRow()
        {
            DataRowView rowView = _bs == null ? null : _bs.Current as DataRowView;
            if (_copiedRow == null || rowView == null || draderexControl == null || !draderexControl.InEditMode)
                return false;

            foreach (KeyValuePair<string, object> field in _copiedRow)
            {
                DataColumn column = rowView.Row.Table.Columns[field.Key];
                if (column != null && !column.ReadOnly && !Settings.CopyPasteExcludedColumns.Contains(field.Key))
                    rowView[field.Key] = field.Value;
            }
            Invalidate();
            return true;
        }

        /// <summary>
        /// True while the detail columns (the bound columns that are hidden) are shown.
        /// </summary>
        [Browsable(false)]
        public bool DetailsVisible
        {
            get { return _detailsVisible; }
        }

        /// <summary>
        /// Shows the hidden bound columns, or hides again the ones it showed.
        /// </summary>
        public void ToogleDetailsVisibility()
        {
            _detailsVisible = !_detailsVisible;
            if (_detailsVisible)
            {
                _detailColumns.Clear();
                foreach (DataGridViewColumn column in Columns)
                {
                    if (!column.Visible && column.DataPropertyName != string.Empty && !(column is DataGridViewScrollBarHelperColumn))
                    {
                        _detailColumns.Add(column);
                        column.Visible = true;
                    }
                }
            }
            else
            {
                foreach (DataGridViewColumn column in _detailColumns)
                    column.Visible = false;
                _detailColumns.Clear();
            }
            ShowHideScrollBarHelperColumn();
            DetailsVisibleChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
