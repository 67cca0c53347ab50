/*
 * Exports the rows that a DataGridViewEx currently shows to an Excel, XML or delimited text file,
 * with the user choosing which columns to include, their output names and their order. The
 * constructor builds the lookup tables for formats and delimiters. On Load, the last format used
 * for this grid is read from ExportSettings.xml, and LoadSettings fills the column list,
 * delimiters and target path for that format. A format change saves the outgoing format's choices
 * before loading the new ones. Accept saves the settings, then ExportData copies, filters and
 * reshapes the grid's data and writes and opens the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ControlLibrary2015;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Xml;
using ControlLibrary2015.Excel;
using System.IO;

namespace ControlLibrary2015.Forms
{
    /// <summary>
    /// Ends with DialogResult.OK only after a successful export; the Renunt button is the
    /// CancelButton and closes the form without saving anything.
    /// </summary>
    public class Form_Export : System.Windows.Forms.Form
    {
        /// <summary>
        /// When true, the editable header_text of each column becomes the output column name and is
        /// persisted per format; it also makes Column_Coloana editable through LoadSettings.
        /// </summary>
        private bool getHeaderTextForColumn = true;

        /// <summary>
        /// Source grid; its ParentForm.Name and Name prefix every settings key, so it must sit on a
        /// form by the time Load runs.
        /// </summary>
        private ControlLibrary2015.Datagrids.DataGridViewEx _dataGrid;

        /// <summary>
        /// One row per offered column: header_text (output name), coloana (data column name) and
        /// export (bool). The row order becomes the output column order in ExportData.
        /// </summary>
        private System.Data.DataTable dtExportColumns;

        /// <summary>
        /// Format code whose settings are loaded in the controls. During a format change it still
        /// holds the previous code while the combo already holds the new one, which is what lets
        /// SaveSettings store the old format's choices.
        /// </summary>
        private string lastExportType;

        /// <summary>
        /// Maps the text shown in the column-delimiter combo to the characters written, so "TAB"
        /// becomes a tab character; the keys must match the combo's values.
        /// </summary>
        private Dictionary<string, string> columnDelimiters;

        /// <summary>
        /// Optional subfolder appended under the default Export folder; empty means none.
        /// </summary>
        private string _subFolderName;
        private System.ComponentModel.IContainer components;
        private ControlLibrary2015.Datagrids.DataGridViewEx extendedDataGridView_ExportColumns;
        private ControlLibrary2015.TextBoxes.TextBoxExtended txt_Fisier;
        private ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn multiColumnComboboxEx_Format;
        private System.Windows.Forms.Panel panel1;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Renunt;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Accept;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Reset;
        private System.Windows.Forms.Panel panel_Delimiters;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn multiColumnComboboxEx_DelimitatorValori;
        private ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn multiColumnComboboxEx_DelimitatorColoane;
        private System.Windows.Forms.CheckBox chk_IncludeNumeleColoanelor;
        private System.Windows.Forms.Panel panel_Fisier;
        private ControlLibrary2015.Datagrids.DataGridViewEx extendedDataGridView4;
        private ControlLibrary2015.Datagrids.DataGridViewEx extendedDataGridView5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn2;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Coloana;
        private ControlLibrary2015.Datagrids.DataGridViewCheckBoxColumnEx Column_Ok;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;
        private System.Windows.Forms.LinkLabel linkLabel1;

        public Form_Export(DataGridViewEx dataGrid, string subFolderName = "")
        {
            InitializeComponent();

            dtExportColumns = new DataTable();
            _dataGrid = dataGrid;
            _subFolderName = subFolderName;

            // These names must match the DataPropertyName of Column_Coloana and Column_Ok and the
            // keys used in ExportData, SaveSettings and the grid event handlers.
            dtExportColumns.Columns.Add("header_text");
            dtExportColumns.Columns.Add("coloana");
            dtExportColumns.Columns.Add("export", typeof(bool));

            extendedDataGridView_ExportColumns.AutoGenerateColumns = false;
            extendedDataGridView_ExportColumns.DataSource = new BindingSource(dtExportColumns, "");

            DataTable dt = new DataTable();
            dt.Columns.Add("cod");
            dt.Columns.Add("descriere");
            // The cod values are the format codes that LoadSettings, SaveSettings and ExportData
            // switch on, and the lowercase code is used as the file extension.
            dt.Rows.Add("XLS", "Fisier Excel");
            dt.Rows.Add("XML", "Fisier XML");
            dt.Rows.Add("CSV", "Fisier text cu delimitatori (.csv)");
            dt.Rows.Add("TXT", "Fisier text cu delimitatori (.txt)");
            multiColumnComboboxEx_Format.DataGridViewComboBox.AutoGenerateColumns = false;
            multiColumnComboboxEx_Format.DataSource = new BindingSource(dt, "");
            multiColumnComboboxEx_Format.ValueMember = "cod";
            multiColumnComboboxEx_Format.DisplayMember = "cod";

            
            columnDelimiters = new Dictionary<string, string>();
            columnDelimiters.Add(",", ",");
            columnDelimiters.Add(";", ";");
            columnDelimiters.Add(" ", " ");
            columnDelimiters.Add("TAB", "\t");

            DataTable dtDelimitatori = new DataTable();
            dtDelimitatori.Columns.Add("delimitator");
            dtDelimitatori.Rows.Add(",");
            dtDelimitatori.Rows.Add(";");
            dtDelimitatori.Rows.Add(" ");
            dtDelimitatori.Rows.Add("TAB");
            multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.AutoGenerateColumns = false;
            multiColumnComboboxEx_DelimitatorColoane.DataSource = new BindingSource(dtDelimitatori, "");
            multiColumnComboboxEx_DelimitatorColoane.ValueMember = "delimitator";
            multiColumnComboboxEx_DelimitatorColoane.DisplayMember = "delimitator";

            // Clone copies only the schema, so the text-delimiter list holds just the two quote
            // characters and none of the column delimiters.
            DataTable dtDelimitatoriValori = dtDelimitatori.Clone();
            dtDelimitatoriValori.Rows.Add("\"");
            dtDelimitatoriValori.Rows.Add("'");
            multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.AutoGenerateColumns = false;
            multiColumnComboboxEx_DelimitatorValori.DataSource = new BindingSource(dtDelimitatoriValori, "");
            multiColumnComboboxEx_DelimitatorValori.ValueMember = "delimitator";
            multiColumnComboboxEx_DelimitatorValori.DisplayMember = "delimitator";
        }

        /// <summary>
        /// Sets the combo first because LoadSettings reads the format from the combo rather than
        /// from the setting. With no saved value, XLS is used.
        /// </summary>
        private void Form_Export_Load(object sender, EventArgs e)
        {
            XmlSettings xml = new XmlSettings("ExportSettings.xml", "settings");
            lastExportType = xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/LastExportType", "XLS");
            multiColumnComboboxEx_Format.SelectedValue = lastExportType;
            
            LoadSettings();
        }

        /// <summary>
        /// Save must come first: it writes the choices under the old lastExportType. LoadSettings
        /// then switches it to the new code and replaces the controls' contents.
        /// </summary>
        private void multiColumnComboboxEx_Format_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SaveSettings();
            LoadSettings();
        }

        /// <summary>
        /// Builds the filter from the format description and code, for example "Fisier
        /// Excel|*.xls", and starts in the folder of the current path. Cancel leaves the path
        /// unchanged.
        /// </summary>
        private void vistaButton_AlegeFisier_Click(object sender, EventArgs e)
        {
            DataRowView drv = multiColumnComboboxEx_Format.SelectedItem as DataRowView;
            saveFileDialog.Filter = drv["descriere"].ToString().Trim() + "|*." + lastExportType.ToLower();
            saveFileDialog.FileName = Path.GetFileName(txt_Fisier.Text);
            saveFileDialog.InitialDirectory = GetFolderFromFilePath();
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            txt_Fisier.Text = saveFileDialog.FileName;
        }

        /// <summary>
        /// Settings are saved even when the export fails. The button stays disabled during the
        /// export and is re-enabled on failure so the user can correct the input and retry.
        /// </summary>
        private void vistaButton_Accept_Click(object sender, EventArgs e)
        {
            SaveSettings();

            vistaButton_Accept.Enabled = false;
            if (ExportData())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                vistaButton_Accept.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true only after the file is written; every failure shows a message and returns
        /// false. Any exception thrown along the way lands in the outer catch.
        /// </summary>
        private bool ExportData()
        {
            try
            {
                string file = txt_Fisier.Text.Trim();
                if (file == string.Empty)
                {
                    MessageBoxEx.Show("Completati numele fisierului!", System.Drawing.SystemIcons.Error);
                    return false;
                }

                DataTable dt = null;
                BindingSource bs = _dataGrid.BS;
                // Accepts a DataTable, a DataSet table named by DataMember, or a nested
                // BindingSource whose DataView is copied with its own view applied. Any other
                // source leaves dt null.
                if (bs.DataSource is DataTable)
                    dt = bs.DataSource as DataTable;
                else if (bs.DataSource is DataSet)
                    dt = (bs.DataSource as DataSet).Tables[bs.DataMember] as DataTable;
                else if (bs.DataSource is BindingSource)
                    dt = ((bs.DataSource as BindingSource).List as DataView).ToTable();

                if (dt == null)
                {
                    MessageBoxEx.Show("Nu am putut exporta datele!" + Environment.NewLine + "Contactati furnizorul programului!", "Eroare", MessageBoxButtonsEx.Accept, SystemIcons.Error);
                    return false;
                }

                // Reapplies the grid's Filter and Sort and copies the result, so the file matches
                // what the grid shows. The removals and renames that follow work on this copy, not
                // on the grid's table.
                dt = new DataView(dt, bs.Filter, bs.Sort, DataViewRowState.CurrentRows).ToTable();
                if (dt.Rows.Count == 0)
                {
                    MessageBoxEx.Show("Nu sunt date de exportat!", "Eroare", MessageBoxButtonsEx.Accept, SystemIcons.Warning);
                    return false;
                }

                // Columns hidden from export are dropped whatever their check state.
                if (_dataGrid.Settings.ExportSettings.HiddenColumns != null)
                {
                    foreach (string colName in _dataGrid.Settings.ExportSettings.HiddenColumns)
                    {
                        if (dt.Columns.Contains(colName))
                        {
                            dt.Columns.Remove(colName);
                        }
                    }
                }

                // iOrdinal is both the count of kept columns and the next position. Each checked
                // row moves its column to that position, in list order. With data columns A,B,C
                // and checked rows B then A, the result is B,A,C; columns not in the list stay
                // after the exported ones.
                int iOrdinal = 0;
                foreach (DataRow dr in dtExportColumns.Rows)
                {
                    if (dt.Columns.Contains(dr["coloana"].ToString()))
                    {
                        if (!Functions.ParseBoolObject(dr["export"]))
                        {
                            dt.Columns.Remove(dr["coloana"].ToString());
                        }
                        else
                        {
                            // The column is renamed before SetOrdinal looks it up by its new name.
                            // A header equal to another column's name makes DataColumn throw a
                            // duplicate-name exception, which ends in the outer catch.
                            string header = dt.Columns[dr["coloana"].ToString()].ColumnName;
                            if (getHeaderTextForColumn)
                                header = dr["header_text"].ToString();

                            dt.Columns[dr["coloana"].ToString()].ColumnName = header;
                            dt.Columns[header].SetOrdinal(iOrdinal);
                            iOrdinal += 1;
                        }
                    }
                }

                // Zero means no checked row matched a column of the data.
                if (iOrdinal == 0)
                {
                    MessageBoxEx.Show("Alegeti cel putin o coloana!", SystemIcons.Warning);
                    return false;
                }

                switch (lastExportType)
                {
                    case "XLS":
                        DataSetHelper.CreateWorkbook(file, dt);
                        break;
                    case "XML":
                        // Passing false writes only this table, not related tables.
                        dt.WriteXml(file, false);
                        break;
                    case "CSV":
                    case "TXT":
                        ExportToText(dt);
                        break;
                }

                // Opens the file with the application that Windows associates with its extension.
                // The file is written by now, so a missing viewer does not fail the export.
                try
                {
                    System.Diagnostics.Process.Start(file);
                }
                catch
                {
                }

                return true;
            }
            catch (Exception ex)
            {
                // Covers failures from any format, not only Excel, despite the caption.
                MessageBox.Show(ex.Message, "Eroare la exportul datelor in Excel!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Writes one line per row, with a delimiter between values only, so no delimiter follows
        /// the last value. Header names are written without text delimiters or escaping. The column
        /// delimiter is mapped through columnDelimiters, while the text delimiter is used exactly
        /// as selected.
        /// </summary>
        private void ExportToText(DataTable dt)
        {
            String columnDelimiter = columnDelimiters[multiColumnComboboxEx_DelimitatorColoane.SelectedValue.ToString()];
            String textDelimiter = multiColumnComboboxEx_DelimitatorValori.SelectedValue.ToString();

            // Passing false overwrites any existing file.
            StreamWriter sw = new StreamWriter(txt_Fisier.Text.Trim(), false);
            int iColCount = dt.Columns.Count;
            if (chk_IncludeNumeleColoanelor.Checked)
            {
                for (int i = 0; i < iColCount; i++)
                {
                    sw.Write(dt.Columns[i].ColumnName);
                    if (i < iColCount - 1)
                    {
                        sw.Write(columnDelimiter);
                    }
                }

                sw.WriteLine();
            }

            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i < iColCount; i++)
                {
                    // A null cell writes nothing, not even the text delimiters, so null and empty
                    // text differ. With "," and "\"", the row (1, null, "") becomes "1",,"". A text
                    // delimiter inside a value is doubled, so a"b is written "a""b".
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        sw.Write(textDelimiter + dr[i].ToString().Replace(textDelimiter, textDelimiter + textDelimiter) + textDelimiter);
                    }
                    if (i < iColCount - 1)
                    {
                        sw.Write(columnDelimiter);
                    }
                }

                sw.WriteLine();
            }

            sw.Close();
        }

        /// <summary>
        /// Rebuilds everything for the format in the combo: panel visibility, delimiter defaults
        /// (",", "\"" and column names on), the target path and the column list. Grid columns come
        /// first, when bound, visible and not image columns; for a repeated DataPropertyName the
        /// first one wins. Remaining DataTable columns are added with their own name as header, so
        /// unbound data columns are offered too.
        /// </summary>
        private void LoadSettings()
        {
            XmlSettings xml = new XmlSettings("ExportSettings.xml", "settings");
            lastExportType = multiColumnComboboxEx_Format.SelectedValue.ToString();
            switch (lastExportType)
            {
                case "XLS":
                    panel_Delimiters.Visible = false;
                    break;

                case "XML":
                    panel_Delimiters.Visible = false;
                    break;

                case "CSV":
                    panel_Delimiters.Visible = true;

                    multiColumnComboboxEx_DelimitatorColoane.SelectedValue = xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnDelimiter", ",");
                    multiColumnComboboxEx_DelimitatorValori.SelectedValue = xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/TextDelimiter", "\"");
                    chk_IncludeNumeleColoanelor.Checked = Functions.ParseBoolObject(xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnNamesOnFirstRow", "True"));

                    break;

                case "TXT":
                    panel_Delimiters.Visible = true;

                    multiColumnComboboxEx_DelimitatorColoane.SelectedValue = xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnDelimiter", ",");
                    multiColumnComboboxEx_DelimitatorValori.SelectedValue = xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/TextDelimiter", "\"");
                    chk_IncludeNumeleColoanelor.Checked = Functions.ParseBoolObject(xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnNamesOnFirstRow", "True"));

                    break;
            }

            // The output name is editable only when custom headers are in use.
            Column_Coloana.ReadOnly = !getHeaderTextForColumn;

            // Cleared first so that switching formats does not duplicate rows.
            dtExportColumns.Clear();

            // The file name is generated fresh each time, so only the folder is restored.
            // GetFileName uses lastExportType, which is why it has been set above. The default
            // argument is evaluated eagerly, so GetDefaultFolderName creates its folders even when
            // a folder is saved.
            txt_Fisier.Text = Path.GetFullPath(xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/Folder", GetDefaultFolderName()) + "/" + GetFileName());

            Dictionary<string, ExportColumn> dictColumns = new Dictionary<string, ExportColumn>();
            foreach (DataGridViewColumn c in _dataGrid.Columns)
            {
                if (c.DataPropertyName != string.Empty && c.Visible && !(c is DataGridViewImageColumn))
                    if (!dictColumns.ContainsKey(c.DataPropertyName))
                        dictColumns.Add(c.DataPropertyName, new ExportColumn { ColumnName = c.DataPropertyName, HeaderText = c.HeaderText == string.Empty ? c.DataPropertyName : c.HeaderText });
            }
            if (_dataGrid.DataTable != null)
            {
                foreach (DataColumn c in _dataGrid.DataTable.Columns)
                {
                    if (!dictColumns.ContainsKey(c.ColumnName))
                        dictColumns.Add(c.ColumnName, new ExportColumn { ColumnName = c.ColumnName, HeaderText = c.ColumnName });
                }
            }

            string header;
            foreach (ExportColumn c in dictColumns.Values)
            {
                if (c.ColumnName == "freezeColumn")
                    continue;

                if (_dataGrid.Settings.ExportSettings.HiddenColumns != null && _dataGrid.Settings.ExportSettings.HiddenColumns.Contains(c.ColumnName))
                    continue;

                header = c.HeaderText;
                // A saved export flag wins; otherwise only columns listed in ExportColumns start
                // checked.
                header = getHeaderTextForColumn ? xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/" + c.ColumnName + "/HeaderText", header) : header;

                dtExportColumns.Rows.Add(
                    header
                    , c.ColumnName
                    , xml.GetSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/" + c.ColumnName + "/Export", _dataGrid.Settings.ExportSettings.ExportColumns.Contains(c.ColumnName).ToString())
                );

            }            
        }

        /// <summary>
        /// LastExportType is taken from the combo, which may already show the new format, while
        /// everything else goes under lastExportType. The export flag is stored as the bool's text,
        /// "True" or "False". Delimiter settings are kept only for CSV and TXT.
        /// </summary>
        private void SaveSettings()
        {
            XmlSettings xml = new XmlSettings("ExportSettings.xml", "settings");

            xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/LastExportType", multiColumnComboboxEx_Format.SelectedValue.ToString());
            xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/Folder", GetFolderFromFilePath());

            if (lastExportType == "CSV" || lastExportType == "TXT")
            {
                xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnDelimiter", multiColumnComboboxEx_DelimitatorColoane.SelectedValue.ToString());
                xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/TextDelimiter", multiColumnComboboxEx_DelimitatorValori.SelectedValue.ToString());
                xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/ColumnNamesOnFirstRow", chk_IncludeNumeleColoanelor.Checked.ToString());
            }

            foreach (DataRow dr in dtExportColumns.Rows)
            {
                if (getHeaderTextForColumn)
                    xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/" + dr["coloana"].ToString().Trim() + "/HeaderText", dr["header_text"].ToString());
                xml.PutSetting(_dataGrid.ParentForm.Name + "/" + _dataGrid.Name + "/ExportSettings/" + lastExportType + "/" + dr["coloana"].ToString().Trim() + "/Export", dr["export"].ToString());
            }
        }

        /// <summary>
        /// Uses an Export folder beside the startup folder; for example, a startup folder
        /// C:\App\bin gives C:\App\Export. The folder and the optional subfolder are created if
        /// missing, and GetFullPath normalises the mixed separators.
        /// </summary>
        private string GetDefaultFolderName()
        {
            string folder = Path.GetFullPath(Application.StartupPath + "/../Export");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            if (_subFolderName != string.Empty)
            {
                folder = folder + "/" + _subFolderName;
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return Path.GetFullPath(folder);
        }

        /// <summary>
        /// For "C:\Export\a.xls" this returns "C:\Export".
        /// </summary>
        public string GetFolderFromFilePath()
        {
            // A blank name has no folder: SaveSettings then keeps the saved one and ExportData asks for a name.
            return txt_Fisier.Text.Trim() == string.Empty ? string.Empty : Path.GetDirectoryName(txt_Fisier.Text);
        }

        /// <summary>
        /// Takes the part after the first underscore of the grid name, so both
        /// "dataGridViewEx_Clienti" and "dataGridViewEx_Clienti_Old" give "Clienti"; a name without
        /// an underscore is used whole. It then appends "_", the local time as dd.MM.yyyy HH.mm.ss,
        /// and the lowercase format code as the extension.
        /// </summary>
        public string GetFileName()
        {
            string filename = string.Empty;
            string[] strs = _dataGrid.Name.Split('_');
            if (strs.Length > 1)
            {
                filename = strs[1];
            }
            else
            {
                filename = strs[0].Replace("dataGridViewEx_", "");
            }

            filename = filename + "_" + DateTime.Now.ToString("dd.MM.yyyy HH.mm.ss") + "." + lastExportType.ToLower();
            return filename;
        }

        /// <summary>
        /// Restores the column list to the grid's defaults, ignoring saved headers and flags.
        /// Nothing is removed from ExportSettings.xml; the saved values are overwritten at the next
        /// SaveSettings. Delimiters and path are left as they are.
        /// </summary>
        private void vistaButton_Reset_Click(object sender, EventArgs e)
        {
            dtExportColumns.Clear();
            XmlSettings xml = new XmlSettings("ExportSettings.xml", "settings");

            string header;
            Dictionary<string, ExportColumn> dictColumns = new Dictionary<string, ExportColumn>();
            foreach (DataGridViewColumn c in _dataGrid.Columns)
            {
                if (_dataGrid.Settings.ExportSettings.HiddenColumns != null && _dataGrid.Settings.ExportSettings.HiddenColumns.Contains(c.DataPropertyName)) continue;

                if (c.DataPropertyName != string.Empty && c.Visible && !(c is DataGridViewImageColumn))
                    if (!dictColumns.ContainsKey(c.DataPropertyName))
                        dictColumns.Add(c.DataPropertyName, new ExportColumn { ColumnName = c.DataPropertyName, HeaderText = c.HeaderText == string.Empty ? c.DataPropertyName : c.HeaderText });
            }

            if (_dataGrid.DataTable != null)
            {
                foreach (DataColumn c in _dataGrid.DataTable.Columns)
                {
                    if (_dataGrid.Settings.ExportSettings.HiddenColumns != null && _dataGrid.Settings.ExportSettings.HiddenColumns.Contains(c.ColumnName)) continue;

                    if (!dictColumns.ContainsKey(c.ColumnName))
                        dictColumns.Add(c.ColumnName, new ExportColumn { ColumnName = c.ColumnName, HeaderText = c.ColumnName });
                }
            }

            foreach (ExportColumn c in dictColumns.Values)
            {
                header = c.HeaderText;

                dtExportColumns.Rows.Add(
                    header
                    , c.ColumnName
                    , _dataGrid.Settings.ExportSettings.ExportColumns.Contains(c.ColumnName).ToString()
                );
            }
        }

        /// <summary>
        /// Unchecked rows get WhiteSmoke for the normal, selected and current-cell colours, so
        /// selection does not hide that they are excluded.
        /// </summary>
        private void extendedDataGridView_ExportColumns_RequestCustomColor(CustomColorEventArgs e)
        {
            if (!Functions.ParseBoolObject(e.RowView["export"]))
            {
                e.DrawMode = DrawingMode.Custom;
                e.DrawColor = Color.WhiteSmoke;
                e.SelectionColor = e.DrawColor;
                e.CurrentCellSelectionColor = e.DrawColor;
            }
        }

        /// <summary>
        /// Column_Ok is read-only, so a click toggles the bound export value here instead; RowIndex
        /// -1 is the header row. InvalidateRow repaints the row so RequestCustomColor applies the
        /// new colour.
        /// </summary>
        private void extendedDataGridView_ExportColumns_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex == Column_Ok.Index)
            {
                DataRowView drv = extendedDataGridView_ExportColumns.Rows[e.RowIndex].DataBoundItem as DataRowView;
                drv["export"] = !Functions.ParseBoolObject(drv["export"]);
                extendedDataGridView_ExportColumns.InvalidateRow(e.RowIndex);
            }
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler used above: Load, the format
        /// SelectionChangeCommitted, the Accept and Reset clicks, linkLabel1's Click to the file
        /// chooser, and the column grid's CellClick and RequestCustomColor. The bottom-docked
        /// panels stack from the bottom up in reverse order of adding, leaving panel2 to fill the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.extendedDataGridView_ExportColumns = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_Coloana = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Ok = new ControlLibrary2015.Datagrids.DataGridViewCheckBoxColumnEx();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.txt_Fisier = new ControlLibrary2015.TextBoxes.TextBoxExtended();
            this.multiColumnComboboxEx_Format = new ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn4 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vistaButton_Renunt = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Reset = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Accept = new ControlLibrary2015.Buttons.VistaButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panel_Delimiters = new System.Windows.Forms.Panel();
            this.chk_IncludeNumeleColoanelor = new System.Windows.Forms.CheckBox();
            this.multiColumnComboboxEx_DelimitatorValori = new ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn3 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.multiColumnComboboxEx_DelimitatorColoane = new ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn2 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel_Fisier = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.extendedDataGridView4 = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.extendedDataGridView5 = new ControlLibrary2015.Datagrids.DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_ExportColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_Format)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_Format.DataGridViewComboBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_Delimiters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorValori)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorColoane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox)).BeginInit();
            this.panel_Fisier.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView5)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedDataGridView_ExportColumns
            // 
            this.extendedDataGridView_ExportColumns.AllowUserToAddRows = false;
            this.extendedDataGridView_ExportColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.extendedDataGridView_ExportColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.extendedDataGridView_ExportColumns.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.extendedDataGridView_ExportColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.extendedDataGridView_ExportColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Coloana,
            this.Column_Ok,
            this.dataGridViewScrollBarHelperColumn1});
            this.extendedDataGridView_ExportColumns.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.extendedDataGridView_ExportColumns.Location = new System.Drawing.Point(14, 36);
            this.extendedDataGridView_ExportColumns.Name = "extendedDataGridView_ExportColumns";
            this.extendedDataGridView_ExportColumns.RowHeadersVisible = false;
            this.extendedDataGridView_ExportColumns.RowTemplateEx.Height = 20;
            this.extendedDataGridView_ExportColumns.Settings.SearchSettings.SearchColumns.Add("header_text");
            this.extendedDataGridView_ExportColumns.Settings.SearchSettings.SearchColumns.Add("export");
            this.extendedDataGridView_ExportColumns.Size = new System.Drawing.Size(248, 188);
            this.extendedDataGridView_ExportColumns.TabIndex = 0;
            this.extendedDataGridView_ExportColumns.UseScrollBarHelperColumn = true;
            this.extendedDataGridView_ExportColumns.RequestCustomColor += new ControlLibrary2015.Datagrids.CustomColorEventHandler(this.extendedDataGridView_ExportColumns_RequestCustomColor);
            this.extendedDataGridView_ExportColumns.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.extendedDataGridView_ExportColumns_CellClick);
            // 
            // Column_Coloana
            // 
            this.Column_Coloana.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Coloana.DataPropertyName = "header_text";
            this.Column_Coloana.HeaderText = "Coloana";
            this.Column_Coloana.MinimumWidth = 100;
            this.Column_Coloana.Name = "Column_Coloana";
            // 
            // Column_Ok
            // 
            this.Column_Ok.CheckBox.AutoSize = true;
            this.Column_Ok.CheckBox.BackColor = System.Drawing.Color.Transparent;
            this.Column_Ok.CheckBox.Location = new System.Drawing.Point(208, 4);
            this.Column_Ok.CheckBox.Name = "";
            this.Column_Ok.CheckBox.Size = new System.Drawing.Size(15, 14);
            this.Column_Ok.CheckBox.TabIndex = 2;
            this.Column_Ok.CheckBox.UseVisualStyleBackColor = false;
            this.Column_Ok.CheckBox.Visible = false;
            this.Column_Ok.DataPropertyName = "export";
            this.Column_Ok.DefaultHeaderCellType = typeof(ControlLibrary2015.Datagrids.DataGridViewCheckBoxColumnHeaderCell);
            this.Column_Ok.HeaderText = "";
            this.Column_Ok.Name = "Column_Ok";
            this.Column_Ok.ReadOnly = true;
            this.Column_Ok.Width = 30;
            // 
            // dataGridViewScrollBarHelperColumn1
            // 
            this.dataGridViewScrollBarHelperColumn1.HeaderText = "";
            this.dataGridViewScrollBarHelperColumn1.Name = "dataGridViewScrollBarHelperColumn1";
            this.dataGridViewScrollBarHelperColumn1.ReadOnly = true;
            this.dataGridViewScrollBarHelperColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewScrollBarHelperColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewScrollBarHelperColumn1.Width = 17;
            // 
            // txt_Fisier
            // 
            this.txt_Fisier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Fisier.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_Fisier.Location = new System.Drawing.Point(14, 24);
            this.txt_Fisier.Multiline = true;
            this.txt_Fisier.Name = "txt_Fisier";
            this.txt_Fisier.Size = new System.Drawing.Size(248, 65);
            this.txt_Fisier.TabIndex = 1;
            this.txt_Fisier.Text = "C:\\TEMP\\XLS-2809-143452.XLS    ";
            this.txt_Fisier.UseEnterAsTab = false;
            // 
            // multiColumnComboboxEx_Format
            // 
            this.multiColumnComboboxEx_Format.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multiColumnComboboxEx_Format.AutoSizePopupWidth = false;
            // 
            // multiColumnComboboxEx_Format.DataGridViewComboBox
            // 
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.AllwaysPositionOnLastRow = false;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.BackgroundColor = System.Drawing.Color.White;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.ColumnHeadersHeight = 4;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.ColumnHeadersVisible = false;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column4,
            this.Column3,
            this.dataGridViewScrollBarHelperColumn4});
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Location = new System.Drawing.Point(1, 1);
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Name = "extendedDataGridView1";
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.ReadOnly = true;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.RowTemplateEx.Height = 20;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Settings.SearchSettings.SearchColumns.Add("descriere");
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.Size = new System.Drawing.Size(298, 230);
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.TabIndex = 0;
            this.multiColumnComboboxEx_Format.DataGridViewComboBox.UseScrollBarHelperColumn = true;
            this.multiColumnComboboxEx_Format.DisplayMember = "descriere";
            this.multiColumnComboboxEx_Format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.multiColumnComboboxEx_Format.DropDownWidth = 300;
            this.multiColumnComboboxEx_Format.Location = new System.Drawing.Point(14, 12);
            this.multiColumnComboboxEx_Format.Name = "multiColumnComboboxEx_Format";
            this.multiColumnComboboxEx_Format.Size = new System.Drawing.Size(248, 20);
            this.multiColumnComboboxEx_Format.TabIndex = 3;
            this.multiColumnComboboxEx_Format.ValueMember = "cod";
            this.multiColumnComboboxEx_Format.SelectionChangeCommitted += new System.EventHandler(this.multiColumnComboboxEx_Format_SelectionChangeCommitted);
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.DataPropertyName = "Descriere";
            this.Column4.HeaderText = "Descriere";
            this.Column4.MinimumWidth = 100;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "cod";
            this.Column3.HeaderText = "";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 40;
            // 
            // dataGridViewScrollBarHelperColumn4
            // 
            this.dataGridViewScrollBarHelperColumn4.HeaderText = "";
            this.dataGridViewScrollBarHelperColumn4.Name = "dataGridViewScrollBarHelperColumn4";
            this.dataGridViewScrollBarHelperColumn4.ReadOnly = true;
            this.dataGridViewScrollBarHelperColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewScrollBarHelperColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewScrollBarHelperColumn4.Width = 17;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.vistaButton_Renunt);
            this.panel1.Controls.Add(this.vistaButton_Reset);
            this.panel1.Controls.Add(this.vistaButton_Accept);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 410);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(274, 46);
            this.panel1.TabIndex = 4;
            // 
            // vistaButton_Renunt
            // 
            this.vistaButton_Renunt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Renunt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Renunt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton_Renunt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.vistaButton_Renunt.Location = new System.Drawing.Point(187, 6);
            this.vistaButton_Renunt.Name = "vistaButton_Renunt";
            this.vistaButton_Renunt.Size = new System.Drawing.Size(75, 34);
            this.vistaButton_Renunt.TabIndex = 0;
            this.vistaButton_Renunt.Text = "&Renunt";
            this.vistaButton_Renunt.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Renunt.TextCustom.Text = null;
            // 
            // vistaButton_Reset
            // 
            this.vistaButton_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vistaButton_Reset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.vistaButton_Reset.Location = new System.Drawing.Point(14, 6);
            this.vistaButton_Reset.Name = "vistaButton_Reset";
            this.vistaButton_Reset.Size = new System.Drawing.Size(75, 34);
            this.vistaButton_Reset.TabIndex = 0;
            this.vistaButton_Reset.Text = "Reseteza setari";
            this.vistaButton_Reset.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Reset.TextCustom.Text = null;
            this.vistaButton_Reset.Click += new System.EventHandler(this.vistaButton_Reset_Click);
            // 
            // vistaButton_Accept
            // 
            this.vistaButton_Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Accept.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Accept.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.vistaButton_Accept.Location = new System.Drawing.Point(110, 6);
            this.vistaButton_Accept.Name = "vistaButton_Accept";
            this.vistaButton_Accept.Size = new System.Drawing.Size(75, 34);
            this.vistaButton_Accept.TabIndex = 0;
            this.vistaButton_Accept.Text = "&Accept";
            this.vistaButton_Accept.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Accept.TextCustom.Text = null;
            this.vistaButton_Accept.Click += new System.EventHandler(this.vistaButton_Accept_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.multiColumnComboboxEx_Format);
            this.panel2.Controls.Add(this.extendedDataGridView_ExportColumns);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(274, 230);
            this.panel2.TabIndex = 5;
            // 
            // panel_Delimiters
            // 
            this.panel_Delimiters.Controls.Add(this.chk_IncludeNumeleColoanelor);
            this.panel_Delimiters.Controls.Add(this.multiColumnComboboxEx_DelimitatorValori);
            this.panel_Delimiters.Controls.Add(this.multiColumnComboboxEx_DelimitatorColoane);
            this.panel_Delimiters.Controls.Add(this.label4);
            this.panel_Delimiters.Controls.Add(this.label3);
            this.panel_Delimiters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Delimiters.Location = new System.Drawing.Point(0, 230);
            this.panel_Delimiters.Name = "panel_Delimiters";
            this.panel_Delimiters.Size = new System.Drawing.Size(274, 85);
            this.panel_Delimiters.TabIndex = 6;
            // 
            // chk_IncludeNumeleColoanelor
            // 
            this.chk_IncludeNumeleColoanelor.AutoSize = true;
            this.chk_IncludeNumeleColoanelor.Location = new System.Drawing.Point(14, 64);
            this.chk_IncludeNumeleColoanelor.Name = "chk_IncludeNumeleColoanelor";
            this.chk_IncludeNumeleColoanelor.Size = new System.Drawing.Size(219, 17);
            this.chk_IncludeNumeleColoanelor.TabIndex = 5;
            this.chk_IncludeNumeleColoanelor.Text = "Include numele coloanelor pe primul rand";
            this.chk_IncludeNumeleColoanelor.UseVisualStyleBackColor = true;
            // 
            // multiColumnComboboxEx_DelimitatorValori
            // 
            this.multiColumnComboboxEx_DelimitatorValori.AutoSizePopupWidth = false;
            // 
            // multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox
            // 
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.AllwaysPositionOnLastRow = false;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.BackgroundColor = System.Drawing.Color.White;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.ColumnHeadersHeight = 21;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column7,
            this.dataGridViewScrollBarHelperColumn3});
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Location = new System.Drawing.Point(1, 1);
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Name = "extendedDataGridView2";
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.ReadOnly = true;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.RowTemplateEx.Height = 20;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Settings.SearchSettings.SearchColumns.Add("delimitator");
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.Size = new System.Drawing.Size(128, 230);
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.TabIndex = 0;
            this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox.UseScrollBarHelperColumn = true;
            this.multiColumnComboboxEx_DelimitatorValori.DisplayMember = "delimitator";
            this.multiColumnComboboxEx_DelimitatorValori.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.multiColumnComboboxEx_DelimitatorValori.DropDownWidth = 130;
            this.multiColumnComboboxEx_DelimitatorValori.Location = new System.Drawing.Point(112, 35);
            this.multiColumnComboboxEx_DelimitatorValori.Name = "multiColumnComboboxEx_DelimitatorValori";
            this.multiColumnComboboxEx_DelimitatorValori.Size = new System.Drawing.Size(121, 20);
            this.multiColumnComboboxEx_DelimitatorValori.TabIndex = 4;
            this.multiColumnComboboxEx_DelimitatorValori.ValueMember = "delimitator";
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.DataPropertyName = "delimitator";
            this.Column7.HeaderText = "Delimitator";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // dataGridViewScrollBarHelperColumn3
            // 
            this.dataGridViewScrollBarHelperColumn3.HeaderText = "";
            this.dataGridViewScrollBarHelperColumn3.Name = "dataGridViewScrollBarHelperColumn3";
            this.dataGridViewScrollBarHelperColumn3.ReadOnly = true;
            this.dataGridViewScrollBarHelperColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewScrollBarHelperColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewScrollBarHelperColumn3.Width = 17;
            // 
            // multiColumnComboboxEx_DelimitatorColoane
            // 
            this.multiColumnComboboxEx_DelimitatorColoane.AutoSizePopupWidth = false;
            // 
            // multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox
            // 
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.AllwaysPositionOnLastRow = false;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.BackgroundColor = System.Drawing.Color.White;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.ColumnHeadersHeight = 21;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.dataGridViewScrollBarHelperColumn2});
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Location = new System.Drawing.Point(1, 1);
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Name = "extendedDataGridView3";
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.ReadOnly = true;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.RowTemplateEx.Height = 20;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Settings.SearchSettings.SearchColumns.Add("delimitator");
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.Size = new System.Drawing.Size(128, 230);
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.TabIndex = 0;
            this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox.UseScrollBarHelperColumn = true;
            this.multiColumnComboboxEx_DelimitatorColoane.DisplayMember = "delimitator";
            this.multiColumnComboboxEx_DelimitatorColoane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.multiColumnComboboxEx_DelimitatorColoane.DropDownWidth = 130;
            this.multiColumnComboboxEx_DelimitatorColoane.Location = new System.Drawing.Point(112, 6);
            this.multiColumnComboboxEx_DelimitatorColoane.Name = "multiColumnComboboxEx_DelimitatorColoane";
            this.multiColumnComboboxEx_DelimitatorColoane.Size = new System.Drawing.Size(121, 20);
            this.multiColumnComboboxEx_DelimitatorColoane.TabIndex = 4;
            this.multiColumnComboboxEx_DelimitatorColoane.ValueMember = "delimitator";
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "delimitator";
            this.Column1.HeaderText = "Delimitator";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // dataGridViewScrollBarHelperColumn2
            // 
            this.dataGridViewScrollBarHelperColumn2.HeaderText = "";
            this.dataGridViewScrollBarHelperColumn2.Name = "dataGridViewScrollBarHelperColumn2";
            this.dataGridViewScrollBarHelperColumn2.ReadOnly = true;
            this.dataGridViewScrollBarHelperColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewScrollBarHelperColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewScrollBarHelperColumn2.Width = 17;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 38);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Delimitator valori";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 9);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Delimitator coloane";
            // 
            // panel_Fisier
            // 
            this.panel_Fisier.Controls.Add(this.linkLabel1);
            this.panel_Fisier.Controls.Add(this.txt_Fisier);
            this.panel_Fisier.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Fisier.Location = new System.Drawing.Point(0, 315);
            this.panel_Fisier.Name = "panel_Fisier";
            this.panel_Fisier.Size = new System.Drawing.Size(274, 95);
            this.panel_Fisier.TabIndex = 7;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.MediumBlue;
            this.linkLabel1.Location = new System.Drawing.Point(11, 6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(102, 13);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Alege fisier export ...";
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.MediumBlue;
            this.linkLabel1.Click += new System.EventHandler(this.vistaButton_AlegeFisier_Click);
            // 
            // extendedDataGridView4
            // 
            this.extendedDataGridView4.AllwaysPositionOnLastRow = false;
            this.extendedDataGridView4.BackgroundColor = System.Drawing.Color.White;
            this.extendedDataGridView4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.BackColor = System.Drawing.SystemColors.Control;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.Font = new System.Drawing.Font("Arial", 7F);
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.ForeColor = System.Drawing.SystemColors.WindowText;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.extendedDataGridView4.ColumnHeadersDefaultCellStyleEx.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.extendedDataGridView4.ColumnHeadersHeight = 4;
            this.extendedDataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.extendedDataGridView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedDataGridView4.Location = new System.Drawing.Point(0, 0);
            this.extendedDataGridView4.Name = "extendedDataGridView4";
            this.extendedDataGridView4.ReadOnly = true;
            this.extendedDataGridView4.RowTemplateEx.Height = 20;
            this.extendedDataGridView4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.extendedDataGridView4.Size = new System.Drawing.Size(241, 165);
            this.extendedDataGridView4.TabIndex = 0;
            // 
            // extendedDataGridView5
            // 
            this.extendedDataGridView5.AllwaysPositionOnLastRow = false;
            this.extendedDataGridView5.BackgroundColor = System.Drawing.Color.White;
            this.extendedDataGridView5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.BackColor = System.Drawing.SystemColors.Control;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.Font = new System.Drawing.Font("Arial", 7F);
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.ForeColor = System.Drawing.SystemColors.WindowText;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.extendedDataGridView5.ColumnHeadersDefaultCellStyleEx.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.extendedDataGridView5.ColumnHeadersHeight = 4;
            this.extendedDataGridView5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.extendedDataGridView5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedDataGridView5.Location = new System.Drawing.Point(0, 0);
            this.extendedDataGridView5.Name = "extendedDataGridView5";
            this.extendedDataGridView5.ReadOnly = true;
            this.extendedDataGridView5.RowTemplateEx.Height = 20;
            this.extendedDataGridView5.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.extendedDataGridView5.Size = new System.Drawing.Size(241, 165);
            this.extendedDataGridView5.TabIndex = 0;
            // 
            // Form_Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.vistaButton_Renunt;
            this.ClientSize = new System.Drawing.Size(274, 456);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel_Delimiters);
            this.Controls.Add(this.panel_Fisier);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(275, 383);
            this.Name = "Form_Export";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export date";
            this.Load += new System.EventHandler(this.Form_Export_Load);
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_ExportColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_Format.DataGridViewComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_Format)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel_Delimiters.ResumeLayout(false);
            this.panel_Delimiters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorValori.DataGridViewComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorValori)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorColoane.DataGridViewComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnComboboxEx_DelimitatorColoane)).EndInit();
            this.panel_Fisier.ResumeLayout(false);
            this.panel_Fisier.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView5)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
