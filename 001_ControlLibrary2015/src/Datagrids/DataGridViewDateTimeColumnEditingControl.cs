using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Editing control of DataGridViewDateTimeCell: a TextBoxDateTime hosted in the grid.
    /// </summary>
    [ToolboxItem(false)]
    public class DataGridViewDateTimeColumnEditingControl : TextBoxes.TextBoxDateTime, IDataGridViewEditingControl
    {
        /// <summary>
        /// Set while the typed text is validated for the grid, so that rewrite is not reported as
        /// a user change.
        /// </summary>
        private bool _validatingForGrid;

        public DataGridViewDateTimeColumnEditingControl()
        {
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_validatingForGrid || EditingControlDataGridView == null)
                return;
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        #region IDataGridViewEditingControl

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            set { Text = value as string; }
        }

        /// <summary>
        /// The typed text is validated first; an empty or invalid date gives an empty value.
        /// </summary>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            _validatingForGrid = true;
            UpdateDisplayValue();
            _validatingForGrid = false;
            return Date.HasValue ? Date.Value.ToString(DateTimeFormat) : string.Empty;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Left, Right, Home, End and Delete stay inside the text; other keys go to the grid
            // when it wants them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
            else
                SelectionStart = 0;
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        #endregion
    }
}
