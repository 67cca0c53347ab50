/*
 * A hand-built typed DataSet holding two tables that design-time pickers can fill and bind to.
 * Columns lists grid columns with a Use flag and their index, name, header text, bound field,
 * format and source. DataGridViews lists grids by name, data source and data member. The
 * constructor creates both tables, keeps them in the typed properties and adds them to Tables, so
 * the properties and Tables["Columns"] or Tables["DataGridViews"] refer to the same instances.
 */
using System.ComponentModel;
using System.Data;

namespace ControlLibrary2015.Datasets_INTERNAL
{
    /// <summary>
    /// Tables behind the design-time column and grid pickers: Columns (grid columns to choose
    /// from) and DataGridViews (grids of a form).
    /// </summary>
    [DesignerCategory("code")]
    [ToolboxItem(false)]
    public class DS_Tables : DataSet
    {
        public DS_Tables()
        {
            DataSetName = "DS_Tables";
            Columns = new ColumnsDataTable();
            DataGridViews = new DataGridViewsDataTable();
            Tables.Add(Columns);
            Tables.Add(DataGridViews);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnsDataTable Columns { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridViewsDataTable DataGridViews { get; private set; }

        public class ColumnsDataTable : DataTable
        {
            public ColumnsDataTable() : base("Columns")
            {
                // Inside the table, Columns is the DataTable's own column collection, not
                // DS_Tables.Columns; the column order here is the order the Add methods fill.
                Columns.Add("Use", typeof(bool));
                Columns.Add("Index", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("HeaderText", typeof(string));
                Columns.Add("DataPropertyName", typeof(string));
                Columns.Add("CellFormat", typeof(string));
                Columns.Add("Source", typeof(string));
            }

            public DataRow AddColumnsRow(bool use, int index, string name, string headerText, string dataPropertyName, string cellFormat, string source)
            {
                // Rows.Add takes the values in column order (Use, Index, Name, HeaderText,
                // DataPropertyName, CellFormat, Source) and returns the new row, already added to
                // the table.
                return Rows.Add(use, index, name, headerText, dataPropertyName, cellFormat, source);
            }
        }

        public class DataGridViewsDataTable : DataTable
        {
            public DataGridViewsDataTable() : base("DataGridViews")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("DataSource", typeof(string));
                Columns.Add("DataMember", typeof(string));
            }

            public DataRow AddDataGridViewsRow(string name, string dataSource, string dataMember)
            {
                return Rows.Add(name, dataSource, dataMember);
            }
        }
    }
}
