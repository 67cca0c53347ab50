/*
 * Lets the user rename and show or hide the columns of another grid, storing the choices in
 * ColumnSettings.xml under keys built from the parent form's name, the grid's name and each column
 * name. The constructor creates an in-memory table and binds it to this dialog's grid. Load fills
 * the table from the stored settings, and Accept writes every row back and returns OK. Reset
 * refills the table through GetSettingDefaultAttribute. Columns named in the grid's LockedColumns
 * list cannot have their visibility toggled. The target grid must sit on a form, because every key
 * starts with _grid.ParentForm.Name.
 */
using System;
using System.Windows.Forms;
using ControlLibrary2015.Datagrids;
using System.Data;
using ControlLibrary2015.Xml;

namespace ControlLibrary2015.Forms
{
    public partial class Form_GridSettings : Form
    {
        private DataGridViewEx _grid;

        public Form_GridSettings(DataGridViewEx grid)
        {
            InitializeComponent();
            _grid = grid;

            // column_name is the key used when saving, and read_only holds the locked flag.
            // Neither has a designer column, so the user never sees them.
            dtSettings.Columns.Add("column_name");
            dtSettings.Columns.Add("header_text");
            dtSettings.Columns.Add("visible", typeof(bool));
            dtSettings.Columns.Add("read_only", typeof(bool));

            // With auto-generation off, only the designer columns show, bound through
            // DataPropertyName to header_text and visible.
            extendedDataGridView_SetariColoane.AutoGenerateColumns = false;
            extendedDataGridView_SetariColoane.DataSource = new BindingSource(dtSettings, "");
        }

        private void Form_GridSettings_Load(object sender, EventArgs e)
        {
            XmlSettings settings = new XmlSettings("ColumnSettings.xml", "settings");

            bool locked;
            // The scrollbar helper column is skipped. Each other column adds one row, using the
            // stored header text and visibility, or the column's current values when nothing is
            // stored.
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                locked = false;
                if (!(column is DataGridViewScrollBarHelperColumn))
                {
                    if (_grid.Settings.GridSettings.LockedColumns.Contains(column.Name))
                    {
                        locked = true;
                    }

                    dtSettings.Rows.Add(new Object[] { column.Name, settings.GetSetting(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + column.Name + "/HeaderText", column.HeaderText), settings.GetSetting(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + column.Name + "/Visible", column.Visible.ToString()), locked });
                }
            }
        }

        private void vistaButton_Salvez_Click(object sender, EventArgs e)
        {
            // Every row is written, changed or not, so after Accept all non-helper columns have
            // stored entries.
            XmlSettings settings = new XmlSettings("ColumnSettings.xml", "settings");
            foreach (DataRow Row in dtSettings.Rows)
            {
                settings.PutSetting(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + Row["column_name"].ToString().Trim() + "/HeaderText", Row["header_text"].ToString());
                settings.PutSetting(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + Row["column_name"].ToString().Trim() + "/Visible", Row["Visible"].ToString());

            }

            DialogResult = DialogResult.OK;

        }

        private void vistaButton_Renunt_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void vistaButton_Reset_Click(object sender, EventArgs e)
        {
            // Existing rows are cleared first so the table is refilled, not doubled. This handler
            // calls no PutSetting, so the file is only written when Accept is pressed.
            dtSettings.Clear();

            XmlSettings settings = new XmlSettings("ColumnSettings.xml", "settings");

            bool locked;
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                locked = false;
                if (!(column is DataGridViewScrollBarHelperColumn))
                {
                    if (_grid.Settings.GridSettings.LockedColumns.Contains(column.Name))
                    {
                        locked = true;
                    }

                    dtSettings.Rows.Add(new Object[] { column.Name, settings.GetSettingDefaultAttribute(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + column.Name + "/HeaderText", column.HeaderText), settings.GetSettingDefaultAttribute(_grid.ParentForm.Name + "/" + _grid.Name + "/ColumnSettings/" + column.Name + "/Visible", column.Visible.ToString()), locked });
                }
            }
        }

        private void extendedDataGridView_SetariColoane_RequestCustomColor(CustomColorEventArgs e)
        {
            // Locked rows select in LightGray and the others in LightCyan. The designer wires only
            // the handler below to RequestCustomColor.
            if (Functions.ParseBoolObject(e.RowView["read_only"]))
            {
                e.DrawMode = DrawingMode.Custom;
                e.DrawColor = System.Drawing.Color.White;
                e.CurrentCellSelectionColor = System.Drawing.Color.LightGray;
                e.SelectionColor = e.CurrentCellSelectionColor;
            }
            else
            {
                e.DrawMode = DrawingMode.Custom;
                e.DrawColor = System.Drawing.Color.White;
                e.CurrentCellSelectionColor = System.Drawing.Color.LightCyan;
                e.SelectionColor = e.CurrentCellSelectionColor;
            }
        }

        private void extendedDataGridView_SetariColoane_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataRowView rowView = extendedDataGridView_SetariColoane.Rows[e.RowIndex].DataBoundItem as DataRowView;
            // rowView can be null, for example while rows are still being bound, so the null check
            // guards the indexer.
            if (rowView != null && Functions.ParseBoolObject(rowView["read_only"]))
            {
                extendedDataGridView_SetariColoane[Column_Ok.Index, e.RowIndex].ReadOnly = true;
            }
        }

        private void extendedDataGridView_SetariColoane_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == Column_Ok.Index && e.RowIndex > -1)
            {
                DataRowView rowView = extendedDataGridView_SetariColoane.Rows[e.RowIndex].DataBoundItem as DataRowView;
                // Setting Handled on a locked row skips all default painting of the ok cell, so no
                // checkbox is drawn there.
                if (Functions.ParseBoolObject(rowView["read_only"]))
                {
                    e.Handled = true;
                }
            }
        }

        private void extendedDataGridView_SetariColoane_RequestCustomColor_1(CustomColorEventArgs e)
        {
            // Hidden columns draw WhiteSmoke, and their selection uses the same colour, so a
            // hidden row looks greyed out even when selected.
            if (!Functions.ParseBoolObject(e.RowView["visible"]))
            {
                e.DrawMode = DrawingMode.Custom;
                e.DrawColor = System.Drawing.Color.WhiteSmoke;
                e.SelectionColor = e.DrawColor;
                e.CurrentCellSelectionColor = e.DrawColor;
            }
        }

        private void extendedDataGridView_SetariColoane_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column_Ok is read-only in the designer, so this click handler is the only place
            // visibility changes. Header clicks (row -1) are ignored.
            if (e.ColumnIndex == Column_Ok.Index && e.RowIndex > -1)
            {
                DataRowView rowView = extendedDataGridView_SetariColoane.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (Functions.ParseBoolObject(rowView["read_only"]))
                {
                    return;
                }
                rowView["visible"] = !Functions.ParseBoolObject(rowView["visible"]);
                // EndEdit commits the flip to dtSettings, where Accept reads it. InvalidateRow
                // repaints the row so its colour matches the new visible value at once.
                rowView.EndEdit();
                extendedDataGridView_SetariColoane.InvalidateRow(e.RowIndex);
            }
        }
    }
}
