/*
 * Replaces the native drop-down list of a ComboBox with a resizable popup that hosts a
 * DataGridView, so each item can show several columns. The native list is kept one pixel high and
 * the control tracks its own DroppedDown flag. ShowPopup opens the popup, and the popup's Closed
 * event runs OnDropDownClosed, which clears the flag and copies the current row into Text.
 * Selection lives in the grid's binding source BS: SelectedIndex, SelectedValue and SelectedItem
 * read or move its Position, and BS_PositionChanged writes the display text back. Typed text runs
 * a grid search that may open the popup, and the _changingText and changingPosition flags stop
 * text and position from feeding each other. Outside DropDownList style, items put in the Items
 * collection are mirrored into a one-column DataTable by intercepting the combo box's add, insert
 * and delete messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.Windows.Forms.Design;
using System.Reflection;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.WindowsApi;
using System.Linq;

namespace ControlLibrary2015.ComboBoxes
{
    /// <summary>
    /// ISupportInitialize lets designer-generated code wrap its property assignments in
    /// BeginInit/EndInit. During that window DropDownWidth does not reset AutoSizePopupWidth and
    /// WndProc does not mirror item messages; EndInit then copies the items and builds the default
    /// column in one pass.
    /// </summary>
    [System.Drawing.ToolboxBitmapAttribute(typeof(System.Windows.Forms.ComboBox))]
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.ToolboxItemFilter("System.Windows.Forms")]
    [System.ComponentModel.Description("Displays a combobox that can show multiple columns using a DataGridView.")]
    [System.ComponentModel.Designer(typeof(ControlDesigner_ComboBoxMultiColumn))]
    public class ComboBoxMultiColumn : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// Control hosted inside the popup. It owns the grid dataGridViewEx1, the sizing grip and
        /// the add and search-settings toolbar buttons, and it is created in the constructor with
        /// this combo as its owner.
        /// </summary>
        private ControlLibrary2015.ComboBoxes.DropDownControls.DropDownControlComboBoxMultiColumn _dropDownControl;

        /// <summary>
        /// Holds the raw value assigned to DataSource. The setter wraps a DataTable in a new
        /// BindingSource before giving it to the grid, but this field keeps the unwrapped object,
        /// so the getter returns exactly what the caller assigned.
        /// </summary>
        object _dataSource;

        /// <summary>
        /// Raised while SetText or the SelectedValue setter writes Text from the current row.
        /// OnTextChanged sees it and skips the search, so a programmatic text update does not
        /// re-filter the list or reopen the popup.
        /// </summary>
        bool _changingText;
        /// <summary>
        /// Raised around the grid search in OnTextChanged. While it is set, BS_PositionChanged
        /// returns early, so position moves caused by the search cannot overwrite the text the user
        /// is typing.
        /// </summary>
        bool changingPosition;

        //putem sa luam referinta din designer pentru ca nu exista alta referinta la popup!
        ControlLibrary2015.PopupControl.Popup _popup;
        /// <summary>
        /// Backing value of PopupControlVisible, the designer-time toggle for the popup.
        /// ShouldSerializePopupControlVisible keeps it from ever being persisted.
        /// </summary>
        bool _showPopup;

        /// <summary>
        /// Own open flag behind the new DroppedDown property, because the native list is never
        /// really opened. ShowPopup sets it and OnDropDownClosed clears it; every handler that asks
        /// whether the popup is open reads this flag.
        /// </summary>
        bool _popupDroppedDown;

        bool _showAddButton;

        bool _showSearchSettingsButton;

        /// <summary>
        /// Guards the Text setter in DropDownList style. While it is true, nested Text assignments
        /// are ignored; it stays raised around Items.Add and base.Text.
        /// </summary>
        bool _suspendText;

        //first time the control is showing, must force that the datagridview is bind to be the same PopupControl you will see as you work on the UI.
        bool firstTimeShowing = true;

        /// <summary>
        /// Defaults for DropDownOnTextChange (typing opens the popup) and SelectItemOnMouseClick (a
        /// single click commits in editable styles). The constructor assigns both again through
        /// their properties.
        /// </summary>
        bool _dropDownOnTextChange = true;
        bool _selectItemOnMouseClick = true;

        /// <summary>
        /// When true, OnResize copies the control's width into _dropDownWidth. Setting
        /// DropDownWidth in the designer outside BeginInit/EndInit turns it off, so a hand-set
        /// width is not overwritten.
        /// </summary>
        bool _autoSizePopupWidth = true;
        /// <summary>
        /// Stored popup size. The popup receives the width on the first ShowPopup and in the
        /// DropDownWidth setter, and the height only on the first ShowPopup. The constructor resets
        /// the height to 250.
        /// </summary>
        int _dropDownWidth = 150;
        int _dropDownHeight = 150;

        /// <summary>
        /// Height sent with CB_SETITEMHEIGHT and index -1, which in Win32 sets the selection field
        /// (the edit part) rather than the list items.
        /// </summary>
        int _comboHeight = 14;

        bool _showSizingGrip = true;

        /// <summary>
        /// True between BeginInit and EndInit.
        /// </summary>
        bool _initializing = false;

        int buttonWidth = System.Windows.Forms.SystemInformation.HorizontalScrollBarArrowWidth;

        /// <summary>
        /// Formatting rectangle of the edit part, captured on the first SetTextAlignment call. A
        /// zero Bottom or Right means it has not been captured yet.
        /// </summary>
        WindowsApiFunctions.Rect rectInicial;

        /// <summary>
        /// True while PopulateItemsDataSource refills the Items table. OnTextChanged returns at
        /// once during that time, so the refill neither searches nor raises TextChanged.
        /// </summary>
        internal bool _initializeItemsDataSource;

        #region windows messages

        /// <summary>
        /// Combo box messages caught in WndProc so that additions and removals in Items reach the
        /// grid's data source. The two left-button messages are caught so that the popup opens
        /// instead of the native list.
        /// </summary>
        const int CB_ADDSTRING = 0x143;
        const int CB_DELETESTRING = 0x144;
        const int CB_INSERTSTRING = 0x14A;
        const int WM_LBUTTONDOWN = 0x201;
        const int WM_LBUTTONDBLCLK = 0x203;

        #endregion

        /// <summary>
        /// True while AddItemToDataSource appends a row. OnTextChanged still searches during that
        /// time but does not open the popup.
        /// </summary>
        bool _updatingItemsDataSource;

        #region Constructor
        /// <summary>
        /// Builds the popup, wires the grid events and applies the defaults through the properties,
        /// so the toolbar visibility and grip size are computed the same way as when they are set
        /// later.
        /// </summary>
        public ComboBoxMultiColumn()
        {
            // Owner drawing lets OnDrawItem paint the selected text in the edit part; the DrawMode
            // setter is private, so nothing outside the class can undo this.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;

            this.SetStyle(ControlStyles.ResizeRedraw, true);

            _dropDownControl = new ControlLibrary2015.ComboBoxes.DropDownControls.DropDownControlComboBoxMultiColumn(this);

            // The popup wraps the drop-down control; its Resize, Closing and Closed events are
            // hooked below and drive scrollbar setup, close cancelling and OnDropDownClosed.
            _popup = new ControlLibrary2015.PopupControl.Popup(_dropDownControl);
            _popup.Resizable = true;

            // The popup neither closes by itself nor takes focus. Closing is driven by ClosePopup,
            // Enter, clicks in the grid and the two lost-focus handlers, and focus stays in the
            // edit part so the user can keep typing.
            _popup.AutoClose = false;
            _popup.FocusOnOpen = false;

            _popup.ShowingAnimation = ControlLibrary2015.PopupControl.PopupAnimations.TopToBottom | ControlLibrary2015.PopupControl.PopupAnimations.Slide;

            _popup.Resize +=
                new EventHandler(_popup_Resize);

            // The Closing handler cancels any close other than ItemClicked while the combo is
            // focused; the Closed handler forwards to OnDropDownClosed.
            _popup.Closing += new
                ToolStripDropDownClosingEventHandler(_popup_Closing);
            _popup.Closed += new
                ToolStripDropDownClosedEventHandler(_popup_Closed);

            _dropDownControl.dataGridViewEx1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

            // Grid events: leaving the grid may close the popup, clicks and Enter commit the
            // current row, and other keys are sent back to the edit part.
            _dropDownControl.dataGridViewEx1.LostFocus += new
                EventHandler(extendedDataGridView1_LostFocus);

            _dropDownControl.dataGridViewEx1.MouseClick += new
                System.Windows.Forms.MouseEventHandler(extendedDataGridView1_MouseClick);

            _dropDownControl.dataGridViewEx1.MouseDoubleClick += new
                MouseEventHandler(extendedDataGridView1_MouseDoubleClick);

            _dropDownControl.dataGridViewEx1.KeyDown += new
                System.Windows.Forms.KeyEventHandler(extendedDataGridView1_KeyDown);

            _dropDownControl.dataGridViewEx1.KeyPress += new
                KeyPressEventHandler(extendedDataGridView1_KeyPress);

            //PARENT MUST BE NON-POPUP FORM
            _dropDownControl.dataGridViewEx1.ParentForm = this.FindForm();

            _dropDownControl.dataGridViewEx1.RowHeadersVisible = false;

            _dropDownControl.dataGridViewEx1.EliminateEmptySpaces = true;

            _dropDownControl.dataGridViewEx1.MultiSelect = false;

            // A pick list has no new row (Mono's grid adds one to the source when the first row arrives).
            _dropDownControl.dataGridViewEx1.AllowUserToAddRows = false;

            // These grid settings shape it as a pick list: no row headers, single selection and no
            // new-row line. The header style is passed together with a fresh DataGridViewCellStyle
            // to Functions.CloneFields.
            _dropDownControl.dataGridViewEx1.AllwaysPositionOnLastRow = false;

            _dropDownControl.dataGridViewEx1.ColumnHeadersDefaultCellStyleEx = (DataGridViewCellStyle)Functions.CloneFields(
                    (DataGridViewCellStyle)_dropDownControl.dataGridViewEx1.DefaultColumnHeadersDefaultCellStyle
                    , new DataGridViewCellStyle());

            _dropDownControl.dataGridViewEx1.BackgroundColor = System.Drawing.Color.White;

            // Keeps the native list one pixel high so it is never seen; the new DropDownWidth and
            // DropDownHeight setters keep pinning the base values to 1 as well.
            base.DropDownHeight = 1;

            // Goes through the property setter, which sends CB_SETITEMHEIGHT; reading Handle there
            // creates the window handle if it does not exist yet.
            ComboBoxHeight = 14;

            //default size of the PopupControl
            _dropDownWidth = 150;
            _dropDownHeight = 250;

            // Caps how far the sizing grip can enlarge the popup, namely to the primary screen's
            // size.
            _popup.MaximumSize = Screen.PrimaryScreen.Bounds.Size;

            // With the add button hidden and the search button shown, the two setters leave the
            // grip 20 pixels high in the Control color.
            ShowAddButton = false;
            ShowSearchSettingsButton = true;

            SelectItemOnMouseClick = true;
            DropDownOnTextChange = true;

            AllowNewItems = false;
        }
        #endregion

        #region methods

        /// <summary>
        /// Moves the edit text vertically through EM_GETRECT/EM_SETRECT. TextAlign is fixed at
        /// MiddleLeft, so only the middle branch runs. For example, Height 21 and a measured text
        /// height of 15 give Top = (21 - 15) / 2 - 1 = 2, with Left 5 and Right two pixels inside
        /// the captured rectangle.
        /// </summary>
        private void SetTextAlignment()
        {
            // SelectAll moves the caret, so its position is saved first and put back afterwards.
            int SelPos = this.SelectionStart;

            this.SelectAll();
            ContentAlignment TextAlign = ContentAlignment.MiddleLeft;
            SelectionStart = SelPos;

            WindowsApiFunctions.Rect Rect = new WindowsApiFunctions.Rect();

            // Captures the initial rectangle once, then widens Bottom and Right to the control's
            // size minus one pixel.
            if (rectInicial.Bottom == 0 || rectInicial.Right == 0)
            {
                WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_GETRECT, 0, ref rectInicial);
                rectInicial.Bottom = this.Height - 1;
                rectInicial.Right = this.Width - 1;
            }


            WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_GETRECT, 0, ref Rect);
            int Offset = 1;

            Size TextSize = (Size)System.Windows.Forms.TextRenderer.MeasureText("T", this.Font);
            // Offset is 1, so the height used is simply the measured height of "T" in the
            // control's font.
            int TextHeight = (int)(TextSize.Height * Offset);

            // If the text is taller than the control there is no room to center it, and the
            // captured initial rectangle is put back instead.
            if (TextHeight > this.Height)
            {
                Rect = rectInicial;
            }
            else
            {
                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:

                        Rect.Top = rectInicial.Top;
                        Rect.Top -= 2;
                        Rect.Bottom = rectInicial.Bottom;
                        Rect.Left = 5;
                        Rect.Right = rectInicial.Right - 2;
                        break;

                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:

                        Rect.Top = (this.Height - TextHeight) / 2;
                        Rect.Top -= 1;
                        Rect.Bottom = rectInicial.Bottom;
                        Rect.Left = 5;
                        Rect.Right = rectInicial.Right - 2;
                        break;

                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:

                        Rect.Top = rectInicial.Bottom - TextHeight;
                        Rect.Top -= 2;
                        Rect.Bottom = rectInicial.Bottom;
                        Rect.Left = 5;
                        Rect.Right = rectInicial.Right - 2;
                        break;
                }
            }

            // Applies whichever rectangle was chosen to the edit part.
            WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_SETRECT, 0, ref Rect);
        }

        /// <summary>
        /// 
        /// Shows the PopupControl. Use ClosePopup to hide it!
        /// 
        /// </summary>
        public void ShowPopup()
        {
            // Unsubscribing before subscribing leaves exactly one Parent_LocationChanged handler
            // however often the popup opens, because removing a handler that is not attached does
            // nothing. A top-level control that is not the form is tracked as well, so moving the
            // outer window moves or closes the popup too.
            if (this.FindForm() != null)
                this.FindForm().LocationChanged -= new EventHandler(Parent_LocationChanged);

            if (this.FindForm() != null)
                this.FindForm().LocationChanged +=
                    new EventHandler(Parent_LocationChanged);

            if (this.FindForm() != this.TopLevelControl)
            {
                if (this.TopLevelControl != null)
                    this.TopLevelControl.LocationChanged -= new EventHandler(Parent_LocationChanged);

                if (this.TopLevelControl != null)
                    this.TopLevelControl.LocationChanged +=
                        new EventHandler(Parent_LocationChanged);
            }

            //this avoids loosing the parent BindingContextEx
            DataGridViewComboBox.ParentForm = this.FindForm();
            // OnTextChanged never searches in DropDownList style, so the search settings button is
            // hidden there.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                DropDownControl.toolStripButton_SearchSettings.Visible = false;
            }

            // Raises the DropDown event for subscribers before the popup is sized and shown.
            base.OnDropDown(new EventArgs());

            // The stored size reaches the popup only on the first opening; after that the user's
            // resizing with the grip is kept. The grid is also given this control's BindingContext
            // then, so both use the same currency managers.
            if (firstTimeShowing)
            {
                _popup.Width = this.DropDownWidth;

                // The DropDownHeight setter already replaces values below 80 with 250, so this
                // check passes for any value set through it.
                if (this.DropDownHeight > 80)
                {
                    _popup.Height = this.DropDownHeight;
                }
                firstTimeShowing = false;

                this.DataGridViewComboBox.BindingContext = this.BindingContext;
            }

            //Reset the binding context after a merge
            if (this.DataGridViewComboBox.oldBSFilterSet)
            {
                // Changing the filter can move the position, so SelectedValue is read first and
                // written back afterwards; the setter finds the same row again by ValueMember.
                object myValue = SelectedValue;

                DataGridViewComboBox.BS.Filter = this.DataGridViewComboBox.oldBSFilter;
                DataGridViewComboBox.oldBSFilterSet = false;
                SelectedValue = myValue;
            }
            
            // Recomputes the scrollbars for the current row count before the popup is shown.
            this.SetupVerticalScrollBar();

            _dropDownControl.sizingGrip1.BackColor = DataGridViewComboBox.LookAndFeel.DrawColor;
            // The own open flag is set before the popup is shown; OnDropDownClosed clears it
            // again.
            this.DroppedDown = true;
            _popup.Show(this);

            DataGridViewComboBox.Invalidate();

            ControlLibrary2015.Extensions.Design.DesignExtensions.DrawBorder(_dropDownControl, _borderColor, System.Windows.Forms.BorderStyle.FixedSingle, 1);

            // The popup does not take focus, so focus is returned to the combo. In editable styles
            // the caret goes to the end of the trimmed text: "abc  " puts it after "c".
            this.Focus();

            try
            {
                if (DropDownStyle != ComboBoxStyle.DropDownList)
                    this.SelectionStart = this.Text.Trim().Length;
            }
            catch
            { }

            //pozitionarea in combo-ul in care se scrie din tastatura sa se bazeze si pe ce este selectat in combo
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                // In DropDownList style focus goes to the grid so the keys navigate the list. The
                // current row is scrolled to the top when it is within the row count and not
                // frozen.
                DataGridViewComboBox.Focus();
                
                //trebuie sa se mentina selectia curenta al unul item
                if (DataGridViewComboBox.CurrentRow != null && DataGridViewComboBox.Rows.Count > DataGridViewComboBox.CurrentRow.Index &&
                        !DataGridViewComboBox.CurrentRow.Frozen)
                    DataGridViewComboBox.FirstDisplayedScrollingRowIndex = DataGridViewComboBox.CurrentRow.Index;
            }

            // Pauses ToolStripManager's modal menu filter through reflection while the popup is
            // open. OnDropDownClosed calls ResumeMenuMode, so the two calls stay paired.
            SuspendMenuMode();

            return;
        }

        /// <summary>
        /// make "features" columns optional
        /// </summary>
        internal void InitializeColumns()
        {
            // Acts only when the grid has no columns or just the scrollbar helper column; columns
            // the user defined are left untouched. EndInit calls this after the items are set up.
            if (DataGridViewComboBox.Columns.Count == 0 || DataGridViewComboBox.Columns.Count == 1 &&
                    DataGridViewComboBox.Columns[0] is ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn)
            {
                // The helper column is removed first, so the new bound column ends up at index 0.
                if (DataGridViewComboBox.Columns.Count == 1 && DataGridViewComboBox.Columns[0] is ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn)
                {
                    DataGridViewComboBox.UseScrollBarHelperColumn = false;
                    DataGridViewComboBox.Columns.RemoveAt(0);
                }

                string MyColumn = "";

                // DisplayMember is preferred and ValueMember is the fallback. With both empty no
                // column is added and the grid stays without columns.
                if (this.DisplayMember != "")
                {
                    MyColumn = this.DisplayMember;
                }
                else
                    if (this.ValueMember != "")
                    {
                        MyColumn = this.ValueMember;
                    }

                if (MyColumn != "")
                {
                    // Name, header and DataPropertyName all equal the member name. A single Fill
                    // column spans the popup's width, which is why headers are hidden and the
                    // helper column is turned back on.
                    DataGridViewComboBox.Columns.Add(MyColumn, MyColumn);
                    DataGridViewComboBox.Columns[0].DataPropertyName = MyColumn;
                    DataGridViewComboBox.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    //Reguli regarding scrollbar's visibility
                    DataGridViewComboBox.ColumnHeadersVisible = false;
                    DataGridViewComboBox.UseScrollBarHelperColumn = true;
                }
            }
        }

        private void SetupVerticalScrollBar()
        {
            // With one column, the vertical scrollbar appears only when the rows overflow. For
            // example, 10 rows of 22 px need 220 px; in a 200 px grid without headers that shows
            // the scrollbar, while in a 240 px grid it does not. With more columns it is forced on
            // only when the helper column is used, and otherwise left as it is.
            if (DataGridViewComboBox.Columns.Count == 1)
            {
                //show vertical scrollbar just if neccessary
                if (DataGridViewComboBox.Rows.Count * DataGridViewComboBox.RowTemplateEx.Height >
                        (DataGridViewComboBox.Height - (DataGridViewComboBox.ColumnHeadersVisible ? DataGridViewComboBox.ColumnHeadersHeight
                            : 0)))
                {
                    DataGridViewComboBox.ScrollBars = ScrollBars.Vertical;
                }
                else
                {
                    DataGridViewComboBox.ScrollBars = ScrollBars.None;
                }
            }
            else
            {
                //show vertical scrollbar just if neccessary
                if (DataGridViewComboBox.UseScrollBarHelperColumn)
                {
                    DataGridViewComboBox.ScrollBars = ScrollBars.Vertical;
                }
            }
        }

        /// <summary>
        /// 
        /// Closes the PopupControl
        /// 
        /// </summary>
        public void ClosePopup()
        {
            // ItemClicked is the one close reason _popup_Closing never cancels, so this always
            // closes the popup even while the combo has focus.
            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
        }
        #endregion

        #region events
        /// <summary>
        /// Resizing with the grip changes the grid height, so the scrollbar need is checked again.
        /// </summary>
        private void _popup_Resize(object sender, EventArgs e)
        {
            this.SetupVerticalScrollBar();
        }

        private void _popup_Closing(object sender,
                        ToolStripDropDownClosingEventArgs e)
        {
            // Explicit closes go through; any other close is cancelled while the edit part still
            // has focus, which keeps the popup open as the user types.
            if (e.CloseReason ==
                ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = false;
                return;
            }

            if (this.Focused)
                e.Cancel = true;
        }

        /// <summary>
        /// Forwards to OnDropDownClosed, which clears DroppedDown, copies the current row into Text
        /// and resumes menu mode.
        /// </summary>
        private void _popup_Closed(object sender,
                        ToolStripDropDownClosedEventArgs e)
        {
            this.OnDropDownClosed(new EventArgs());
        }

        /// <summary>
        /// Keeps the popup attached to the combo when a watched window moves. Calling Show again
        /// repositions it under the control.
        /// </summary>
        private void Parent_LocationChanged(object sender, EventArgs e)
        {
            if (DroppedDown)
            {
                // A minimized form closes the popup with AppFocusChange; that close still goes
                // through _popup_Closing, which cancels it while the combo is focused.
                if (this.Parent.FindForm().WindowState == FormWindowState.Minimized)
                {
                    _popup.Close(ToolStripDropDownCloseReason.AppFocusChange);
                }
                else
                {
                    _popup.Show(this);
                }
            }
        }

        /// <summary>
        /// Focus moving from the grid back into the combo keeps the popup open. A move anywhere
        /// else closes it; with the combo unfocused, _popup_Closing does not cancel.
        /// </summary>
        internal void extendedDataGridView1_LostFocus(object sender, EventArgs e)
        {
            if (this.Focused) return;

            if (DroppedDown)
                _popup.Close();
        }

        /// <summary>
        /// Enter commits the row the grid's binding source is on: it closes the popup and raises
        /// SelectedValueChanged and SelectionChangeCommitted, so bindings and listeners see the new
        /// value, then returns focus to the combo.
        /// </summary>
        internal void extendedDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:

                    e.Handled = true;
                    e.SuppressKeyPress = true;

                    // When the combo itself sits inside a Popup, this popup is not closed here.
                    if (this.TopLevelControl != null && !(this.TopLevelControl is ControlLibrary2015.PopupControl.Popup))
                        _popup.Close(ToolStripDropDownCloseReason.ItemClicked);


                    this.OnSelectedValueChanged(new EventArgs());

                    this.OnSelectionChangeCommitted(new EventArgs());

                    this.Focus();

                    break;

                // Arrow keys are left to the grid, whose row moves change BS.Position.
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Down:
                    break;

                // Any other key sends focus back to the edit part with the caret at the end; the
                // KeyPress handler then forwards the character itself.
                default:
                    if (!this.IsDisposed)
                    {
                        this.Focus();
                        this.SelectionStart = this.Text.Length;
                    }
                    break;
            }

        }

        /// <summary>
        /// Forwards the typed character to the combo, which has focus again after KeyDown. Letters,
        /// digits and spaces are sent as they are; other characters are wrapped in braces, which
        /// SendKeys reads as a literal, so "+" becomes "{+}" and is typed rather than taken as
        /// Shift.
        /// </summary>
        internal void extendedDataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ')
                System.Windows.Forms.SendKeys.Send(e.KeyChar.ToString());
            else System.Windows.Forms.SendKeys.Send("{" + e.KeyChar.ToString() + "}");
        }

        /// <summary>
        /// In editable styles with SelectItemOnMouseClick off, single clicks are ignored and only a
        /// double click commits. In DropDownList style a single click always commits.
        /// </summary>
        internal void extendedDataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (DropDownStyle != ComboBoxStyle.DropDownList && !SelectItemOnMouseClick)
                return;

            // Only clicks on a cell commit; clicks on headers, scrollbars or empty space leave the
            // popup open.
            DataGridView.HitTestInfo hi = DataGridViewComboBox.HitTest(e.X, e.Y);

            if (hi.Type == DataGridViewHitTestType.Cell)
            {
                if (this.TopLevelControl != null && !(this.TopLevelControl is ControlLibrary2015.PopupControl.Popup))
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);

                this.OnSelectedValueChanged(new EventArgs());
                this.OnSelectionChangeCommitted(new EventArgs());

                this.Focus();

                this.SetupEdit();
            }
        }

        /// <summary>
        /// Same commit as a single click but with no SelectItemOnMouseClick check; any exception is
        /// swallowed.
        /// </summary>
        internal void extendedDataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo hi = DataGridViewComboBox.HitTest(e.X, e.Y);

                if (hi.Type == DataGridViewHitTestType.Cell)
                {
                    if (this.TopLevelControl != null && !(this.TopLevelControl is ControlLibrary2015.PopupControl.Popup))
                        _popup.Close(ToolStripDropDownCloseReason.ItemClicked);

                    this.OnSelectedValueChanged(new EventArgs());
                    this.OnSelectionChangeCommitted(new EventArgs());

                    this.Focus();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Runs whenever the binding source's position changes.
        /// </summary>
        internal void BS_PositionChanged(object sender, EventArgs e)
        {
            // changingPosition suppresses the position changes of a search (Mono raises more than
            // one for a new filter); OnTextChanged clears the flag.
            if (changingPosition)
            {
                return;
            }
            else
            if (!DroppedDown || DropDownStyle == ComboBoxStyle.DropDownList)
            {
                // When the popup is closed, or in DropDownList style, the new row is copied into
                // Text at once. While the popup is open in an editable style the typed text is
                // left alone; OnDropDownClosed copies the row in when the popup closes.
                SetText();
            }
        }

        /// <summary>
        /// Copies the current row's display value into Text.
        /// </summary>
        void SetText()
        {
            // Leaves Text unchanged when there is no source, no current row or neither member is
            // set.
            if (DataGridViewComboBox.BS == null || DataGridViewComboBox.BS.Position < 0 || DataGridViewComboBox.BS.Current == null ||
                    (this.DisplayMember == string.Empty && this.ValueMember == string.Empty))
                return;

            //shall do the changes without going through dropdown
            _changingText = true;

            string MyColumn = "";

            // "(none)" is treated as unset, so a DisplayMember of "(none)" falls back to
            // ValueMember.
            if (this.DisplayMember != "" && this.DisplayMember != "(none)")
            {
                MyColumn = this.DisplayMember;
            }
            else
                if (this.ValueMember != "" && this.ValueMember != "(none)")
                {
                    MyColumn = this.ValueMember;
                }

            string MyCurrentText = "";

            // A DataRowView is indexed by column name; any other item is read through its
            // TypeDescriptor property. The value is trimmed, so a Name of "  Ann " becomes "Ann".
            DataRowView drv = DataGridViewComboBox.BS.Current as DataRowView;

            if (drv != null)
                MyCurrentText = ((DataRowView)drv)[MyColumn].ToString().Trim();

            else
                MyCurrentText = Convert.ToString(System.ComponentModel.TypeDescriptor.GetProperties(
                    DataGridViewComboBox.BS.Current)[MyColumn].GetValue(DataGridViewComboBox.BS.Current)).Trim();

            // OnTextChanged sees _changingText and only raises TextChanged, without searching.
            this.Text = MyCurrentText;

            _changingText = false;
            return;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Passes straight through to the grid's Settings.SearchSettings. Serialization is decided
        /// by ShouldSerializeSearchSettings rather than by this attribute.
        /// </summary>
        [System.ComponentModel.Category("Proprietatile mele"),
        System.ComponentModel.Description("Setari legate de cautare."),
        System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ControlLibrary2015.Datagrids.Classes.SearchSettings SearchSettings
        {
            get
            {
                return DataGridViewComboBox.Settings.SearchSettings;
            }
            set
            {
                DataGridViewComboBox.Settings.SearchSettings = value;
            }
        }

        /// <summary>
        /// instruct the designer to serialize here the fields of the instance
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeSearchSettings()
        {
            // Lets the settings object decide whether its fields differ enough to be written into
            // designer code.
            return this.SearchSettings.ShouldSerializeInstance();
        }
        
        /// <summary>
        /// 
        /// The instance of my custom DataGridView control
        /// 
        /// </summary>
        [System.ComponentModel.Category("Proprietatile mele"),
        System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlLibrary2015.Datagrids.DataGridViewEx DataGridViewComboBox
        {
            // The grid lives in the drop-down control, so this returns whatever grid that control
            // currently holds.
            get { return _dropDownControl.dataGridViewEx1; }
            // Swaps in another grid: the old one is removed and its mouse and key handlers
            // detached, then the new one is docked, brought to the front and bound. It is assigned
            // this.DataSource directly, without the BindingSource wrapping the DataSource setter
            // applies to a DataTable.
            internal set
            {
                if (_dropDownControl.dataGridViewEx1 != null)
                {
                    _dropDownControl.Controls.Remove(_dropDownControl.dataGridViewEx1);

                    _dropDownControl.dataGridViewEx1.MouseClick -= new
                        System.Windows.Forms.MouseEventHandler(extendedDataGridView1_MouseClick);

                    _dropDownControl.dataGridViewEx1.MouseDoubleClick -= new
                        MouseEventHandler(extendedDataGridView1_MouseDoubleClick);

                    _dropDownControl.dataGridViewEx1.KeyDown -= new
                        System.Windows.Forms.KeyEventHandler(extendedDataGridView1_KeyDown);

                    _dropDownControl.dataGridViewEx1.KeyPress -= new
                    KeyPressEventHandler(extendedDataGridView1_KeyPress);

                    _dropDownControl.dataGridViewEx1 = null;
                }

                _dropDownControl.dataGridViewEx1 = value;

                if (_dropDownControl.Controls.Contains(value) == false)
                {
                    _dropDownControl.Controls.Add(value);
                }

                _dropDownControl.dataGridViewEx1.Visible = true;
                _dropDownControl.dataGridViewEx1.Dock = System.Windows.Forms.DockStyle.Fill;
                _dropDownControl.dataGridViewEx1.BringToFront();

                _dropDownControl.dataGridViewEx1.DataSource = this.DataSource;

                //IMPORTANT! If I don't use -=before-, then I could have more than one assignment to the same event.
                _dropDownControl.dataGridViewEx1.MouseClick -= new
                        System.Windows.Forms.MouseEventHandler(extendedDataGridView1_MouseClick);

                _dropDownControl.dataGridViewEx1.MouseClick += new
                        System.Windows.Forms.MouseEventHandler(extendedDataGridView1_MouseClick);

                _dropDownControl.dataGridViewEx1.MouseDoubleClick -= new
                        MouseEventHandler(extendedDataGridView1_MouseDoubleClick);
                
                _dropDownControl.dataGridViewEx1.MouseDoubleClick += new
                    MouseEventHandler(extendedDataGridView1_MouseDoubleClick);

                _dropDownControl.dataGridViewEx1.KeyDown -= new
                        System.Windows.Forms.KeyEventHandler(extendedDataGridView1_KeyDown);

                _dropDownControl.dataGridViewEx1.KeyDown += new
                        System.Windows.Forms.KeyEventHandler(extendedDataGridView1_KeyDown);

                _dropDownControl.dataGridViewEx1.KeyPress -= new
                        KeyPressEventHandler(extendedDataGridView1_KeyPress);

                _dropDownControl.dataGridViewEx1.KeyPress +=
                        new KeyPressEventHandler(extendedDataGridView1_KeyPress);
            }
        }

        /// <summary>
        /// Exposes the grid's columns to the designer through the custom column editor.
        /// </summary>
        [System.ComponentModel.Editor(typeof(ControlLibrary2015.ComboBoxes.DESIGN.UITypeEditor_DataGridViewComboBoxMultiColumnColumns), typeof(System.Drawing.Design.UITypeEditor)),
        System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        
        public DataGridViewColumnCollection Columns
        {
            get
            {
                return this.DataGridViewComboBox.Columns;
            }
        }

        /// <summary>
        /// 
        /// Determines the DataSource of the DataGridView
        /// 
        /// </summary>
        [DefaultValue(null)]
        [Category("Proprietatile mele")]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            // Stores the raw value, clears DataMember and binds the grid. Both the popup and the
            // grid then get this control's BindingContext, and PositionChanged is hooked so that
            // navigation updates Text.
            set
            {
                _dataSource = value;

                //ca sa nu fi nevoie de DataGridViewMultiColumn, dar DataSource? Atunci nu ar fi nevoie de DisplayMember si ValueMember!
                if (DataGridViewComboBox == null)
                    return;

                DataGridViewComboBox.DataMember = string.Empty;

                // A DataTable is wrapped in a new BindingSource; any other source, including a
                // BindingSource, goes to the grid as it is.
                if (_dataSource is DataTable)
                {
                    DataGridViewComboBox.DataSource = new BindingSource(this.DataSource, "");
                }
                else
                {
                    DataGridViewComboBox.DataSource = _dataSource;
                }
                
                _popup.BindingContext = this.BindingContext;
                DataGridViewComboBox.BindingContext = this.BindingContext;
                
                if (_dataSource != null && DataGridViewComboBox.BS != null)
                {
                    DataGridViewComboBox.BS.PositionChanged += new EventHandler(BS_PositionChanged);
                }
            }
            get
            {
                return this._dataSource;
            }
        }

        /// <summary>
        /// 
        /// This is accessor to the the CurrencyManaged SelectionChanged of the BindingManager
        /// 
        /// </summary>
        public new int SelectedIndex
        {
            // With a binding source the index is its Position, otherwise the native combo's index.
            get
            {
                if (DataGridViewComboBox.BS == null)
                    return base.SelectedIndex;
                else
                    return DataGridViewComboBox.BS.Position;
            }

            set
            {
                if (DataGridViewComboBox.BS == null)
                {
                    base.SelectedIndex = value;
                }
                else
                {
                    // Any negative value clears the selection (-1), and values past the end are
                    // ignored. With 5 rows, setting 7 changes nothing and setting -3 gives -1.
                    if (value < 0)
                        DataGridViewComboBox.BS.Position = -1;
                    else
                        if (value < DataGridViewComboBox.BS.Count)
                        {
                            DataGridViewComboBox.BS.Position = value;
                        }
                }
            }
        }
        
        /// <summary>
        /// 
        /// This proterty tells the BindingManager what the current row is.
        /// No need to query for each row, finding the cell coresponding to chosen cell (using the clicked row as filter)
        /// 
        /// </summary>
        [System.ComponentModel.Category("Proprietatile mele")]
        public object SelectedValue
        {
            // Returns null, or the typed Text when AllowNewItems is on, if there is no source, no
            // rows, no ValueMember or no current row.
            get
            {
                if (DataGridViewComboBox.BS == null || DataGridViewComboBox.BS.Count == 0 || this.ValueMember == string.Empty)
                {
                    if (AllowNewItems)
                        return Text;
                    else
                    return null;
                }
                else
                if (DataGridViewComboBox.BS.Position == -1)
                {
                    if (AllowNewItems)
                        return Text;
                    else
                        return null;
                }
                else
                {
                    DataRowView drv = DataGridViewComboBox.BS.Current as DataRowView;

                    // The value's type depends on the source. A DataRowView gives the column value
                    // as stored, so an int 5 stays 5, while other objects are read by reflection
                    // and returned as a string, so 5 comes back as "5".
                    if (drv != null)
                        return ((DataRowView)drv)[ValueMember];

                    else
                        return DataGridViewComboBox.BS.Current.GetType().GetProperty(this.ValueMember).GetValue(DataGridViewComboBox.BS.Current, null)?.ToString();
                }
            }
            // Finds the row whose ValueMember equals the value and moves the position there; a
            // value that is not found sets -1 and clears the selection. A found row's
            // DisplayMember goes into Text under _changingText. SelectedValueChanged is raised in
            // every case that passes the first check, found or not.
            set
            {
                // Does nothing for null, for no source, for a source that cannot search, or when
                // ValueMember is unset.
                if (value == null || DataGridViewComboBox.BS == null || !DataGridViewComboBox.BS.SupportsSearching || this.ValueMember == string.Empty)
                {
                    return;
                }

                int findIndex = DataGridViewComboBox.BS.Find(this.ValueMember, value);

                if (findIndex == -1)
                    if (DataGridViewComboBox.BS.Position != -1)
                        findIndex = DataGridViewComboBox.BS.Find(this.ValueMember, value);

                DataGridViewComboBox.BS.Position = findIndex;

                if (DataGridViewComboBox.BS.Position != -1)
                { //if the value given is not in the DataSource, then we shalln't set the combobox selection. The device that introduce data cannot
                    //do this.
                    _changingText = true;

                    DataRowView drv = DataGridViewComboBox.BS.Current as DataRowView;

                    if (drv != null)
                        this.Text = ((DataRowView)drv)[DisplayMember].ToString().Trim();
                    else
                        this.Text = DataGridViewComboBox.BS.Current.GetType().GetProperty(this.DisplayMember).GetValue(DataGridViewComboBox.BS.Current, null)?.ToString();

                    _changingText = false;
                }

                //Important! need to trigger the Datacontext.BindingManagerBase.Position = value; to set the new value on binding
                this.OnSelectedValueChanged(new EventArgs());
            }
        }
        
        /// <summary>
        /// 
        /// This proterty tells the BindingManager what the current row is.
        /// No need to query for each row, finding the cell coresponding to chosen cell (using the clicked row as filter)
        /// 
        /// </summary>
        [System.ComponentModel.Category("Proprietatile mele")]
        public new object SelectedItem
        {
            // With a binding source this is its Current object, otherwise the native combo's item.
            get
            {
                if (DataGridViewComboBox.BS == null)
                {
                    return base.SelectedItem;
                }
                else
                {
                    return DataGridViewComboBox.BS.Current;
                    
                }
            }
            
            set
            {
                base.SelectedItem = value;
            }
        }

        /// <summary>
        /// 
        /// Asa cum gasesc eu nevoia, sa setez si latimea si inaltimea dropdownlist-ului
        /// Always a MultiColumn for this control!
        /// Rely on AutoSizePopupWidth to do the resize, if DropDownWidth is changed manually throught the design-time!
        /// 
        /// </summary>
        [Category("Proprietatile mele"),
        Description("Daca se schimba in DESIGNER se reseteaza AutoSizePopupWidth"),
        DefaultValue(150)]
        public new int DropDownWidth
        {
            get { return _dropDownWidth; }
            // The base sizes are pinned to 1 px on every set so the native list stays hidden; the
            // stored width is applied to the popup at once.
            set
            {
                base.DropDownWidth = 1;
                base.DropDownHeight = 1;

                _dropDownWidth = value;
                //fortam refresh
                _popup.Width = value;
                _popup.Refresh();

                // A change made in the designer outside BeginInit/EndInit switches off
                // AutoSizePopupWidth, so OnResize no longer overwrites the width. Changes at run
                // time leave it on.
                if (!_initializing && Functions.DesignMode)
                    this.AutoSizePopupWidth = false;
            }
        }

        /// <summary>
        /// 
        /// Tells if the Popup is visible
        /// 
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        public new bool DroppedDown
        {
            // Hides the base property so that callers see whether the popup is open. The setter is
            // protected, so only this class and subclasses change it.
            get { return _popupDroppedDown; }
            protected set { _popupDroppedDown = value; }
        }

        /// <summary>
        /// 
        /// If this is true, then the dropdown will open after the user modifications in the combobox edit field
        /// Default: true
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool DropDownOnTextChange
        {
            get
            {
                return _dropDownOnTextChange;
            }
            set
            {
                _dropDownOnTextChange = value;
            }
        }

        /// <summary>
        /// 
        /// If you'll be able to select an item just double clicking or single one.
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool SelectItemOnMouseClick
        {
            // Read by the grid's MouseClick handler, and only in editable styles.
            get
            {
                return _selectItemOnMouseClick;
            }
            set
            {
                if (_selectItemOnMouseClick != value)
                {
                    _selectItemOnMouseClick = value;
                }
            }
        }

        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool AutoSizePopupWidth
        {
            get
            {
                return _autoSizePopupWidth;
            }
            set
            {
                _autoSizePopupWidth = value;
            }
        }

        /// <summary>
        /// 
        /// Shows the button responsible for ADD event!
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        public bool ShowAddButton
        {
            get
            {
                return _showAddButton;
            }
            set
            {
                // With both buttons hidden the grip is 14 px and white; otherwise it is 20 px in
                // the Control color. ShowSearchSettingsButton applies the same rule from both
                // flags, so the order in which they are set does not matter.
                _showAddButton = value;

                _dropDownControl.toolStripButton_Adaug.Visible = _showAddButton;

                if (_showAddButton == false && ShowSearchSettingsButton == false)
                {
                    this._dropDownControl.sizingGrip1.Height = 14;

                    _dropDownControl.sizingGrip1.BackColor = Color.White;
                }
                else
                {
                    this._dropDownControl.sizingGrip1.Height = 20;

                    _dropDownControl.sizingGrip1.BackColor = SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// 
        /// Shows the sizing grip on the bottom right corner, that allows to resize the popup.
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool ShowSizingGrip
        {
            get
            {
                return _showSizingGrip;
            }
            // Shows or hides the grip in the drop-down control; the popup's Resizable flag is not
            // changed here.
            set
            {
                _showSizingGrip = value;

                _dropDownControl.sizingGrip1.Visible = _showSizingGrip;
            }
        }

        /// <summary>
        /// 
        /// Shows the search settings button
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool ShowSearchSettingsButton
        {
            get
            {
                return _showSearchSettingsButton;
            }
            set
            {
                _showSearchSettingsButton = value;

                _dropDownControl.toolStripButton_SearchSettings.Visible = _showSearchSettingsButton;

                if (_showAddButton == false && _showSearchSettingsButton == false)
                {
                    this._dropDownControl.sizingGrip1.Height = 14;

                    _dropDownControl.sizingGrip1.BackColor = Color.White;
                }
                else
                {
                    this._dropDownControl.sizingGrip1.Height = 20;

                    _dropDownControl.sizingGrip1.BackColor = SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// 
        /// Sets the height of ComboBox.
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(14)]
        public int ComboBoxHeight
        {
            get
            {
                return _comboHeight;
            }
            set
            {
                // Sends CB_SETITEMHEIGHT with -1 to size the edit part, then repaints. OnResize
                // sends it again unless the control is docked Fill, Left or Right.
                _comboHeight = value;

                WindowsApiFunctions.SendMessage(this.Handle, Values.CB_SETITEMHEIGHT, -1, _comboHeight);

                this.Refresh();
            }
        }
        
        /// <summary>
        /// 
        /// Shows the popup under the cursor.
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.AmbientValue(false)]
        public bool PopupControlVisible
        {
            get { return _showPopup; }
            set
            {
                // Designer-time toggle. An open popup is closed first; at design time the grid is
                // taken out of the designer container when hidden and added back when shown, so it
                // is a sited component only while visible.
                if (_popup.Visible)
                {
                    //Cand lucram in DESIGN avem sansele ridicate ca _dropDownControl.dataGridViewEx1.Site sa fie egal cu null!

                    //The Site property is set to null by the designer when the object is removed from its container!
                    if (this.DesignMode && _dropDownControl.dataGridViewEx1 != null)
                        this.Site.Container.Remove(_dropDownControl.dataGridViewEx1);

                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                }

                _showPopup = value;

                // Unlike ShowPopup, opening here does not set DroppedDown, move focus or rebind
                // the grid; it only tracks window moves and shows the popup.
                if (_showPopup)
                {
                    if (this.FindForm() != null)
                        this.FindForm().LocationChanged -= new EventHandler(Parent_LocationChanged);

                    if (this.FindForm() != null)
                        this.FindForm().LocationChanged +=
                            new EventHandler(Parent_LocationChanged);

                    if (this.FindForm() != this.TopLevelControl)
                    {
                        if (this.TopLevelControl != null)
                            this.TopLevelControl.LocationChanged -= new EventHandler(Parent_LocationChanged);

                        if (this.TopLevelControl != null)
                            this.TopLevelControl.LocationChanged +=
                                new EventHandler(Parent_LocationChanged);
                    }

                    
                    if (this.DesignMode && _dropDownControl.dataGridViewEx1 != null && _dropDownControl.dataGridViewEx1.Site == null)
                        this.Site.Container.Add(_dropDownControl.dataGridViewEx1);

                    _popup.Show(this);
                }
                else
                {
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                }
            }
        }

        /// <summary>
        /// Always false, so the designer never writes the popup's open state into form code.
        /// </summary>
        public bool ShouldSerializePopupControlVisible()
        {
            return false;
        }

        /// <summary>
        /// 
        /// Instanta control creat in interiorul polupului
        /// 
        /// </summary>
        [Browsable(false)]
        public DropDownControls.DropDownControlComboBoxMultiColumn DropDownControl
        {
            get
            {
                return _dropDownControl;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // A DropDownList only shows text that matches an item, so a missing value is added
                // to Items first; null is ignored in this style. The CB_ADDSTRING that Items.Add
                // sends is not mirrored, because AddItemToDataSource returns in DropDownList
                // style.
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if (_suspendText || value == null)
                        return;

                    _suspendText = true;

                    if (!this.Items.Contains(value))
                        this.Items.Add(value);

                    base.Text = value;

                    _suspendText = false;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// When true, SelectedValue returns the typed Text if no row is current.
        /// </summary>
        [DefaultValue(false)]
        [Description("Daca se introduce in lista un element care nu exista, acesta se foloseste pentru a seta valoare campului asociat!")]
        public bool AllowNewItems
        {
            get;
            set;
        }

        #region not browsable
        /// <summary>
        /// These getter-only properties hide base members from the designer and serializer. Read
        /// through this type they return the property's default value; code that holds the control
        /// as a ComboBox still reaches the base members.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get;
        }

        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteSource AutoCompleteSource
        {
            get;
        }

        /// <summary>
        /// 
        /// Inaltimea listei. Minimul este 80. Default este 250.
        /// 
        /// </summary>
        [Category("Proprietatile mele")]
        [Description("Inaltimea listei. Minimul este 80. Default este 250."),
        DefaultValue(250)]
        public new int DropDownHeight
        {
            get { return _dropDownHeight; }
            set
            {
                // Values below 80 become 250 rather than 80: 50 gives 250, 120 stays 120. The base
                // height is pinned to 1 again.
                if (value < 80)
                    _dropDownHeight = 250;
                else
                    _dropDownHeight = value;
                base.DropDownHeight = 1;
            }
        }

        /// <summary>
        /// This property should be left unchanged
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DrawMode DrawMode {
            get
            {
                return base.DrawMode;
            }

            // The private setter means only this class changes the draw mode; the constructor sets
            // OwnerDrawFixed.
            private set
            {
                base.DrawMode = value;
            }
        }

        /// <summary>
        /// Read-only view of the item height, which SetBoundsCore writes.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
        }

        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get;
        }

        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int MaxDropDownItems
        {
            get;
        }
        
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool FormattingEnabled
        {
            get;
        }
        #endregion

        /// <summary>
        /// A 1 px margin on every side.
        /// </summary>
        protected override System.Windows.Forms.Padding DefaultMargin
        {
            get
            {
                return new Padding(1);
            }
        }

        /// <summary>
        /// make Enter key behave as Tab key; otherwise, the popup showsup on Enter key!
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base runs first so KeyDown subscribers see the key; the handling below applies
            // only when the grid has a binding source.
            base.OnKeyDown(e);

            if (this.DataGridViewComboBox.BS != null)
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:

                        // Skipped only when a subscriber set both Handled and SuppressKeyPress.
                        if (e.Handled == false || e.SuppressKeyPress == false)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;

                            // With the popup closed, Enter is turned into Tab through SendKeys,
                            // moving focus on instead of opening the list.
                            if (!_popup.Visible)
                            {
                                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                                    System.Windows.Forms.SendKeys.Send("{Tab}");
                                return;
                            }

                            // With the popup open, Enter closes it and raises the change events
                            // for the row already current.
                            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);

                            //modificarea SelectedIndex-urilor sa fie sesizata de User
                            this.OnSelectedValueChanged(new EventArgs());
                            this.OnSelectionChangeCommitted(new EventArgs());
                        }

                        break;

                    case Keys.Down:
                        // Down opens a closed popup and moves focus to the grid. When the popup is
                        // open it moves to the next row, unless already on the last one: with 3
                        // rows at Position 2, nothing happens.
                        if (!DroppedDown)
                        {
                            this.ShowPopup();

                            DataGridViewComboBox.Focus();
                            e.Handled = true;
                        }
                        else
                            if (DataGridViewComboBox.BS.Position < DataGridViewComboBox.BS.Count - 1)
                            {
                                //modificarile nu le mai facem de la combo-box, ci direct de la bindingManager (CreateBindingAndEvents)
                                DataGridViewComboBox.BS.MoveNext();

                                //Focusul muta filtrarea in grid-ul despre care sesizeaza CurrentManaged-ul sa fie schimbat!
                                DataGridViewComboBox.Focus();
                                e.Handled = true;
                            }
                        break;

                    case Keys.Up:
                        // Up opens a closed popup. When the popup is open it moves one row back,
                        // unless at Position 0.
                        if (!DroppedDown)
                        {
                            this.ShowPopup();

                            DataGridViewComboBox.Focus();
                            e.Handled = true;
                        }
                        else
                            if (DataGridViewComboBox.BS.Position > 0)
                            {
                                // Focus goes to the grid before the move, so the grid shows the
                                // new current row.
                                DataGridViewComboBox.Focus();

                                DataGridViewComboBox.BS.MovePrevious();

                                e.Handled = true;
                            }
                        break;
                }
            }
        }

        /// <summary>
        /// 
        /// Avoiding the annoyingly ding!
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            // Character 13 is the Enter character; marking it handled keeps it from the base
            // combo, while all other characters pass through.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
            }
            else
            { base.OnKeyPress(e); }

        }

        /// <summary>
        /// 
        /// Closes the PopupControl when the focus moves to another control.
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            // A click into the popup's grid leaves the popup open. Otherwise it is closed without
            // a reason, and _popup_Closing lets that through because the combo no longer has
            // focus.
            base.OnLostFocus(e);

            if (_popup.ContainsFocus && _popup.Visible) return;

            if (DroppedDown)
                _popup.Close();
        }

        /// <summary>
        /// MouseWheel shows the popup and moves the focus to the list, so you can navigate inside ComboBox list!
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
            // The wheel is marked handled and base.OnMouseWheel is not called, so MouseWheel
            // subscribers are not notified. Every notch calls ShowPopup, even when the popup is
            // already open, and moves focus to the grid.
            this.ShowPopup();

            DataGridViewComboBox.Focus();
        }

        /// <summary>
        /// 
        /// When text of combo box changes, the item is searched in the binding source and the popup is shown
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Returns without raising TextChanged while the Items table is being refilled, and in
            // DropDownList style.
            if (_initializeItemsDataSource == true)
                return;

            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                return;
            }

            if (_changingText == false)
            {
                // A source that cannot search just raises TextChanged, with no filtering or popup.
                if (DataGridViewComboBox.BS == null || !DataGridViewComboBox.BS.SupportsSearching)
                {
                    base.OnTextChanged(e);
                    return;
                }
                

                //We shall set the popup visible just when the user writes something in the combobox.

                //changingPosition will prevent the datasource to refresh data on BS_PositionChanged event!
                changingPosition = true;

                // The second argument is ValueMember; Clone().ToString() yields an equal string.
                DataGridViewComboBox.Search(this.Text, this.ValueMember.Clone().ToString());

                changingPosition = false;

                // The popup opens only when no item is being added, the text is not empty,
                // DropDownOnTextChange is on and the popup is not already open.
                if (!_updatingItemsDataSource)
                    if (Text != string.Empty)
                    if (DropDownOnTextChange == true)
                        if (!DroppedDown)
                        {
                            if (DataGridViewComboBox.BS.Count > 0)
                            {
                                //shows the popup only if we have data
                                this.ShowPopup();
                            }
                        }

                // TextChanged is raised after the search, so subscribers see the list already
                // filtered.
                base.OnTextChanged(e);
            }
            else
                base.OnTextChanged(e);
        }

        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
        }

        /// <summary>
        /// 
        /// Needs update when resized
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // When docked Fill, Left or Right the edit height comes from SetBoundsCore through
            // ItemHeight; otherwise ComboBoxHeight is applied again.
            base.OnResize(e);

            if (this.Dock != DockStyle.Fill && this.Dock != DockStyle.Left && this.Dock != DockStyle.Right)
                WindowsApiFunctions.SendMessage(this.Handle, Values.CB_SETITEMHEIGHT, -1, ComboBoxHeight);

            // The stored width reaches the popup only on the first ShowPopup or through the
            // DropDownWidth setter.
            if (AutoSizePopupWidth == true)
                _dropDownWidth = this.Width;

            if (!this.DesignMode)
                this.SetupEdit();
        }

        /// <summary>
        /// 
        /// Treat the window messages
        /// 
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Left clicks on the control are swallowed, since base never sees them, and toggle the
            // popup instead, so the native list never opens from the mouse.
            if (m.Msg == ComboBoxMultiColumn.WM_LBUTTONDOWN || m.Msg == ComboBoxMultiColumn.WM_LBUTTONDBLCLK)
            {
                //Interfereaza cu event-urile de click si click double ale DataGridView-ului

                if (this.DroppedDown)
                    this.ClosePopup();
                else
                    this.ShowPopup();

                return;
            }
            else
            if (_initializing == false)
            switch (m.Msg)
            {
                    // Items.Count - 1 is taken as the new item's position. Item messages are
                    // mirrored only outside BeginInit/EndInit, and they still reach base.WndProc
                    // afterwards.
                    case CB_ADDSTRING:
                        {

                            AddItemToDataSource(
                                (Items.Count - 1));
                        }
                        break;

                    case CB_INSERTSTRING:
                        {
                            // wParam holds the insert index; -1 means append in Win32, which maps
                            // to the last item. Inserting at 2 mirrors Items[2].
                            int index = m.WParam.ToInt32();
                            AddItemToDataSource(
                                (index > -1 ? index : Items.Count - 1));
                        }
                        break;

                    // wParam is the index of the removed item; the binding source row at the same
                    // index is removed.
                    case CB_DELETESTRING:
                        {

                            DeleteItemFromDataSource(
                                m.WParam.ToInt32());
                        }
                        break;
            }

            // The base paints first and the border in _borderColor is drawn over it, so the custom
            // border is not painted over.
            if (m.Msg == Values.WM_PAINT)
            {
                base.WndProc(ref m);

                ControlLibrary2015.Extensions.Design.DesignExtensions.DrawBorder(this, _borderColor, System.Windows.Forms.BorderStyle.FixedSingle, 1);
            } else
            base.WndProc(ref m);

            return;
        }
        
        /// <summary>
        /// 
        /// Default is Color.Silver. Sets the border color of the TextBox part of the control and the DataGridView border too.
        /// 
        /// </summary>

        Color _borderColor = Color.Silver;
        /// <summary>
        /// Setting redraws the borders of both the combo and the drop-down control at once;
        /// WM_PAINT and ShowPopup draw them again later.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;

                ControlLibrary2015.Extensions.Design.DesignExtensions.DrawBorder(this, value, System.Windows.Forms.BorderStyle.FixedSingle, 1);

                ControlLibrary2015.Extensions.Design.DesignExtensions.DrawBorder(_dropDownControl, value, System.Windows.Forms.BorderStyle.FixedSingle, 1);
            }
        }

        /// <summary>
        /// instruct the designer to serilize this property
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeBorderColor()
        {
            // The designer writes BorderColor only when it differs from Silver; ResetBorderColor
            // sets it back to Silver.
            return _borderColor != Color.Silver;
        }

        /// <summary>
        /// for designer
        /// </summary>
        public void ResetBorderColor()
        {
            BorderColor = Color.Silver;
        }

        #endregion

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            SetupEdit();
        }

        void SetupEdit()
        {
        }

        /// <summary>
        /// 
        /// Adaugam obiectele in BindingSource-ul Items creat special pentru asta
        /// 
        /// </summary>
        /// <param name="index"></param>
        void AddItemToDataSource(int index)
        {
            // Nothing is mirrored in DropDownList style or at design time.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
                return;

            if (Functions.DesignMode)
                return;

            // With no DataSource yet, the first item builds the Items table and copies every item,
            // the new one included, then returns, so that item is not added twice.
            if (!Functions.DesignMode && DataSource == null && this.Items.Count > 0)
            {
                SetItemsDataSource();
                PopulateItemsDataSource();

                return;
            }

            // The flag keeps OnTextChanged from opening the popup while the row is added.
            _updatingItemsDataSource = true;

            // The cast requires a DataRowView-backed source with an "Item" column, which
            // SetItemsDataSource builds. AddNew appends a row at the end.
            DataRowView drv = (DataRowView)DataGridViewComboBox.BS.AddNew();

            drv["Item"] = Items[index];

            // A row from AddNew stays pending until EndEdit commits it to the table.
            drv.EndEdit();

            _updatingItemsDataSource = false;
        }
        /// <summary>
        /// Relies on the rows being in the same order as Items, the order PopulateItemsDataSource
        /// builds them in.
        /// </summary>
        void DeleteItemFromDataSource(int index)
        {
            if (Functions.DesignMode)
                return;

            if (DataSource == null)
                return;

            DataGridViewComboBox.BS.RemoveAt(index);
        }

        protected override void Dispose(bool disposing)
        {
            // Setting PopupControlVisible to false closes the popup and, at design time, takes the
            // grid out of the designer container.
            if (disposing && _popup != null)
            {
                this.PopupControlVisible = false;

                //DESIGNER LOGIC
                if (Functions.DesignMode)
                {
                    // Only at design time are the popup and the drop-down control disposed and
                    // cleared here.
                    if (_popup != null)
                    {
                        _popup.Dispose(); _popup = null;
                    }

                    if (_dropDownControl != null)
                    {
                        _dropDownControl.Dispose(); _dropDownControl = null;
                    }
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            // Clears the own open flag, then copies the row the user reached while the list was
            // open into Text.
            DroppedDown = false;

            this.SetText();

            // Pairs with SuspendMenuMode in ShowPopup; the DropDownClosed event is raised last.
            ResumeMenuMode();

            base.OnDropDownClosed(e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // When docked Fill, Left or Right, the edit height follows the control's height minus
            // two frame borders, with a minimum of 1: a height of 30 and a border of 3 give 24.
            base.SetBoundsCore(x, y, width, height, specified);

            if (this.Dock == DockStyle.Fill || this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
            {
                int border = SystemInformation.FixedFrameBorderSize.Height;
                base.ItemHeight = Math.Max(1, height - (border * 2));
            }
            else
            //used by OnDrawItem
            base.ItemHeight = this.FontHeight + 2;
        }

        /// <summary>
        /// Draws the text of the selected item
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Paints the background and the current Text, vertically centered, only when
            // SelectedValue is not null. With AllowNewItems that includes typed text that matches
            // no row. The base then raises DrawItem.
            if (this.SelectedValue != null)
            {
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, this.Text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
            }

            base.OnDrawItem(e);
        }

        #region Suspendam menu

        /// <summary>
        /// Finds the non-public nested type ToolStripManager+ModalMenuFilter and caches it in a
        /// static field. Type.GetType with a name that is not assembly-qualified only searches the
        /// calling assembly and mscorlib, so the fallback scans the Windows Forms assembly. If
        /// neither finds it the field stays null, the lookup runs again on each access, and the
        /// suspend and resume calls do nothing.
        /// </summary>
        private static Type modalMenuFilter
        {
            get
            {
                if (_modalMenuFilter == null)
                {
                    _modalMenuFilter = Type.GetType("System.Windows.Forms.ToolStripManager+ModalMenuFilter");
                }
                if (_modalMenuFilter == null)
                {
                    _modalMenuFilter = typeof(ToolStripManager).Assembly.GetTypes().ToList().Find(type => type.FullName == "System.Windows.Forms.ToolStripManager+ModalMenuFilter");
                }

                return _modalMenuFilter;
            }
        }

        private static MethodInfo suspendMenuMode
        {
            get
            {
                if (_suspendMenuMode == null)
                {
                    Type menuFilter = modalMenuFilter;
                    if (menuFilter != null)
                    {
                        // Static members are requested whether public or not; Invoke later passes
                        // a null target because the methods are static.
                        _suspendMenuMode = menuFilter.GetMethod("SuspendMenuMode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                    }
                }

                return _suspendMenuMode;
            }
        }

        /// <summary>
        /// Calls the cached SuspendMenuMode when it was found.
        /// </summary>
        private static void SuspendMenuMode()
        {
            MethodInfo method = suspendMenuMode;
            if (method != null)
            {
                method.Invoke(null, null);
            }
        }

        private static MethodInfo resumeMenuMode
        {
            get
            {
                if (_resumeMenuMode == null)
                {
                    Type menuFilter = modalMenuFilter;
                    if (menuFilter != null)
                    {
                        _resumeMenuMode = menuFilter.GetMethod("ResumeMenuMode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                    }
                }

                return _resumeMenuMode;
            }
        }

        /// <summary>
        /// Calls the cached ResumeMenuMode when it was found.
        /// </summary>
        private static void ResumeMenuMode()
        {
            MethodInfo method = resumeMenuMode;
            if (method != null)
            {
                method.Invoke(null, null);
            }
        }

        /// <summary>
        /// Lookups shared by every instance; each one stays null until it is first found.
        /// </summary>
        private static Type _modalMenuFilter = null;
        private static MethodInfo _suspendMenuMode = null;
        private static MethodInfo _resumeMenuMode = null;

        #endregion

        #region ISupportInitialize

        /// <summary>
        /// From here until EndInit, item messages and designer width changes are not acted on.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// Invoked by the ISupportInitialize interface and the Component designer when the EndInit() method is called
        /// </summary>
        public void EndInit()
        {
            // At run time, items added by designer code during initialization, which WndProc did
            // not mirror, are copied into the Items table now. Then the default column is built
            // and the flag is cleared.
            if (!Functions.DesignMode && this.Items.Count > 0)
            {
                SetItemsDataSource();
                PopulateItemsDataSource();
            }

            InitializeColumns();

            _initializing = false;
        }

        public void SetItemsDataSource()
        {
            // Builds a one-column table named "Items" with the column "Item". Wrapped in a
            // BindingSource, it goes to the grid as it is, and "Item" serves as both DisplayMember
            // and ValueMember.
            DataTable dt = new DataTable("Items");
            dt.Columns.Add("Item");

            this.DataSource = new BindingSource(dt, "");

            this.DisplayMember = "Item";
            this.ValueMember = "Item";

            DataGridViewComboBox.ColumnHeadersVisible = false;
            // Columns[0] is the column the grid generated from the "Item" binding, set to fill the
            // popup's width.
            DataGridViewComboBox.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Hides the search settings button.
            ShowSearchSettingsButton = false;
        }

        internal void PopulateItemsDataSource()
        {
            //Trebuie update-uri cu posibile careti sa nu se schimbe selectia in lista
            _initializeItemsDataSource = true;

            // Clears the grid's DataTable and adds one row per item holding its ToString(), so
            // rows and SelectedValue hold strings in the same order as Items.
            DataTable dt = DataGridViewComboBox.DataTable;

            DataGridViewComboBox.DataTable.Clear();
            
            foreach (Object o in Items)
            {
                dt.Rows.Add(new object[]  { o.ToString() });
            }

            _initializeItemsDataSource = false;
        }

        /// <summary>
        /// Repaints once the window handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            SetupEdit();
            this.Refresh();
        }
        #endregion
    }
}
