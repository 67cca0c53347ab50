/*
 * Design-time property editors for an extended grid and for the controls that host one. Most
 * editors find the grid from the property grid's instance or from a smart-tag action list's
 * component. They fill a UserControl_ColumnsUIEditor or UserControl_DataGridViewUIEditor with one
 * row per candidate column or grid, open it as a drop-down through IWindowsFormsEditorService, and
 * read the user's choice back from its rows once DropDownControl returns. The column-list editors
 * store lists of field names, and in the search and export editors an empty list stands for every
 * offered column. The remaining types paint and parse a two-color gradient value and forward to
 * the grid's own Columns collection editor.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Linq;

using ControlLibrary2015.UserControls.DESIGN;

using ControlLibrary2015.TextBoxes;
using ControlLibrary2015.Datagrids.Classes;

using ControlLibrary2015.Forms;

namespace ControlLibrary2015.Datagrids.DESIGN
{
    /// <summary>
    /// Edits the list of field names used by default when searching, shown as a checkable list of
    /// the grid's bound columns, where an empty list means every listed column.
    /// </summary>
    public class UITypeEditor_SearchColumns : UITypeEditor
    {
        /// <summary>
        /// The second constructor argument is true here and false in the single-pick editor further
        /// down. Rows start checked according to the stored list. After the drop-down closes, each
        /// row whose use cell parses as true adds its DataPropertyName cell to the result, in row
        /// order.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_ColumnsUIEditor ccList = new UserControl_ColumnsUIEditor(wsE, true);
            ccList.Title = "Coloane implicite folosite la cautare";

            List<string> col = value as List<string>;
            List<string> iColumns = new List<string>();

            DataGridViewEx dgv = null;
            IComponent obj;
            // From a smart tag the component may be the grid itself or a search text box that
            // carries a grid; from the property grid the instance is a SearchSettings object.
            if (context.Instance is DesignerActionList)
            {
                obj = (context.Instance as DesignerActionList).Component;

                if (obj is DataGridViewEx)
                    dgv = (obj as DataGridViewEx);
                else if (obj is TextBoxDataGridViewSearch)
                    dgv = (obj as TextBoxDataGridViewSearch).DataGridView;
            }
            else
                dgv = (context.Instance as SearchSettings).DataGridView;

            // A component of any other type leaves dgv null, so the stored value is returned
            // untouched and the property does not change.
            if (dgv == null)
            {
                MessageBoxEx.Show("Nu am putut identifica DataGridView-ul asociat." + Environment.NewLine + "Daca e control nou il puteti asocia in UITypeEditor_SearchColumns!", SystemIcons.Error);
                return value;
            }

            string fName = string.Empty;
            bool maiExist = false;
            bool clear = false;
            // An empty stored list opens with every row checked, matching its meaning of all
            // columns; for example, an empty list and three eligible columns give three checked
            // rows.
            if (col.Count == 0)
                clear = true;
            foreach (DataGridViewColumn dgvCol in dgv.Columns)
            {
                fName = dgvCol.DataPropertyName;
                // Unbound, check box and image columns are never offered for search.
                if (fName == string.Empty || dgvCol is DataGridViewCheckBoxColumn || dgvCol is DataGridViewImageColumn) continue;
                // For the extended combo box column the key is its UpdateField, falling back to
                // DataPropertyName when that is empty or null.
                if (dgvCol is DataGridViewComboBoxColumnEx)
                {
                    fName = (dgvCol as DataGridViewComboBoxColumnEx).UpdateField;
                    if (fName == string.Empty || fName == null)
                        fName = dgvCol.DataPropertyName;
                }
                // The single | is a non-short-circuit OR of two booleans, with the same result as
                // ||.
                maiExist = col.Contains(fName) | clear;
                ccList.ds_Tables.Columns.AddColumnsRow(maiExist, dgvCol.Index, dgvCol.Name, dgvCol.HeaderText, fName, dgvCol.DefaultCellStyle.Format, dgv.Name);
            }

            // DropDownControl blocks until the drop-down closes, so the rows read below already
            // hold the user's edits.
            wsE.DropDownControl(ccList);
            foreach (DataRowView drv in ccList.extendedDataGridView_DataGridColumns.BS)
            {
                if (Functions.ParseBoolObject(drv["use"]))
                    iColumns.Add(drv["DataPropertyName"].ToString());
            }
            // Checking every row collapses the result to an empty list; with three rows, checking
            // all three returns an empty list while checking two returns those two names.
            if (iColumns.Count == ccList.extendedDataGridView_DataGridColumns.BS.Count) iColumns = new List<string>();

            return iColumns;
        }

        /// <summary>
        /// DropDown style makes the property grid show an arrow button and host the editor control
        /// under the property, and IsDropDownResizable lets the user resize it.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Edits the list of field names left out of copy and paste, for a grid reached through a
    /// DRADEREXControl or a DataGridViewSettings object.
    /// </summary>
    public class UITypeEditor_CopyPasteExcludedColumns : UITypeEditor
    {
        /// <summary>
        /// Candidates are the grid's bound columns followed by any remaining fields of its data
        /// table, and the checked rows are returned as they are, with no collapsing of a full
        /// selection.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            List<string> iColumns = new List<string>();

            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_ColumnsUIEditor ccList = new UserControl_ColumnsUIEditor(wsE, true);
            ccList.Title = "Coloane excluse din operatia copy/paste";

            DataGridViewEx dgv;

            // From a smart tag the component is cast to DRADEREXControl and its DataGridView is
            // used.
            if (context.Instance is DesignerActionList)
                dgv = ((context.Instance as DesignerActionList).Component as ControlLibrary2015.UserControls.DRADEREXControl).DataGridView;
            else
                dgv = (context.Instance as DataGridViewSettings).DataGridView;

            DataTable dt = dgv.DataTable;


            //datagridview-ul nu are Datatable alocat asa ca ii alocam unul tereu
            if (dt == null)
            {
                // This table mirrors the grid's own bound columns, so the second loop below can
                // only add names that the first loop skipped.
                dt = new DataTable();
                foreach (DataGridViewColumn dgvCol1 in dgv.Columns)
                {
                    if (dgvCol1.DataPropertyName == string.Empty) continue;
                    if (!dt.Columns.Contains(dgvCol1.DataPropertyName))
                        dt.Columns.Add(dgvCol1.DataPropertyName, dgvCol1.ValueType);
                }
            }

            List<string> toExportColumns = value as List<string>;

            bool clear = false;
            bool maiExist = false;

            // Here an empty or missing stored list leaves clear false, so the list opens with
            // nothing checked.
            if (toExportColumns == null || toExportColumns.Count == 0)
            {
                toExportColumns = new List<string>();
                clear = false;
            }

            string headerText;
            string fName = string.Empty;

            // Keyed by field name, the dictionary keeps a name from appearing twice across both
            // loops, and the first entry for a name wins.
            Dictionary<string, ExportColumn> dictionary = new Dictionary<string, ExportColumn>();

            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (col.DataPropertyName == string.Empty) continue;
                if (col is DataGridViewScrollBarHelperColumn) continue;

                headerText = col.HeaderText;
                fName = col.DataPropertyName;
                headerText = string.IsNullOrEmpty(col.HeaderText) ? col.DataPropertyName : col.HeaderText;

                if (!dictionary.ContainsKey(fName))
                {
                    maiExist = toExportColumns.Contains(fName) | clear;
                    dictionary.Add(fName, new ExportColumn { ColumnName = fName, HeaderText = (headerText == string.Empty ? fName : headerText) });
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, col.Index, col.Name, col.HeaderText, fName, col.DefaultCellStyle.Format, dgv.Name);
                }
            }

            // Data table fields without a grid column get row index -1 and an empty format and
            // grid name, and show the field name as both name and header.
            foreach (DataColumn col in dt.Columns)
            {
                if (!dictionary.ContainsKey(col.ColumnName))
                {
                    maiExist = toExportColumns.Contains(col.ColumnName) | clear;
                    dictionary.Add(col.ColumnName, new ExportColumn { ColumnName = col.ColumnName, HeaderText = col.ColumnName });
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, -1, col.ColumnName, col.ColumnName, col.ColumnName, "", "");
                }
            }

            // The returned names follow the order of the rows in the editor.
            wsE.DropDownControl(ccList);
            foreach (DataRowView drv in ccList.extendedDataGridView_DataGridColumns.BS)
            {
                if (Functions.ParseBoolObject(drv["use"]))
                    iColumns.Add(drv["DataPropertyName"].ToString());
            }

            return iColumns;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Edits the list of fields chosen by default for export, where an empty list means every
    /// offered field.
    /// </summary>
    public class UITypeEditor_ExportColumns : UITypeEditor
    {
        /// <summary>
        /// Offers visible bound grid columns first, then any leftover data table fields, each minus
        /// the names in the grid's ExportSettings.HiddenColumns. An empty stored list opens with
        /// all rows checked, and an all-checked result is returned as an empty list.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            List<string> iColumns = new List<string>();

            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_ColumnsUIEditor ccList = new UserControl_ColumnsUIEditor(wsE, true);
            ccList.Title = "Coloane alese implicit la export";

            DataGridViewEx dgv;

            if (context.Instance is DesignerActionList)
                dgv = ((context.Instance as DesignerActionList).Component as ControlLibrary2015.UserControls.DRADEREXControl).DataGridView;
            else
                dgv = (context.Instance as ExportSettings).DataGridView;

            DataTable dt = dgv.DataTable;


            //datagridview-ul nu are Datatable alocat asa ca ii alocam unul tereu
            if (dt == null)
            {
                dt = new DataTable();
                foreach (DataGridViewColumn dgvCol1 in dgv.Columns)
                {
                    if (dgvCol1.DataPropertyName == string.Empty) continue;
                    if (!dt.Columns.Contains(dgvCol1.DataPropertyName))
                        dt.Columns.Add(dgvCol1.DataPropertyName, dgvCol1.ValueType);
                }
            }


            List<string> toExportColumns = value as List<string>;

            bool clear = false;
            bool maiExist = false;

            if (toExportColumns == null || toExportColumns.Count == 0)
            {
                toExportColumns = new List<string>();
                // A missing or empty stored list sets clear, so every offered row opens checked.
                clear = true;
            }

            string headerText;
            string fName = string.Empty;

            Dictionary<string, ExportColumn> dictionary = new Dictionary<string, ExportColumn>();


            foreach (DataGridViewColumn dgvCol in dgv.Columns)
            {
                if (dgvCol.DataPropertyName == string.Empty) continue;
                if (dgvCol.Visible == false) continue;
                if (dgvCol is DataGridViewImageColumn) continue;
                if (dgvCol is DataGridViewScrollBarHelperColumn) continue;

                // Names listed in HiddenColumns are never offered and so cannot be chosen for
                // export; a null HiddenColumns list filters nothing.
                if (dgv.Settings.ExportSettings.HiddenColumns !=null && dgv.Settings.ExportSettings.HiddenColumns.Contains(dgvCol.DataPropertyName)) continue;


                headerText = dgvCol.HeaderText;
                // For the extended combo box column, DataPropertyName A with UpdateField B gives a
                // row keyed B, while an UpdateField that is empty or equal to A gives a row keyed
                // A.
                if (dgvCol is DataGridViewComboBoxColumnEx)
                {
                    if (!string.IsNullOrEmpty((dgvCol as DataGridViewComboBoxColumnEx).UpdateField) && (dgvCol as DataGridViewComboBoxColumnEx).UpdateField != dgvCol.DataPropertyName)
                    {
                        fName = (dgvCol as DataGridViewComboBoxColumnEx).UpdateField;
                        headerText = string.IsNullOrEmpty(dgvCol.HeaderText) ? dgvCol.DataPropertyName : dgvCol.HeaderText;
                    }
                    else
                    {
                        fName = dgvCol.DataPropertyName;
                    }
                }
                else
                {
                    fName = dgvCol.DataPropertyName;
                    headerText = string.IsNullOrEmpty(dgvCol.HeaderText) ? dgvCol.DataPropertyName : dgvCol.HeaderText;
                }


                // The first grid column for a key wins, and later columns that map to the same key
                // are dropped.
                if (!dictionary.ContainsKey(fName))
                {
                    maiExist = toExportColumns.Contains(fName) | clear;
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, dgvCol.Index, dgvCol.Name, dgvCol.HeaderText, fName, dgvCol.DefaultCellStyle.Format, dgv.Name);

                    dictionary.Add(fName, new ExportColumn { ColumnName = fName, HeaderText = (headerText == string.Empty ? fName : headerText) });
                }
            }

            foreach (DataColumn col in dt.Columns)
            {
                // The hidden-name filter is applied again because the data table can hold fields
                // that the first loop never saw.
                if (dgv.Settings.ExportSettings.HiddenColumns != null && dgv.Settings.ExportSettings.HiddenColumns.Contains(col.ColumnName)) continue;

                if (!dictionary.ContainsKey(col.ColumnName))
                {
                    maiExist = toExportColumns.Contains(col.ColumnName) | clear;
                    // Fields with no visible grid column open checked when the stored list names them or is empty.
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, -1, col.ColumnName, col.ColumnName, col.ColumnName, "", "");
                    dictionary.Add(col.ColumnName, new ExportColumn { ColumnName = col.ColumnName, HeaderText = col.ColumnName });
                }
            }

            wsE.DropDownControl(ccList);
            foreach (DataRowView drv in ccList.extendedDataGridView_DataGridColumns.BS)
            {
                if (Functions.ParseBoolObject(drv["use"]))
                    iColumns.Add(drv["DataPropertyName"].ToString());
            }
            // A full selection collapses to an empty list, the same form as the all-checked
            // opening state, so opening and closing without changes keeps an empty list empty.
            if (iColumns.Count == ccList.extendedDataGridView_DataGridColumns.BS.Count) iColumns = new List<string>();

            return iColumns;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Edits ExportSettings.HiddenColumns, the field names that the export editor above filters out
    /// of its list.
    /// </summary>
    public class UITypeEditor_HiddenExportColumns : UITypeEditor
    {
        /// <summary>
        /// Follows the export editor's column rules, except that it does not filter by
        /// HiddenColumns, an empty stored list opens with nothing checked, and no selection or a
        /// full selection is stored as null.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            List<string> iColumns = new List<string>();

            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_ColumnsUIEditor ccList = new UserControl_ColumnsUIEditor(wsE, true);
            ccList.Title = "Coloane ascunse la export";

            DataGridViewEx dgv;

            if (context.Instance is DesignerActionList)
                dgv = ((context.Instance as DesignerActionList).Component as ControlLibrary2015.UserControls.DRADEREXControl).DataGridView;
            else
                dgv = (context.Instance as ExportSettings).DataGridView;


            DataTable dt = dgv.DataTable;

            //datagridview-ul nu are Datatbale alocat asa ca ii alocam unul tereu
            if (dt == null)
            {
                dt = new DataTable();
                foreach (DataGridViewColumn dgvCol1 in dgv.Columns)
                {
                    if (dgvCol1.DataPropertyName == string.Empty) continue;
                    if (!dt.Columns.Contains(dgvCol1.DataPropertyName))
                        dt.Columns.Add(dgvCol1.DataPropertyName, dgvCol1.ValueType);
                }
            }


            List<string> toExportColumns = value as List<string>;

            bool clear = false;
            bool maiExist = false;

            if (toExportColumns == null || toExportColumns.Count == 0)
            {
                toExportColumns = new List<string>();
                // With clear false, rows open checked only for names already in the stored list.
                clear = false;
            }

            string headerText;
            string fName = string.Empty;

            Dictionary<string, ExportColumn> dictionary = new Dictionary<string, ExportColumn>();


            foreach (DataGridViewColumn dgvCol in dgv.Columns)
            {
                if (dgvCol.DataPropertyName == string.Empty) continue;
                if (dgvCol is DataGridViewImageColumn) continue;
                if (dgvCol is DataGridViewScrollBarHelperColumn) continue;
                if (dgvCol.Visible == false) continue;

                headerText = dgvCol.HeaderText;
                if (dgvCol is DataGridViewComboBoxColumnEx)
                {
                    if (!string.IsNullOrEmpty((dgvCol as DataGridViewComboBoxColumnEx).UpdateField) && (dgvCol as DataGridViewComboBoxColumnEx).UpdateField != dgvCol.DataPropertyName)
                    {
                        fName = (dgvCol as DataGridViewComboBoxColumnEx).UpdateField;
                        headerText = string.IsNullOrEmpty(dgvCol.HeaderText) ? dgvCol.DataPropertyName : dgvCol.HeaderText;
                    }
                    else
                    {
                        fName = dgvCol.DataPropertyName;
                    }
                }
                else
                {
                    fName = dgvCol.DataPropertyName;
                    headerText = string.IsNullOrEmpty(dgvCol.HeaderText) ? dgvCol.DataPropertyName : dgvCol.HeaderText;
                }



                if (!dictionary.ContainsKey(fName))
                {
                    maiExist = toExportColumns.Contains(fName) | clear;
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, dgvCol.Index, dgvCol.Name, dgvCol.HeaderText, fName, dgvCol.DefaultCellStyle.Format, dgv.Name);

                    dictionary.Add(fName, new ExportColumn { ColumnName = fName, HeaderText = (headerText == string.Empty ? fName : headerText) });
                }

            }

            foreach (DataColumn col in dt.Columns)
            {
                if (!dictionary.ContainsKey(col.ColumnName))
                {
                    maiExist = toExportColumns.Contains(col.ColumnName) | clear;
                    ccList.ds_Tables.Columns.AddColumnsRow(maiExist, -1, col.ColumnName, col.ColumnName, col.ColumnName, "", "");
                    dictionary.Add(col.ColumnName, new ExportColumn { ColumnName = col.ColumnName, HeaderText = col.ColumnName });
                }
            }

            wsE.DropDownControl(ccList);
            foreach (DataRowView drv in ccList.extendedDataGridView_DataGridColumns.BS)
            {
                if (Functions.ParseBoolObject(drv["use"]))
                    iColumns.Add(drv["DataPropertyName"].ToString());
            }
            // Both a full selection and an empty one end as null; with four rows, checking none or
            // all four returns null, while checking one returns a one-name list.
            if (iColumns.Count == ccList.extendedDataGridView_DataGridColumns.BS.Count) iColumns = new List<string>();

            if (iColumns.Count == 0) iColumns = null;

            return iColumns;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Picks one grid column by Name for a ComputedColumn, reaching the grid through its FooterRow.
    /// </summary>
    public class UITypeEditor_ComputedColumn : UITypeEditor
    {
        /// <summary>
        /// Builds an unchecked row for each grid column, places the current row on the column named
        /// by the stored value, and returns the Name cell of whichever row is current when the
        /// drop-down closes.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_ColumnsUIEditor ccList = new UserControl_ColumnsUIEditor(wsE, false);
            ccList.Title = "Alege o coloana!";

            DataGridViewEx dgv = (context.Instance as ComputedColumn).FooterRow.DataGridView;

            // Only the DataGridSpanColumn property gets a leading blank row, which lets the user
            // pick no column and returns an empty Name.
            if (context.PropertyDescriptor.Name == "DataGridSpanColumn")
                ccList.ds_Tables.Columns.AddColumnsRow(false, -1, "", "", "", "", "");

            // Every column is listed, including unbound and hidden ones.
            foreach (DataGridViewColumn dgvCol in dgv.Columns)
            {
                ccList.ds_Tables.Columns.AddColumnsRow(false, dgvCol.Index, dgvCol.Name, dgvCol.HeaderText, dgvCol.DataPropertyName, dgvCol.DefaultCellStyle.Format, dgv.Name);
            }

            // Find returns -1 when no row has that Name, and both that case and a match on the
            // first row land on position 0.
            int idx = ccList.extendedDataGridView_DataGridColumns.BS.Find("Name", value.ToString());
            if (idx > 0)
                ccList.extendedDataGridView_DataGridColumns.BS.Position = idx;
            else
                ccList.extendedDataGridView_DataGridColumns.BS.Position = 0;

            wsE.DropDownControl(ccList);
            return (ccList.extendedDataGridView_DataGridColumns.BS.Current as DataRowView)["Name"];
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Lets a host control pick one DataGridViewEx from its own form, or none.
    /// </summary>
    public class UITypeEditor_DataGridViewEx : UITypeEditor
    {
        /// <summary>
        /// Lists a (none) row followed by the form's eligible grids, preselects the stored grid by
        /// name, and maps the chosen row back to a control by searching the form for that name.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService wsE = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_DataGridViewUIEditor ddList = new UserControl_DataGridViewUIEditor(wsE);

            // The host is the smart tag's component, or the property grid instance when that is an
            // DRADEREXControl or a TextBoxDataGridViewSearch.
            Control draderexControl = null;
            if (context.Instance is DesignerActionList)
            {
                draderexControl = ((context.Instance as DesignerActionList).Component as Control) as ControlLibrary2015.UserControls.DRADEREXControl;
                if (draderexControl == null)
                    draderexControl = (context.Instance as DesignerActionList).Component as Control;
            }

            if (draderexControl == null && context.Instance is ControlLibrary2015.UserControls.DRADEREXControl)
                draderexControl = (context.Instance as Control) as ControlLibrary2015.UserControls.DRADEREXControl;

            if (draderexControl == null && context.Instance is TextBoxDataGridViewSearch)
                draderexControl = (context.Instance as Control) as TextBoxDataGridViewSearch;

            // Without a host or a form there is nothing to search, so the value stays as it was.
            if (draderexControl == null || draderexControl.FindForm() == null)
                return value;


            Control frmControl = draderexControl.FindForm();
            if (frmControl == null) return value;

            // The (none) row is always first, so position 0 means no grid.
            ddList.ds_Tables.DataGridViews.AddDataGridViewsRow("(none)", "", "");
            PopulateDataGridViews(ddList, frmControl.Controls, draderexControl);

            int idx = -1;
            // An unmatched name gives -1 and falls back to the (none) row.
            if (value != null)
                idx = ddList.dataGridViewsBindingSource.Find("Name", (value as DataGridViewEx).Name);

            if (idx > 0)
                ddList.dataGridViewsBindingSource.Position = idx;
            else
                ddList.dataGridViewsBindingSource.Position = 0;


            wsE.DropDownControl(ddList);
            DataRowView drv = ddList.dataGridViewsBindingSource.Current as DataRowView;
            // Choosing (none) or an empty name clears the property to null; otherwise
            // Functions.FindControlRecursive searches the form for the chosen name.
            if (drv["Name"].ToString() == string.Empty || drv["Name"].ToString() == "(none)")
                return null;
            else
                return Functions.FindControlRecursive(frmControl, drv["Name"].ToString());
        }

        /// <summary>
        /// Walks a control tree depth first and adds one row per DataGridViewEx it meets, with the
        /// type name of its data source and its data member. Only controls that are not a
        /// DataGridViewEx are descended into, so controls nested inside a grid are not searched.
        /// </summary>
        private void PopulateDataGridViews(UserControl_DataGridViewUIEditor ccList, Control.ControlCollection controls, Control draderexControl)
        {
            string bsTypeName;
            string bsDataMember;
            foreach (Control control in controls)
            {
                if (!(control is DataGridViewEx))
                {
                    PopulateDataGridViews(ccList, control.Controls, draderexControl);
                }
                else
                {
                    if (control is TabControl)
                    {
                        foreach (TabPage tabPage in (control as TabControl).TabPages)
                        {
                            PopulateDataGridViews(ccList, tabPage.Controls, draderexControl);
                        }
                        continue;
                    }

                    string controlName = control.Name;
                    bsTypeName = "";
                    bsDataMember = "";

                    DataGridViewEx dgv = control as DataGridViewEx;

                    // A grid is listed when it has no draderexControl, belongs to this host, or
                    // the host is not an IAMSControl, so only an IAMSControl host hides grids
                    // owned by another host.
                    if (dgv.draderexControl == null || dgv.draderexControl == draderexControl || !(draderexControl is ControlLibrary2015.UserControls.IAMSControl))
                    {
                        // With a BS, its DataSource type and DataMember are read; otherwise the
                        // grid's own DataSource and DataMember are read, and a null data source
                        // leaves the type name empty.
                        if (dgv.BS != null)
                        {
                            if (dgv.BS.DataSource != null)
                                bsTypeName = dgv.BS.DataSource.GetType().Name;
                            bsDataMember = dgv.BS.DataMember.ToString();
                        }
                        else
                        {
                            if (dgv.DataSource != null)
                            {
                                bsTypeName = dgv.DataSource.GetType().Name;
                            }
                            bsDataMember = dgv.DataMember.ToString();
                        }


                        ccList.ds_Tables.DataGridViews.AddDataGridViewsRow(dgv.Name, bsTypeName, bsDataMember);
                    }
                }

            }
        }


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Draws a preview swatch for a SelectionColor in the property grid, leaving editing to the
    /// base class.
    /// </summary>
    public class UITypeEditor_SelectionColor : UITypeEditor
    {

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Fills the swatch bounds with a vertical gradient from Color1 at the top to Color2 at the
        /// bottom, then disposes the brush; a null value paints nothing.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs pe)
        {
            SelectionColor selectColor = (SelectionColor)pe.Value;
            if (selectColor == null) return;
            Rectangle rectangleFill = pe.Bounds;
            Brush backgroundBrush = new LinearGradientBrush(rectangleFill, selectColor.Color1, selectColor.Color2, LinearGradientMode.Vertical);
            pe.Graphics.FillRectangle(backgroundBrush, rectangleFill);
            backgroundBrush.Dispose();
        }
    }

    /// <summary>
    /// Makes SelectionColor expandable in the property grid and parses it from a
    /// semicolon-separated pair of color names.
    /// </summary>
    public class TypeConverter_SelectionColor : TypeConverter
    {

        public TypeConverter_SelectionColor() : base() { }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The sub-properties shown are those of the SelectionColor type, whatever value and
            // attributes are passed.
            return TypeDescriptor.GetProperties(typeof(SelectionColor));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // For example, "Red;Blue" gives Color1 Red and Color2 Blue through Color.FromName.
                // The string must hold at least two parts, because items[1] is read without a
                // check.
                string[] items = ((string)value).Split(';');
                return new SelectionColor { Color1 = Color.FromName(items[0]), Color2 = Color.FromName(items[1]) };
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Opens the grid's standard Columns collection editor from a property on the grid or on any
    /// object that exposes a public DataGridView property.
    /// </summary>
    public class UITypeEditor_DataGridViewColumns : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// A TypeDescriptionContext built from the grid and its Columns descriptor is handed to the
        /// editor registered on that property, so that editor works on the grid itself rather than
        /// on the settings object.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                DataGridViewEx dgv;
                if (context.Instance is DataGridViewEx)
                    dgv = context.Instance as DataGridViewEx;
                else
                    dgv = context.Instance.GetType().GetProperty("DataGridView", BindingFlags.Instance | BindingFlags.Public).GetValue(context.Instance) as DataGridViewEx;


                PropertyDescriptor property = TypeDescriptor.GetProperties(dgv)["Columns"];
                TypeDescriptionContext typeDescriptionContext = new TypeDescriptionContext(dgv, property);
                UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
                object returnValue = editor.EditValue(typeDescriptionContext, provider, value);

                // ShowHideScrollBarHelperColumn runs only after the collection editor returns, so
                // it sees the edited columns.
                dgv.ShowHideScrollBarHelperColumn();
                return returnValue;
            }
            catch (Exception)
            {
                // Any exception, such as a null grid or a missing DataGridView property, returns
                // the incoming value and leaves the property unchanged.
                return value;
            }
        }
    }
}
