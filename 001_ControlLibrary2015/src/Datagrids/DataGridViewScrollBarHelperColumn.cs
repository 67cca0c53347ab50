/*
 * Supplies a 17-pixel, read-only, fixed-width, unsortable filler column that is visible only while
 * some column of its grid has its own AutoSizeMode set to Fill; the check runs when the column
 * joins a grid and again whenever any column's auto-size mode changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    [ToolboxBitmap(typeof(ScrollBar))]
    [DesignTimeVisible(false)]
    public class DataGridViewScrollBarHelperColumn : DataGridViewTextBoxColumn
    {

        public DataGridViewScrollBarHelperColumn()
        {
            Name = "scrollBarHelperColumn";
            Tag = "scrollBarHelperColumn";
            Width = 17;
            ReadOnly = true;
            Resizable = DataGridViewTriState.False;
            HeaderText = string.Empty;
            SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            Visible = false;

            if (DataGridView != null)
            {
                // Removing the handler before adding it keeps a single subscription when the
                // column is attached to the same grid again.
                DataGridView.AutoSizeColumnModeChanged -= DataGridView_AutoSizeColumnModeChanged;
                DataGridView.AutoSizeColumnModeChanged += DataGridView_AutoSizeColumnModeChanged;
            }

            ShowHideScrollBarHelperColumn();
        }

        private void DataGridView_AutoSizeColumnModeChanged(object sender, DataGridViewAutoSizeColumnModeEventArgs e)
        {
            ShowHideScrollBarHelperColumn();
        }

        private void ShowHideScrollBarHelperColumn()
        {
            bool show = false;

            if (DataGridView != null)
            {
                // The loop stops at the first Fill column: for columns None, Fill, NotSet it ends
                // at the second with show true, and with no Fill column show stays false.
                foreach (DataGridViewColumn col in DataGridView.Columns)
                {
                    if (col.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                    {
                        show = false;
                    }
                    else
                    {
                        show = true;
                        break;
                    }

                }
            }

            Visible = show;

            // show can only be true when a grid exists, so the grid is repainted to show the
            // column.
            if (Visible)
            {
                DataGridView.Invalidate();
            }
        }



    }
}
