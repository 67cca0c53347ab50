using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewCheckBoxColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private CheckBox _checkBox = new CheckBox();
        private Rectangle _checkBoxBounds = Rectangle.Empty;
        private bool _showHeaderCheckBox;

        /// <summary>
        /// Current ammount by which the checkbox pushes the header text over
        /// </summary>
        private Int32 currentCheckBoxPaddingOffset;

        public DataGridViewCheckBoxColumnHeaderCell()
        {
            //set up normal property values for the CheckBox
            _checkBox.BackColor = Color.Transparent;
            _checkBox.Visible = true;
            _checkBox.AutoSize = true;
            // The box does not toggle itself on click. ChangeState does the flip, so a click
            // during edit mode leaves the box unchanged.
            _checkBox.AutoCheck = false;
        }

        public CheckBox CheckBox
        {
            get { return _checkBox; }
        }

        [DefaultValue(true)]
        public bool CheckAllOnClick { get; set; } = true;

        [DefaultValue(false)]
        public bool ShowHeaderCheckBox
        {
            get { return _showHeaderCheckBox; }
            set { _showHeaderCheckBox = value; }
        }

        public void ChangeState()
        {
            DataGridViewEx _dgv = (DataGridViewEx)DataGridView;

            // While draderexControl is in edit mode, neither the box nor the rows change.
            if (null != _dgv.draderexControl && _dgv.draderexControl.InEditMode)
                //Form validation is not completed
                return;

            CheckBox.Checked = !CheckBox.Checked;
            if (CheckAllOnClick)
                if (null != _dgv.BS)
                {
                    // Every item is cast to DataRowView and its field named by DataPropertyName is
                    // set, so the bound rows change rather than the grid cells.
                    foreach (object item in _dgv.BS)
                    { ((DataRowView)item)[OwningColumn.DataPropertyName] = CheckBox.Checked; }
                    // Ending the edit, resetting the current item and invalidating make the grid
                    // show the new values at once.
                    DataGridView.EndEdit();
                    _dgv.BS.ResetCurrentItem();
                    DataGridView.Invalidate();
                }
        }

        private void RepositionCheckBox()
        {
            try
            {
                // Visibility follows ShowHeaderCheckBox on every reposition.
                _checkBox.Visible = ShowHeaderCheckBox;
                if (_checkBox.Visible)
                {
                    CalculateCheckBoxBounds();
                    //Hide the check box when it would be placed off the grid
                    if (_checkBoxBounds.X < 0 || _checkBoxBounds.Y < 0)
                    {
                        _checkBox.Visible = false;
                        return;
                    }
                    _checkBox.Bounds = _checkBoxBounds;
                }
            }
            catch (Exception) { /* Might have been we don't want them*/ }
        }

        public override object Clone()
        {
            return Functions.CloneFields(this, base.Clone());
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (!ShowHeaderCheckBox)
            //No need to paint non for checkbox columns
            { 
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // The font is copied on every paint so the box text follows the header style.
            _checkBox.Font = cellStyle.Font;

            // This replaces the caller's paint parts with a fixed set whenever the box is shown.
            paintParts = DataGridViewPaintParts.Background
            | DataGridViewPaintParts.Border
            | DataGridViewPaintParts.ContentForeground
            | DataGridViewPaintParts.ErrorIcon
            | DataGridViewPaintParts.Focus
            | DataGridViewPaintParts.SelectionBackground;

            // The header text is passed as empty so the base draws no caption. The check box shows
            // the caption instead, which keeps the two from overlapping.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);

            _checkBox.Text = OwningColumn.HeaderText.Trim();

            const String UNICODEUPWARDS = "▲";
            const String UNICODEDOWNWARDS = "▼";

            switch (SortGlyphDirection)
            {
                case SortOrder.Ascending:
                    // The arrow goes on the side away from the box. With the box on the right it
                    // comes before the text, otherwise after it.
                    if (CheckBox.CheckAlign == ContentAlignment.MiddleRight)
                    { _checkBox.Text = UNICODEUPWARDS + _checkBox.Text; }
                    else
                    { _checkBox.Text = _checkBox.Text + UNICODEUPWARDS; }
                    break;
                case SortOrder.Descending:
                    if (CheckBox.CheckAlign == ContentAlignment.MiddleRight)
                    { _checkBox.Text = UNICODEDOWNWARDS + _checkBox.Text; }
                    else
                    { _checkBox.Text = _checkBox.Text + UNICODEDOWNWARDS; }
                    break;
            }
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // ChangeState casts the grid to DataGridViewEx, so only that type gets handlers and
            // the box.
            if (null == DataGridView || !(DataGridView is DataGridViewEx)) { return; }

            DataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
            DataGridView.Scroll += DataGridView_Scroll;
            DataGridView.Resize += DataGridView_Resize;
            DataGridView.VisibleChanged += DataGridView_VisibleChanged;

            // This guards against adding the box to the grid's controls twice.
            if (!DataGridView.Controls.Contains(_checkBox))
            { DataGridView.Controls.Add(_checkBox); }
            
            // Removing the handler before adding it means that attaching to a grid again still
            // runs ChangeState once per click.
            CheckBox.Click -= CheckBox_Click;
            CheckBox.Click += CheckBox_Click;

            //Ensure we set the bounds after adding the checkbox to the controls collection
            RepositionCheckBox();
        }

        private void CheckBox_Click(object sender, EventArgs e)
        {
            ChangeState();
        }

        private void DataGridView_Resize(object sender, EventArgs e)
        {
            RepositionCheckBox();
        }

        private void DataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            // Vertical scrolling does not move the headers, so only horizontal scrolling needs a
            // reposition.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                RepositionCheckBox();
            }
        }

        private void DataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            RepositionCheckBox();
        }

        private void DataGridView_VisibleChanged(object sender, EventArgs e)
        {
            RepositionCheckBox();
        }

        protected void CalculateCheckBoxBounds()
        {
            //No need to do calculations if we don't need to paint for check boxes
            if (!ShowHeaderCheckBox) { return; }
            //Should not be able to get here without a datagridview but leave anyway
            if (null == DataGridView) { return; }

            /* Rectangle(X, Y, Width, Height)
             * X = The x-coordinate of the upper-left corner of the rectangle.
             * Y = The y-coordinate of the upper-left corner of the rectangle.
             * Width = The width of the rectangle.
             * Height = The height of the rectangle.
             */

            //the header cell which we will use to position the checkbox inside
            Rectangle _cellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            //save our directional height values for later calculations
            Int32 _checkBoxUpwardOffset = InheritedStyle.Font.Height + 5;
            //reset our default of text overlapping the check box for now
            Int32 _checkBoxWidthOffset = 0;

            Rectangle _borderWidths = BorderWidths(DataGridView.AdjustColumnHeaderBorderStyle(DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

            Int32 _checkBoxSiteBottomPadding = 2 + _borderWidths.Top + _borderWidths.Height + InheritedStyle.Padding.Vertical;
            Boolean _drawWithStylesOn = (Application.RenderWithVisualStyles && DataGridView.EnableHeadersVisualStyles);
            if (_drawWithStylesOn) { _checkBoxSiteBottomPadding = _checkBoxSiteBottomPadding + 3; }

            // This caps the offset so the box fits above the bottom padding. For example, with
            // borders 0 and 1, no padding and visual styles on, the padding is 2+0+1+0+3=6. A
            // header 23 high then caps a 13-pixel font's offset of 18 down to 17.
            if (_checkBoxUpwardOffset > DataGridView.ColumnHeadersHeight - _checkBoxSiteBottomPadding)
            { _checkBoxUpwardOffset = DataGridView.ColumnHeadersHeight - _checkBoxSiteBottomPadding; }

            Int32 _checkBoxLeftOffset = _drawWithStylesOn ? 2 : 2;
            Int32 _left = _cellBounds.Left + _checkBoxLeftOffset;
            // The box spans the cell width less the 2-pixel left offset, so its text can use the
            // rest of the header.
            _checkBoxWidthOffset = _cellBounds.Width - _checkBoxLeftOffset;

            if (OwningColumn != null)
            {
                switch (OwningColumn.InheritedStyle.Alignment) //HeaderStyle
                {
                    case DataGridViewContentAlignment.MiddleLeft:
                        break;
                    case DataGridViewContentAlignment.MiddleCenter:
                        // For example, a cell 100 wide and a box 15 wide put the box 2+42 pixels
                        // from the cell's left edge.
                        _left = _left + (_cellBounds.Width - CheckBox.Width) / 2;
                        break;
                    case DataGridViewContentAlignment.MiddleRight:
                        _left = _cellBounds.Right - CheckBox.Width - _checkBoxLeftOffset;
                        break;
                }
            }

            _checkBoxBounds = new Rectangle(
                _left
                , ((_cellBounds.Height - CheckBox.Height) / 2) //Height of the checkbox centered
                                       + _borderWidths.Y //Account for the header border worth space on the left
                                       + 1
                , _checkBoxWidthOffset
                , CheckBox.Height
                );
            // The header text is pushed over by the upward offset plus the left offset.
            AdjustPadding(_checkBoxUpwardOffset + _checkBoxLeftOffset);
        }

        /// <summary>
        /// Adjusts the padding of this cell so the check box doesn't overlap the cell contents.
        /// </summary>
        /// <param name="newCheckBoxPaddingOffset"></param>
        private void AdjustPadding(Int32 newCheckBoxPaddingOffset)
        {
            // Only the change since the last call is added to the right padding. For example, a
            // first offset of 19 adds 19, and a later offset of 21 adds only 2 more.
            Int32 paddingDifference = newCheckBoxPaddingOffset - currentCheckBoxPaddingOffset;
            if (paddingDifference != 0)
            { //must have changed the uncheck/checkbox size in the column properties dialog
                currentCheckBoxPaddingOffset = newCheckBoxPaddingOffset;
                Padding newPadding = new Padding(0, 0, paddingDifference, 0);
                Style.Padding = Padding.Add(InheritedStyle.Padding, newPadding);
            }
        }
    }
}
