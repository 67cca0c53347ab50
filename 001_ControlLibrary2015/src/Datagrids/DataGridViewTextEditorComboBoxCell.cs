/*
 * Provides a text cell edited through DataGridViewTextEditorComboBoxEditingControl:
 * InitializeEditingControl loads the cell value into the control and caches the owning column,
 * then PositionEditingControl sizes the control's combo box to the cell and opens its popup when
 * the column's DropDownOnEnter is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewTextEditorComboBoxCell : DataGridViewTextBoxCell
    {
        private DataGridViewTextEditorComboBoxColumn column;

        public DataGridViewTextEditorComboBoxCell()
        {

        }

        public override object Clone()
        {
            return Functions.CloneFields(this, base.Clone());
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            var ctl = this.DataGridView.EditingControl as DataGridViewTextEditorComboBoxEditingControl;

            // The owning column is cached so PositionEditingControl can read its settings.
            column = (DataGridViewTextEditorComboBoxColumn)this.DataGridView.Columns[ColumnIndex];

            ctl._changingText = true;
            // Null and DBNull both show as empty text; the control's _changingText flag is true
            // only while this assignment runs.
            ctl.Text = (this.Value == null || this.Value is DBNull) ? "" : this.Value.ToString();
            ctl._changingText = false;
        }

        public override void PositionEditingControl(bool setLocation,bool setSize,Rectangle cellBounds,Rectangle cellClip,DataGridViewCellStyle cellStyle,bool singleVerticalBorderAdded, 
            bool singleHorizontalBorderAdded,bool isFirstDisplayedColumn,bool isFirstDisplayedRow)
        {
            base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded,
                singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);

            var ctl = this.DataGridView.EditingControl as DataGridViewTextEditorComboBoxEditingControl;

            // The column is fetched here if positioning runs before InitializeEditingControl has
            // cached it.
            if (column == null)
            {
                column = (DataGridViewTextEditorComboBoxColumn)this.DataGridView.Columns[ColumnIndex];
            }

            // Seven pixels less than the cell: a 22-pixel-high cell gives a 15-pixel combo box.
            ctl.ComboBoxHeight = cellBounds.Height - 7;

            // The flag is read through the column, which takes it from its template cell rather
            // than this cell; the popup opens on every positioning call while it is true.
            if (column.DropDownOnEnter)
            {
                ctl.ShowPopup();
            }

        }

        public override Type EditType
        {
            get { return typeof(DataGridViewTextEditorComboBoxEditingControl); }
        }


        private bool _dropDownOnEnter = false;
        internal virtual bool DropDownOnEnter
        {
            get => _dropDownOnEnter;
            set => _dropDownOnEnter = value;
        }
    }
}
