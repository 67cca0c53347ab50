/*
 * Shows an arbitrary data source in a read-only grid, with an optional property/value grid above
 * it when a DataSet carries a table named "ExtraInfo". The constructor picks and binds the main
 * source and sets the record count. The Shown handler then rebuilds the search columns and applies
 * layouts keyed on the bound table's name. The rest hides columns whose header does not match the
 * filter text, paints null and DBNull cells red, and closes the form on Escape.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Functions = ControlLibrary2015.Functions;
using ControlLibrary2015.Datagrids;


namespace ControlLibrary2015.Forms
{
    public partial class Form_CustomCollectionVisualizer : Form
    {

        public Form_CustomCollectionVisualizer(object dataSource) 
        {

            InitializeComponent();
            object ds = null;

            // For a DataSet, the first table not named "ExtraInfo" becomes the main source.
            if (dataSource is DataSet)
            {
                DataSet source = dataSource as DataSet;
                foreach (DataTable dt in source.Tables)
                {
                    if (dt.TableName != "ExtraInfo")
                    {
                        ds = dt;
                        break;
                    }
                }

                // Reached when no table has another name, so the main grid falls back to the first
                // table.
                if (ds==null)
                {
                    ds = source.Tables[0];
                }

                if (source.Tables.Contains("ExtraInfo"))
                {
                    panel_ExtraInfo.Visible = true;
                    // Columns are not generated here, so only the designer columns bound to
                    // "property" and "value" show.
                    dataGridViewEx_ExtraInfo.AutoGenerateColumns = false;
                    dataGridViewEx_ExtraInfo.DataSource = source.Tables["ExtraInfo"];
                    dataGridViewEx_ExtraInfo.ShowHideScrollBarHelperColumn();
                }
            }
            else
            {
                panel_ExtraInfo.Visible = false;
                ds = dataSource;
            }


            dataGridViewEx_Data.AutoGenerateColumns = true;
            dataGridViewEx_Data.DataSource = ds;
            
                // The status text uses the singular form only for exactly 1; 0 gives "0
                // inregistrari".
                int count= dataGridViewEx_Data.BS.Count;
                lbl_Info.Text = count == 1 ? "1 inregistrare" : count +" inregistrari";
            

                    
        }




        private void Form_DataSourceView_Shown(object sender, EventArgs e)
        {
            // Every column's DataPropertyName is added, so search covers all generated columns.
            // This runs after the grid has built its columns from the source.
            dataGridViewEx_Data.Settings.SearchSettings.SearchColumns.Clear();
            foreach (System.Windows.Forms.DataGridViewColumn col in dataGridViewEx_Data.Columns)
            {
                dataGridViewEx_Data.Settings.SearchSettings.SearchColumns.Add(col.DataPropertyName);
            }


            if (dataGridViewEx_Data.DataSource is DataTable)
            {
                switch ((dataGridViewEx_Data.DataSource as DataTable).TableName)
                {
                    case "ParametersCollectionVisualizer":
                        dataGridViewEx_Data.Columns[0].MinimumWidth = 100;
                        dataGridViewEx_Data.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        dataGridViewEx_Data.UseScrollBarHelperColumn = true;
                        dataGridViewEx_Data.ShowHideScrollBarHelperColumn();


                        break;


                    case "DataRowVisualizer":
                        // This layout assumes at least two columns: the first, fixed at 150 and
                        // bold, as the name, and the second, filling the rest, as the value. The
                        // column filter is hidden for this layout.
                        dataGridViewEx_Data.Columns[0].Width = 150;
                        dataGridViewEx_Data.Columns[0].DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
                        dataGridViewEx_Data.Columns[0].DefaultCellStyle.Font = new System.Drawing.Font(dataGridViewEx_Data.Font, FontStyle.Bold);
                        dataGridViewEx_Data.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        dataGridViewEx_Data.UseScrollBarHelperColumn = true;
                        dataGridViewEx_Data.ShowHideScrollBarHelperColumn();
                        panel_FiltreazaColoane.Visible = false;
                        break;

                }

                
            }


        }

        private void txtFiltreazaColoane_TextChanged(object sender, EventArgs e)
        {
            // Empty filter text restores every column.
            if (txt_FiltreazaColoane.Text=="")
            {
                foreach (DataGridViewColumn col in dataGridViewEx_Data.Columns)
                {
                    col.Visible = true;
                }
                    
                    
                return;
            }

            foreach (DataGridViewColumn col in dataGridViewEx_Data.Columns)
            {
                // Matching is a case-insensitive substring test on the header text, so "am" keeps
                // a "Name" column visible and hides "Value".
                if (col.HeaderText.ToLower().Contains(txt_FiltreazaColoane.Text.ToLower()))
                {
                    col.Visible = true;
                }
                else
                {
                    col.Visible = false;
                }
            }
        }

        private void dataGridViewEx1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.Value is DBNull)
                {
                    e.Value = "DBNull";
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                    // A checkbox cell would not show the text, so its background is also painted
                    // red.
                    if (dataGridViewEx_Data.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumnEx)
                    {
                        e.CellStyle.BackColor = Color.Red;
                    }

                    // Returning here skips the null check below, which only applies to real null
                    // values.
                    return;
                }
                if (e.Value == null)
                {
                    e.Value = "null";
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            catch (Exception ex)
            {
                // Formatting errors are logged rather than raised, so painting continues.
                DEBUG.Log(Functions.GetFullErrorMessage(ex, true));
            }

            
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // The designer sets KeyPreview, so Escape closes the form even when a child control
            // has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Having a handler at all stops the grid from showing its default error dialog for bad
        /// cell values.
        /// </summary>
        private void dataGridViewEx_Data_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
    }
}
