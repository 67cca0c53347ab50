using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.WindowsApi;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Painting in the LookAndFeel colours, and the layout of the header/footer boxes, the
    /// scrollbar buttons and the helper column.
    /// </summary>
    public partial class DataGridViewEx
    {
        private int _hoverRowIndex = -1;
        /// <summary>
        /// Colours of the row being painted, set in OnRowPrePaint and used for each of its cells.
        /// </summary>
        private int _paintRowIndex = -1;
        private Color _rowBackColor;
        private Color _rowSelectionColor;
        private Color _rowCurrentCellColor;
        private bool _layingOut;

        #region Painting

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            LookAndFeel look = LookAndFeel;
            Color drawColor = look.DrawColor;
            _rowSelectionColor = look.CurrentRowColor;
            _rowCurrentCellColor = look.CurrentCellColor;

            // A handler may give the row its own colours.
            DataRowView rowView = _bs != null && e.RowIndex < _bs.Count ? _bs[e.RowIndex] as DataRowView : null;
            if (RequestCustomColor != null && rowView != null)
            {
                CustomColorEventArgs args = new CustomColorEventArgs(rowView, drawColor, _rowSelectionColor, _rowCurrentCellColor);
                RequestCustomColor(args);
                if (args.DrawMode == DrawingMode.Custom)
                {
                    drawColor = args.DrawColor;
                    _rowSelectionColor = args.SelectionColor;
                    _rowCurrentCellColor = args.CurrentCellSelectionColor;
                }
            }

            // The current row is drawn in the selection colour; the row under the mouse in the
            // hover colour (the current row only with HoverSelectedRow).
            bool currentRow = CurrentCell != null && CurrentCell.RowIndex == e.RowIndex;
            _rowBackColor = currentRow ? _rowSelectionColor : drawColor;
            HoverEffect hover = look.HoverEffect;
            if (hover.ShowHoverEffect && e.RowIndex == _hoverRowIndex && (!currentRow || hover.HoverSelectedRow))
            {
                _rowBackColor = hover.HoverColor;
                if (hover.HoverSelectedRow)
                {
                    _rowSelectionColor = hover.HoverColor;
                    _rowCurrentCellColor = hover.HoverColor;
                }
            }
            _paintRowIndex = e.RowIndex;

            base.OnRowPrePaint(e);
        }

        /// <summary>
        /// The row colours go in before the CellFormatting handlers, so a colour they give a cell wins.
        /// </summary>
        private void FormatRowColours(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex == _paintRowIndex)
            {
                e.CellStyle.BackColor = _rowBackColor;
                e.CellStyle.SelectionBackColor = CurrentCell != null && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex ? _rowCurrentCellColor : _rowSelectionColor;
                // The selection colours are light, so selected text keeps its own colour.
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);

            // Without DrawFocus the cell is painted without the focus frame.
            if (!e.Handled && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !LookAndFeel.DrawFocus)
            {
                e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.Focus);
                e.Handled = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (LookAndFeel.DrawAdditionalGridLines)
                PaintAdditionalGridLines(e.Graphics);
        }

        /// <summary>
        /// Like an Excel sheet: the empty space under the last row gets row and column lines.
        /// </summary>
        private void PaintAdditionalGridLines(Graphics g)
        {
            int top = ColumnHeadersVisible ? ColumnHeadersHeight : 0;
            int lastRow = Rows.GetLastRow(DataGridViewElementStates.Displayed);
            if (lastRow >= 0)
                top = GetRowDisplayRectangle(lastRow, false).Bottom;
            int bottom = ClientSize.Height - (HorizontalScrollBar.Visible ? HorizontalScrollBar.Height : 0);
            if (top >= bottom)
                return;

            int right = RowHeadersVisible ? RowHeadersWidth : 0;
            foreach (DataGridViewColumn column in Columns)
            {
                Rectangle rect = GetColumnDisplayRectangle(column.Index, true);
                if (rect.Width > 0)
                    right = Math.Max(right, rect.Right);
            }

            using (Pen pen = new Pen(GridColor))
            {
                for (int y = top + RowTemplate.Height - 1; y < bottom; y += RowTemplate.Height)
                    g.DrawLine(pen, 0, y, right - 1, y);
                if (RowHeadersVisible)
                    g.DrawLine(pen, RowHeadersWidth - 1, top, RowHeadersWidth - 1, bottom);
                foreach (DataGridViewColumn column in Columns)
                {
                    Rectangle rect = GetColumnDisplayRectangle(column.Index, true);
                    if (rect.Width > 0)
                        g.DrawLine(pen, rect.Right - 1, top, rect.Right - 1, bottom);
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // The single border is drawn again in LookAndFeel.BorderColor. Off Windows there is
            // no window DC and the border stays as it is.
            if (m.Msg == WindowsApiConstants.WM_NCPAINT && BorderStyle == BorderStyle.FixedSingle)
            {
                IntPtr hdc = WindowsApiFunctions.GetWindowDC(Handle);
                if (hdc == IntPtr.Zero)
                    return;
                using (Graphics g = Graphics.FromHdc(hdc))
                using (Pen pen = new Pen(LookAndFeel.BorderColor))
                {
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
                WindowsApiFunctions.ReleaseDC(Handle, hdc);
            }
        }

        #endregion

        #region Hover

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            SetHoverRow(e.RowIndex);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHoverRow(-1);
        }

        private void SetHoverRow(int rowIndex)
        {
            if (rowIndex == _hoverRowIndex)
                return;
            int oldRowIndex = _hoverRowIndex;
            _hoverRowIndex = rowIndex;
            if (!LookAndFeel.HoverEffect.ShowHoverEffect)
                return;
            if (oldRowIndex >= 0 && oldRowIndex < RowCount)
                InvalidateRow(oldRowIndex);
            if (rowIndex >= 0 && rowIndex < RowCount)
                InvalidateRow(rowIndex);
        }

        #endregion

        #region Layout

        /// <summary>
        /// Places the header/footer boxes and the scrollbar buttons again and shows or hides the
        /// helper column.
        /// </summary>
        private void RefreshLayout()
        {
            if (_initializing || _layingOut)
                return;
            _layingOut = true;
            try
            {
                ShowHideScrollBarHelperColumn();
                // The boxes stop at the scrollbar's left edge; Mono leaves a hidden bar at 0,0.
                if (!VerticalScrollBar.Visible)
                    VerticalScrollBar.Left = ClientSize.Width - VerticalScrollBar.Width;
                HeaderRows.RepositionControls();
                FooterRows.RepositionControls();
                PositionScrollBarButtons();
            }
            finally
            {
                _layingOut = false;
            }
        }

        /// <summary>
        /// The helper column stands where the vertical scrollbar would be, so fill columns keep
        /// their width: visible while a column fills and the scrollbar is hidden.
        /// </summary>
        public void ShowHideScrollBarHelperColumn()
        {
            foreach (DataGridViewColumn helper in Columns)
            {
                if (!(helper is DataGridViewScrollBarHelperColumn))
                    continue;

                bool fill = false;
                foreach (DataGridViewColumn column in Columns)
                {
                    if (column != helper && column.Visible && column.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
                    {
                        fill = true;
                        break;
                    }
                }
                helper.Visible = fill && !VerticalScrollBar.Visible;
                if (helper.Visible)
                    helper.DisplayIndex = Columns.Count - 1;
            }
        }

        /// <summary>
        /// Top buttons go from the top down, Bottom buttons from the bottom up, at the right edge
        /// where the vertical scrollbar is.
        /// </summary>
        private void PositionScrollBarButtons()
        {
            int top = 0;
            int bottom = ClientSize.Height;
            foreach (ScrollBarButton button in ScrollBarButtons)
            {
                if (!Controls.Contains(button))
                    continue;
                button.DataGridView = this;
                button.Left = ClientSize.Width - button.Width;
                if (button.ButtonAlignment == ScrollBarButtonAlignment.Top)
                {
                    button.Top = top;
                    top += button.Height;
                }
                else
                {
                    bottom -= button.Height;
                    button.Top = bottom;
                }
                button.BringToFront();
            }
        }

        private void ScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            RefreshLayout();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            HeaderRows.AttachRows();
            FooterRows.AttachRows();
            RefreshLayout();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            RefreshLayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RefreshLayout();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            RefreshLayout();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            RefreshLayout();
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            RefreshLayout();
        }

        protected override void OnColumnStateChanged(DataGridViewColumnStateChangedEventArgs e)
        {
            base.OnColumnStateChanged(e);
            RefreshLayout();
        }

        protected override void OnAutoSizeColumnModeChanged(DataGridViewAutoSizeColumnModeEventArgs e)
        {
            base.OnAutoSizeColumnModeChanged(e);
            RefreshLayout();
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                RefreshLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ScrollBarButton)
                RefreshLayout();
        }

        #endregion
    }
}
