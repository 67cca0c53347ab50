/*
 * Computed header and footer rows for a DataGridViewEx are held here, along with the text boxes
 * that show each row's values above or below the grid. A HeaderRowCollection or
 * FooterRowCollection holds FooterRow objects, and each of those owns a ComputedColumnCollection
 * of ComputedColumn entries. AttachRows creates the text boxes and adds them to the grid's parent.
 * RepositionControls later moves those boxes, or a column's custom control, to follow the grid's
 * column layout. RefreshValues fills each box by running DataTable.Compute over the grid's binding
 * source, unless a handler of the grid's refresh event cancels it. All three skip work while the
 * grid's _initializing flag is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;
using System.Data;
using System.Runtime.InteropServices;

namespace ControlLibrary2015.Datagrids.Classes
{
    /// <summary>
    /// Only sets the collection type to Header. That type picks the default row names, the RowType
    /// written onto added rows and the grid event that RefreshValues raises.
    /// </summary>
    public class HeaderRowCollection : CustomRowCollection
    {
       public HeaderRowCollection(DataGridViewEx dataGridView)
            : base(dataGridView)
        {
            _collectionType = RowType.Header;
        }
    }
    
    /// <summary>
    /// The footer counterpart of HeaderRowCollection; rows added here are stamped as Footer rows
    /// and their boxes are placed below the grid.
    /// </summary>
    public class FooterRowCollection : CustomRowCollection
    {
        public FooterRowCollection(DataGridViewEx dataGridView)
            : base(dataGridView)
        {
            _collectionType = RowType.Footer;
        }

    }

    public class CustomRowCollection : CollectionBase, ICloneable
    {
        /// <summary>
        /// Set by the derived constructors and read by Add, RefreshValuesByExternalEvent and the
        /// default row names.
        /// </summary>
        internal RowType _collectionType;
        public CustomRowCollection(DataGridViewEx dataGridView)
        {
            DataGridView = dataGridView;
        }

        /// <summary>
        /// The grid whose parent hosts the text boxes; Add copies it onto every row it receives.
        /// </summary>
        internal DataGridViewEx DataGridView { get; set; }

        /// <summary>
        /// A row with no name gets one from the type and the count before adding, so a footer
        /// collection holding two rows names the next unnamed row "FooterRow2". Add also gives the
        /// row this grid and the collection's RowType.
        /// </summary>
        public virtual void Add(FooterRow fRow)
        {
            if (fRow.Name == null)
                fRow.Name = (_collectionType == RowType.Header ? "HeaderRow" : "FooterRow") + List.Count.ToString();
            fRow.DataGridView = DataGridView;
            fRow.RowType = _collectionType;

            List.Add(fRow);
        }

        public virtual void Remove(FooterRow fRow)
        {
            List.Remove(fRow);
        }

        /// <summary>
        /// Assigning through this setter stores the row as given, without the naming, grid and
        /// RowType stamping that Add performs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FooterRow this[int index]
        {
            get
            {
                return (FooterRow)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Rebuilds the overlay text boxes for every computed column without a custom control and
        /// places each one in line with its grid column. Any exception is swallowed, so a failure
        /// leaves layout partly done.
        /// </summary>
        internal void AttachRows()
        {
            try
            {
                // Nothing is attached for an empty collection, while the grid is initializing, or
                // before the grid has a parent to host the boxes.
                if (this == null || Count == 0)
                    return;

                if (DataGridView._initializing)
                    return;

                if (DataGridView.Parent == null)
                    return;

                // Existing boxes are first taken off the parent so the add further down does not
                // leave duplicates.
                foreach (FooterRow row in this)
                {
                    foreach (ComputedColumn col in row.Columns)
                    {
                        if (col.TextBox != null)
                        {
                            if (DataGridView.Parent.Controls.Contains(col.TextBox))
                                DataGridView.Parent.Controls.Remove(col.TextBox);
                        }
                    }
                }
                // Both offsets start at -20 and gain 20 per row of their type, so the first row
                // sits at offset 0, the second at 20 and the third at 40.
                int deltaTop = -20;
                int deltaBottom = -20;
                DataGridViewColumn dgCol = null;
                foreach (FooterRow row in this)
                {
                    if (row.RowType == RowType.Footer)
                        deltaBottom += 20;
                    else
                        deltaTop += 20;

                    foreach (ComputedColumn colCalculat in row.Columns)
                    {
                        // Columns that supply their own control are not given a text box here;
                        // RepositionControls positions those controls.
                        if (colCalculat.CustomControl == null)
                        {
                            if (DataGridView.Columns.Contains(colCalculat.DataGridColumn))
                                dgCol = DataGridView.Columns[colCalculat.DataGridColumn];
                            else
                                dgCol = null;
                            if (dgCol == null)
                                break;

                            // Search columns get the search text box type and the others a plain
                            // TextBox, created only on the first attach.
                            if (colCalculat.TextBox == null)
                            {
                                if (colCalculat.IsSearchColumn)
                                    colCalculat.TextBox = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
                                else
                                    colCalculat.TextBox = new TextBox();
                            }

                            // If a column was switched to a search column after its box was made,
                            // the plain box is removed and replaced with a search box.
                            if (colCalculat.IsSearchColumn && !(colCalculat.TextBox is ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch))
                            {
                                if (colCalculat.TextBox != null)
                                    DataGridView.Parent.Controls.Remove(colCalculat.TextBox);
                                colCalculat.TextBox = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
                            }

                            if (!colCalculat.IsSearchColumn && colCalculat.TextBox == null)
                            {
                                if (colCalculat.TextBox != null)
                                    DataGridView.Parent.Controls.Remove(colCalculat.TextBox);
                                colCalculat.TextBox = new TextBox();
                            }

                            // The name joins the grid, row and column names, for example
                            // "txt_grid1_FooterRow0_Column1".
                            colCalculat.TextBox.Name = "txt_" + DataGridView.Name + "_" + row.Name + "_" + colCalculat.Name;

                            colCalculat.TextBox.TabStop = false;
                            colCalculat.TextBox.BackColor = System.Drawing.Color.WhiteSmoke;
                            colCalculat.TextBox.ForeColor = DataGridView.DefaultCellStyle.ForeColor;

                            // The box is added to the grid's parent, not the grid, so it sits
                            // outside the grid's client area next to its top or bottom edge.
                            DataGridView.Parent.Controls.Add(colCalculat.TextBox);
                            Rectangle rect = DataGridView.GetColumnDisplayRectangle(dgCol.Index, true);
                            // With a span column, the widths of every column from the next index
                            // through the span column's index are added. A width of 80 followed by
                            // 60 and 70 gives 210.
                            if (colCalculat.DataGridSpanColumn != string.Empty && DataGridView.Columns.Contains(colCalculat.DataGridSpanColumn))
                            {
                                for (int i = dgCol.Index + 1; i <= DataGridView.Columns[colCalculat.DataGridSpanColumn].Index; i++)
                                    rect.Width = rect.Width + DataGridView.GetColumnDisplayRectangle(i, true).Width;
                            }

                            // A display rectangle with Left 0 is replaced by the row-header width,
                            // or 0 when row headers are hidden, so the box starts where the cells
                            // start.
                            colCalculat.TextBox.Left = DataGridView.Left + (rect.Left == 0 ? (DataGridView.RowHeadersVisible ? DataGridView.RowHeadersWidth : 0) : rect.Left);

                            // Footer boxes go below the grid: the first at grid.Bottom and the
                            // second at grid.Bottom + 20. Header boxes go above it: the first at
                            // grid.Top - height and the second 20 pixels higher.
                            if (colCalculat.FooterRow.RowType == RowType.Footer)
                                colCalculat.TextBox.Top = (DataGridView.Bottom + (row.RowType == RowType.Header ? deltaTop : deltaBottom));
                            else
                                colCalculat.TextBox.Top = (DataGridView.Top - (row.RowType == RowType.Header ? deltaTop : deltaBottom) - colCalculat.TextBox.Height);

                            // The width is clipped at the vertical scroll bar. Left 300, Right 420
                            // and a scroll bar at 400 give a width of 100.
                            if (rect.Right > DataGridView.VerticalScrollBar.Left)
                                colCalculat.TextBox.Width = DataGridView.VerticalScrollBar.Left - rect.Left;
                            else
                                colCalculat.TextBox.Width = rect.Width;

                            // Search boxes are editable and white, and they carry the column's
                            // DataPropertyName in Tag for the search control. Computed boxes are
                            // read-only and right-aligned.
                            if (colCalculat.IsSearchColumn)
                            {
                                colCalculat.TextBox.BackColor = System.Drawing.Color.White;
                                colCalculat.TextBox.ReadOnly = false;
                                colCalculat.TextBox.Tag = dgCol.DataPropertyName;
                                ((ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch)colCalculat.TextBox).DataGridView = colCalculat.FooterRow.DataGridView;
                            }
                            else
                            {
                                colCalculat.TextBox.ReadOnly = true;
                                colCalculat.TextBox.TextAlign = HorizontalAlignment.Right;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the boxes or custom controls that already exist to match the current column
        /// layout, without creating any. Any exception is ignored.
        /// </summary>
        internal void RepositionControls()
        {
            try
            {
                if (DataGridView._initializing)
                    return;

                if (DataGridView.Columns.Count == 0 || Count == 0)
                    return;

                // Every row in the collection moves the next row 20 pixels further from the grid,
                // starting at 0.
                int deltaTop = -20;

                foreach (FooterRow row in this)
                {
                    deltaTop += 20;

                    foreach (ComputedColumn col in row.Columns)
                    {
                        // Unlike AttachRows, columns that use a custom control are positioned too;
                        // that control takes precedence over the text box.
                        if (col.TextBox != null || col.CustomControl != null)
                        {
                            if (DataGridView.Columns.Contains(col.DataGridColumn))
                            {

                                DataGridViewColumn dgCol = DataGridView.Columns[col.DataGridColumn];
                                if (dgCol != null)
                                {
                                    Rectangle rect = DataGridView.GetColumnDisplayRectangle(dgCol.Index, true);
                                    if (col.DataGridSpanColumn != string.Empty && DataGridView.Columns.Contains(col.DataGridSpanColumn))
                                    {
                                        for (int i = dgCol.Index + 1; i <= DataGridView.Columns[col.DataGridSpanColumn].Index; i++)
                                        {
                                            Rectangle r = DataGridView.GetColumnDisplayRectangle(i, true);
                                            rect.Width += r.Width;
                                        }
                                    }

                                    // The top, left and width are worked out as in AttachRows,
                                    // using the control's own height for rows placed above the
                                    // grid.
                                    PositionComputedColumnControl(col.CustomControl != null ? col.CustomControl : col.TextBox,
                                        (col.FooterRow.RowType == RowType.Footer ? DataGridView.Bottom + deltaTop : DataGridView.Top - deltaTop - (col.CustomControl != null ? col.CustomControl.Height : col.TextBox.Height)),
                                        DataGridView.Left + (rect.Left == 0 ? (DataGridView.RowHeadersVisible ? DataGridView.RowHeadersWidth : 0) : rect.Left),
                                        (rect.Right > DataGridView.VerticalScrollBar.Left ? DataGridView.VerticalScrollBar.Left - rect.Left : rect.Width));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the given position and width and repaints the control. The parent must be set,
        /// because the z-order step goes through it.
        /// </summary>
        internal void PositionComputedColumnControl(Control control, int top, int left, int width)
        {
            control.Top = top;
            control.Left = left;
            control.Width = width;
            control.Refresh();
            // Moves the control to the index the grid currently holds in its parent's Controls
            // collection, which sets its z-order relative to the grid.
            DataGridView.Parent.Controls.SetChildIndex(control, DataGridView.Parent.Controls.GetChildIndex(DataGridView));
        }

        /// <summary>
        /// Raises the grid's header or footer refresh event and returns true when a handler set
        /// Cancel, which tells RefreshValues to skip its own calculation.
        /// </summary>
        internal bool RefreshValuesByExternalEvent()
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            if (_collectionType == RowType.Header)
                DataGridView.OnRefreshHeaderRowsValues(this, e);
            else
                DataGridView.OnRefreshFooterRowsValues(this, e);

            return e.Cancel;
        }

        /// <summary>
        /// Writes a value into every computed, non-search column's text box. Search columns and
        /// columns with custom controls are left alone.
        /// </summary>
        internal void RefreshValues()
        {
            TextBox control;
            DataGridViewColumn column;
            string filter;
            string operation;
            DataView dataView;
            DataRowView dataRowView;
            string key;
            string childColumnName;
            string keyValue;
            // Shown when Compute fails or no calculation runs before a custom handler.
            object footerValue = "NULL";

            // Both a missing binding source and an empty one count as empty.
            bool isGridBindingSourceEmpty = DataGridView.BS == null || DataGridView.BS.Count == 0;
            if (RefreshValuesByExternalEvent())
            {
                return;
            }

            foreach (FooterRow row in this)
            {
                foreach (ComputedColumn col in row.Columns)
                {
                    if (!col.IsSearchColumn && col.CustomControl == null)
                    {
                        control = col.TextBox;
                        if (control != null)
                        {
                            // A column that fails IsValid shows the literal text "NULL".
                            if (!col.IsValid())
                            {
                                control.Text = "NULL";
                            }
                            else
                            {
                                column = DataGridView.Columns[col.DataGridColumn];

                                // A column name that does not match any grid column shows "0".
                                if (column == null)
                                {
                                    control.Text = string.Format("{0}", 0);
                                }
                                else
                                {
                                    filter = col.Filter;
                                    operation = col.Operation;

                                    // With no data, the column's format is applied to zero; a
                                    // format of "N2" gives "0.00".
                                    if (isGridBindingSourceEmpty)
                                    {
                                        control.Text = string.Format("{0:" + column.InheritedStyle.Format + "}", 0);
                                    }
                                    else
                                    {
                                        // Aggregation runs only when the list holds DataRowView
                                        // items and the column has no custom value event.
                                        if (!col.HasCustomEventForValue && DataGridView.BS[0] is DataRowView)
                                        {
                                            dataView = ((DataRowView)DataGridView.BS[0]).DataView;

                                            // The view's own RowFilter is merged with the column's
                                            // filter, so the total covers only the rows the grid
                                            // shows.
                                            filter = Functions.CompuneFiltru(dataView.RowFilter, filter, "AND");
                                            // For a master-detail child view, a condition is added
                                            // for each parent/child column pair of the relation
                                            // named by DataMember. The values come from the
                                            // parent's current row.
                                            if (DataGridView.BS.List.GetType().Name == "RelatedView")
                                            {
                                                dataRowView = (DataRowView)((BindingSource)DataGridView.BS.DataSource).Current;
                                                for (int i = 0; i < dataRowView.DataView.Table.ChildRelations[DataGridView.BS.DataMember].ParentColumns.Length; i++)
                                                {
                                                    key = dataRowView.DataView.Table.ChildRelations[DataGridView.BS.DataMember].ParentColumns[i].ColumnName;
                                                    childColumnName = dataRowView.DataView.Table.ChildRelations[DataGridView.BS.DataMember].ChildColumns[i].ColumnName;
                                                    keyValue = dataRowView[key].ToString();
                                                    // Single quotes in key values are doubled, so
                                                    // O'Brien becomes 'O''Brien' inside the filter
                                                    // expression.
                                                    filter = Functions.CompuneFiltru(filter, childColumnName + "='" + keyValue.Replace("'", "''") + "'", "AND");
                                                }
                                            }

                                            try
                                            {
                                                // The expression takes the form "SUM(Amount)" for
                                                // operation SUM on a column bound to Amount.
                                                footerValue = dataView.Table.Compute(operation + "(" + column.DataPropertyName + ")", filter);
                                                // Compute gives DBNull when no row matches, and that
                                                // is shown as zero.
                                                if (footerValue == null || footerValue == DBNull.Value)
                                                    footerValue = 0;

                                                footerValue = string.Format("{0:" + column.InheritedStyle.Format + "}", footerValue);
                                            }
                                            catch
                                            {
                                                footerValue = "NULL";
                                            }
                                        }

                                        // The handler gets the current value and may replace it
                                        // before it is shown.
                                        if (col.HasCustomEventForValue)
                                        {
                                            ComputedColumnEventArgs e = new ComputedColumnEventArgs(col.DataGridColumn);
                                            e.Value = footerValue;
                                            col.OnRequestValue(e);
                                            footerValue = e.Value;
                                        }

                                        control.Text = footerValue.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone refers to the same inner row list and
        /// grid as this collection.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// One header or footer line: a name, the grid it belongs to, its position type and its
    /// computed columns.
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter<FooterRow>))]
    public class FooterRow
    {
        private string _name;
        private ComputedColumnCollection _computedColumns;
        internal RowType _rowType = RowType.Footer;

        public FooterRow()
        { 
        
        }

        internal DataGridViewEx DataGridView { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(RowType),"Bottom")]
        [Description("Pozitia pe care va fi afisat elementul: sus sau jos!")]
        internal RowType RowType
        {
            get
            {
                return this._rowType;
            }
            set
            {
                this._rowType = value;
            }
        }
     
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CollectionEditor_FooterRows), typeof(System.Drawing.Design.UITypeEditor))]
        public ComputedColumnCollection Columns
        {
            // The column collection is created on first read, and its back-reference is restored
            // if a designer-assigned collection lacks one.
            get
            {
                if (_computedColumns == null)
                    _computedColumns = new ComputedColumnCollection(this);
                if (_computedColumns.FooterRow == null)
                    _computedColumns.FooterRow = this;
                return _computedColumns;
            }
            set
            {
                _computedColumns = value;
            }
        }

        /// <summary>
        /// Returns the name so designers and collection editors can list rows by name.
        /// </summary>
        public override string ToString()
        {
            return this._name;
        }
    }

    /// <summary>
    /// Holds a row's ComputedColumn entries and gives lookup by index or by bound grid column name.
    /// </summary>
    public class ComputedColumnCollection : CollectionBase
    {
        private FooterRow _footerRow;

        [Browsable(false)]
        internal FooterRow FooterRow
        {
            get
            {
                return _footerRow;
            }
            set
            {
                _footerRow = value;
            }
        }

        public ComputedColumnCollection(FooterRow footerRow)
        {
            this.FooterRow = footerRow;
        }

        /// <summary>
        /// A column that has no row yet gets this collection's row. A column with no name gets
        /// "Column" plus the current count, such as "Column0".
        /// </summary>
        public void Add(ComputedColumn cCol)
        {
            if (cCol.FooterRow == null)
                cCol.FooterRow = this.FooterRow;
            if (cCol.Name == null)
                cCol.Name = "Column" + List.Count.ToString();
            List.Add(cCol);
        }

        /// <summary>
        /// Indexes outside 0..Count-1 throw instead of being ignored.
        /// </summary>
        public void Remove(int index)
        {
            if (index > Count - 1 || index < 0)
            {
                throw new Exception("Index out of bounds");
            }
            else
            {
                List.RemoveAt(index);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComputedColumn this[int index]
        {
            get
            {
                return (ComputedColumn)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        /// <summary>
        /// Returns the first entry whose DataGridColumn matches exactly, or null when none does.
        /// </summary>
        public ComputedColumn this[string columnName]
        {
            get
            {
                for (int i = 0; i < this.List.Count; i++)
                {
                    if (((ComputedColumn)this.List[i]).DataGridColumn == columnName)
                    {
                        return (ComputedColumn)List[i];
                    }
                }
                return null;
            }
        }
    }
}
