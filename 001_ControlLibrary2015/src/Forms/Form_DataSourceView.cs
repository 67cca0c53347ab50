/*
 * Shows a data source in a read-only grid titled by the caller, with a record count in the status
 * bar. Grid data errors are cancelled and collected, and the "Show errors" button lists them. On
 * Shown, search columns and the footer row's span are fitted to the columns the grid generated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ControlLibrary2015.Datagrids.Classes;
using Functions = ControlLibrary2015.Functions;

namespace ControlLibrary2015.Forms
{
    public partial class Form_DataSourceView : Form_Base
    {
        /// <summary>
        /// Messages collected by the DataError handler, in arrival order, with duplicates kept.
        /// </summary>
        private List<string> errors = new List<string>();

        public Form_DataSourceView(object dataSource, string title = "Source view")
        {
            
            InitializeComponent();
            this.Text = title;
            dataGridViewEx_SourceView.AutoGenerateColumns = true;
            _dataSource = dataSource;
            if (dataSource is BindingSource)
            {
                // A DataView from a BindingSource is turned into a new table with ToTable, so the
                // grid shows the view's current rows as a separate table.
                dataGridViewEx_SourceView.DataSource = (dataSource as BindingSource).List is DataView view ? (object)view.ToTable() : (dataSource as BindingSource).List;
            } else if (dataSource is DataRowView || dataSource is DataRow)
            {
                dataGridViewEx_SourceView.DataSource = dataSource;
            }
            else
            {
                dataGridViewEx_SourceView.DataSource = dataSource;
            }



            int count= dataGridViewEx_SourceView.BS.Count;
            lbl_Info.Text = count == 1 ? "1 inregistrare" : count +" inregistrari";
        }

        private object _dataSource = null;

        private void Form_DataSourceView_Shown(object sender, EventArgs e)
        {
            dataGridViewEx_SourceView.Settings.SearchSettings.SearchColumns.Clear();
            foreach (System.Windows.Forms.DataGridViewColumn col in dataGridViewEx_SourceView.Columns)
            {
                dataGridViewEx_SourceView.Settings.SearchSettings.SearchColumns.Add(col.DataPropertyName);
            }

            dataGridViewEx_SourceView.FooterRows[0].Columns[0].DataGridColumn = dataGridViewEx_SourceView.Columns[0].Name;
            // The footer cell spans from the first column to the fourth, or to the last when there
            // are fewer. With 2 columns it ends at Columns[1]; with 10 it ends at Columns[3]. At
            // least one column is needed.
            dataGridViewEx_SourceView.FooterRows[0].Columns[0].DataGridSpanColumn = dataGridViewEx_SourceView.Columns[Math.Min(3, dataGridViewEx_SourceView.Columns.Count - 1)].Name;

            dataGridViewEx_SourceView.FooterRows.AttachRows();

        }

        private void dataGridViewEx1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancel stops the exception from being raised, and the message is kept for later
            // display.
            errors.Add(e.Exception.Message);
            toolStripButton1.Visible = true;
            e.Cancel = true;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // All collected messages are shown in a single dialog, one per line.
            MessageBox.Show(string.Join(Environment.NewLine, errors));
        }
    }
}
