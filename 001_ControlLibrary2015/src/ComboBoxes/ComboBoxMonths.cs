/*
 * A month picker built on ComboBox: the native list is kept at a height of 1 and a resizable Popup
 * hosting a DropDownControlMonths is used instead, opened and closed by the mouse clicks that
 * WndProc intercepts. SelectedMonth holds the chosen value. It accepts only the keys 1 to 12 of
 * Months, tells the drop-down control which month to highlight, and writes the month name into
 * Text. Because the style is DropDownList, the Text setter rebuilds Items so that this name is the
 * only item. Up and Down step the month, and Return closes the popup or moves focus on. The
 * popup's Closing and Closed handlers keep DroppedDown matched to what is on screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using ControlLibrary2015.ComboBoxes.DropDownControls;
using ControlLibrary2015.Extensions.Design;

namespace ControlLibrary2015.ComboBoxes
{
    #region ComboBoxMulti

    #region ComboBoxMonths

    [ToolboxBitmap(typeof(RichTextBox))]
    [ToolboxItem(true)]
    [ToolboxItemFilter("System.Windows.Forms")]
    [Description("Afiseaza un Combobox cu ajutorul caruia se pot edita texte foarte lungi.")]
    public class ComboBoxMonths : ComboBox, ISupportInitialize
    {
        #region Variables

        /// <summary>
        /// ShowPopup copies DropDownWidth and DropDownHeight onto the popup only on the first show,
        /// so a size the user gives the popup later is kept.
        /// </summary>
        private bool firstTimeShowing = true;

        /// <summary>
        /// When true, the next OnTextChanged clears it and skips opening the popup; ShowPopup sets
        /// it around SelectMonth so that highlighting a month does not count as typing.
        /// </summary>
        internal bool _changingText = true;
        private bool _dropDownOnTextChange = true;
        internal DropDownControlMonths _dropDownControl;
        private int _dropDownWidth = 250;
        private int _comboHeight = 17;
        /// <summary>
        /// Created once in the constructor around _dropDownControl and kept for the control's
        /// lifetime; every open and close in this class goes through it.
        /// </summary>
        internal PopupControl.Popup _popup;
        /// <summary>
        /// Guards the Text setter against re-entry, because Items.Clear and Items.Add inside it can
        /// change Text again.
        /// </summary>
        private bool _suspendText = false;
        internal bool _showPopup;
        /// <summary>
        /// Backs the new DroppedDown, set in ShowPopup and cleared in _popup_Closed; the base
        /// DroppedDown would describe only the hidden native list.
        /// </summary>
        private bool _popupDroppedDown;

        private bool _autoSizePopupWidth;
        private bool _initializing;

        /// <summary>
        /// Starts at 0, which is not a key of Months, so no month is selected until SelectedMonth
        /// is set.
        /// </summary>
        private int _selectedMonth;

        private Color _borderColor = Color.Silver;

        /// <summary>
        /// Keys 1 to 12 map to month names; SelectedMonth rejects any other key, and the name
        /// becomes the combo's text.
        /// </summary>
        internal Dictionary<int, string> Months { get; } = new Dictionary<int, string>()
        { { 1, "Ianuarie" } , {2, "Februarie"}, { 3, "Martie"},
            { 4, "Aprilie" },{5, "Mai"},{6,"Iunie"},{7,"Iulie"},
                {8,"August"}, {9,"Septembrie"}, {10,"Octombrie"},
                {11,"Noiembrie"}, {12,"Decembrie"} };

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxMonths"/> class.
        /// </summary>
        public ComboBoxMonths()
        {
            // A native list height of 1 keeps the built-in drop-down effectively empty, so only
            // the popup is seen.
            DropDownHeight = 1;
            ComboBoxHeight = 17;
            _dropDownControl = new DropDownControlMonths(this);
            _popup = new PopupControl.Popup(_dropDownControl);
            // Popup control can be resized by user
            _popup.Resizable = true;
            // With AutoClose off, the popup stays open when focus moves; OnLostFocus, WndProc, the
            // key handlers and ClosePopup close it.
            _popup.AutoClose = false;
            _popup.FocusOnOpen = true;
            _popup.ShowingAnimation = PopupControl.PopupAnimations.TopToBottom | PopupControl.PopupAnimations.Slide;
            // Closing may cancel a close while the combo has focus, and Closed resets DroppedDown
            // and raises DropDownClosed.
            _popup.Closing += _popup_Closing;
            _popup.Closed += _popup_Closed;
            // Caps user resizing of the popup at the size of the primary screen.
            _popup.MaximumSize = Screen.PrimaryScreen.Bounds.Size;
            // DropDownList routes the Text setter through its item-rebuilding branch and makes
            // OnTextChanged return at once.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #endregion Constructors

        #region Properties

        [Category("Proprietatile mele"), DefaultValue(false)]
        public bool AutoSizePopupWidth
        {
            get { return _autoSizePopupWidth; }
            set
            {
                _autoSizePopupWidth = value;
            }
        }

        [Category("Proprietatile mele"), DefaultValue(true)]
        public bool DropDownOnTextChange
        {
            get { return _dropDownOnTextChange; }
            set
            {
                _dropDownOnTextChange = value;
            }
        }

        /// <summary>
        /// Gets/Sets the width of the popup
        /// </summary>
        [Category("Proprietatile mele")]
        public new int DropDownWidth
        {
            get { return _dropDownWidth; }
            set
            {
                // The base width is forced to 1 so the native list stays hidden; the real width
                // lives in _dropDownWidth and on the popup.
                base.DropDownWidth = 1;
                _dropDownWidth = value;
                _popup.Width = value;
                _popup.Refresh();

                // A width set by hand in the designer, outside BeginInit/EndInit, turns auto
                // sizing off so OnResize will not overwrite it.
                if (!_initializing && Functions.DesignMode)
                {
                    AutoSizePopupWidth = false;
                }
            }
        }

        [Category("Proprietatile mele"), DefaultValue(17)]
        public int ComboBoxHeight
        {
            get { return _comboHeight; }
            set
            {
                _comboHeight = value;
                // CB_SETITEMHEIGHT with index -1 sets the height of the selection field itself;
                // reading Handle creates the window if it does not exist yet.
                const int CB_SETITEMHEIGHT = 0x153;
                ControlLibrary2015.WindowsApi.WindowsApiFunctions
                    .SendMessage(Handle, CB_SETITEMHEIGHT, -1, ComboBoxHeight);
                Refresh();
            }
        }

        [Category("Proprietatile mele"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool PopupControlVisible
        {
            get { return _showPopup; }
            set
            {
                // Any open popup is closed first, so that setting true reopens it at the combo's
                // current position.
                if (_popup.Visible) { _popup.Close(ToolStripDropDownCloseReason.ItemClicked); }

                _showPopup = value;
                if (_showPopup)
                {
                    _popup.Show(this);
                }
                else
                {
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                }
            }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public override string Text
        {
            //type assembly qualified name for "MultilineStringEditor" uses namespace.
            get { return base.Text; }
            set
            {
                // When the drop down list is activated, the Text is changed but doesn't fire TextChanged.
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Can not set Text property explicitly with DropDownStyle=DropDownList.
                    if (_suspendText) { return; }
                    // Set before touching Items, because clearing and adding items changes Text
                    // and would call back into this setter.
                    _suspendText = true;
                    // Prevent Text property being changed implicitly, too.
                    // But changing this.Items implicitly changes this.Text property.
                    if (this.Items != null)
                    {
                        // For example, SelectedMonth = 3 clears Items, adds "Martie" as the only
                        // item and then sets base.Text to it, so the list style can display it.
                        this.Items.Clear();
                        // Ensure Text is always in this.Items with DropDownList style.
                        if (!this.Items.Contains(value))
                        {
                            this.Items.Add(value);
                        }
                    }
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
        /// Gets whether or not the popup is visible
        /// </summary>
        public new bool DroppedDown
        {
            get { return _popupDroppedDown; }
            protected set { _popupDroppedDown = value; }
        }


        public int SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                // Values outside 1 to 12 are ignored; for example, Up from 1 tries 0 and Down from
                // 12 tries 13, and both leave the selection unchanged.
                if (!Months.ContainsKey(value))
                {
                    return;
                }
                _selectedMonth = value;
                // The drop-down control is updated first and Text second, so the popup highlight
                // and the shown name describe the same month.
                _dropDownControl.SelectMonth(SelectedMonth);
                Text = Months[_selectedMonth];
            }
        }

        #region Inaccesible Proprietati

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ComboBoxStyle DropDownStyle
        {
            get { return base.DropDownStyle; }
            internal set { base.DropDownStyle = value; }
        }

        [Browsable(false)]
        [Category("Proprietatile mele"), DefaultValue(1)]
        public new int DropDownHeight
        {
            get { return base.DropDownHeight; }
            set { base.DropDownHeight = value; }
        }

        /// <summary>
        /// These get-only redeclarations hide the base members from the Properties window and from
        /// serialization; read through this type, they return default values, not the base values.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteSource AutoCompleteSource { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DrawMode DrawMode { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ItemHeight { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(false)]
        public new object SelectedItem { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(false)]
        public new object SelectedValue { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string DisplayMember { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ValueMember { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int MaxDropDownItems { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool FormattingEnabled { get; }

        #endregion Inaccesible Proprietati

        #endregion Properties

        #region Methods

        #region PopupMethods

        /// <summary>
        /// Shows the popup
        /// </summary>
        public void ShowPopup()
        {
            // Removing and then adding the handler keeps one subscription however often the popup
            // is shown; moving the form then shows the popup again beside the combo.
            if (FindForm() != null)
            {
                FindForm().LocationChanged -= Parent_LocationChanged;
            }
            if (FindForm() != null)
            {
                FindForm().LocationChanged += Parent_LocationChanged;
            }
            // When the top-level control differs from the form, for example a form hosted inside
            // another control, its movement is watched too.
            if (FindForm() != TopLevelControl)
            {
                if (TopLevelControl != null)
                {
                    TopLevelControl.LocationChanged -= Parent_LocationChanged;
                }
                if (TopLevelControl != null)
                {
                    TopLevelControl.LocationChanged += Parent_LocationChanged;
                }
            }

            // Raises the DropDown event for subscribers without opening the native list.
            base.OnDropDown(new EventArgs());

            if (firstTimeShowing)
            {
                _popup.Width = DropDownWidth;
                // Heights of 10 or less, such as the default 1, leave the popup at its own height.
                if (DropDownHeight > 10)
                {
                    _popup.Height = DropDownHeight;
                }
                firstTimeShowing = false;
            }

            // The popup is anchored to this control.
            _popup.Show(this);

            // This doesn't allow the user to enter in text
            _changingText = true;

            _dropDownControl.SelectMonth(SelectedMonth);
            _changingText = false;
            // Focus returns to the combo so that Up, Down and Return reach OnKeyDown while the
            // popup is open.
            Focus();
            DroppedDown = true;
        }


        /// <summary>
        /// Closes the popup
        /// </summary>
        public void ClosePopup()
        {
            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        #endregion PopupMethods

        #region DropDownMethods

        /// <summary>
        /// BeginInit and EndInit bracket designer-generated setup; while _initializing is set,
        /// DropDownWidth leaves auto sizing alone and OnTextChanged does nothing.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }


        public void EndInit()
        {
            _initializing = false;
        }


        #endregion

        #region EventRelatedMethods

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                // Return closes an open popup; otherwise it sends Tab to move to the next control
                // and suppresses the key.
                case Keys.Return:
                    if(_popup.Visible)
                    {
                        _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Return)
                        {
                            SendKeys.Send("{Tab}");
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                        }
                    }
                    
                    break;

                case Keys.Down:
                    // Steps through SelectedMonth, so 5 becomes 6 and updates both the highlight
                    // and Text, while 12 stays at 12.
                    SelectedMonth += 1;
                    
                    
                    e.Handled = true;
                    break;
                case Keys.Up:
                    SelectedMonth -= 1;
                    
                    e.Handled = true;
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Character 13 is Return, which OnKeyDown has already handled, so the key press is
            // marked handled here too.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // If focus has moved into the open popup, it stays open; otherwise an open popup is
            // closed without the ItemClicked reason, so _popup_Closing lets it through only if the
            // combo is no longer focused.
            if (_popup.Focused && _popup.Visible)
            {
                return;
            }

            if (DroppedDown)
            {
                _popup.Close();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            const int CB_SETITEMHEIGHT = 0x153;
            ControlLibrary2015.WindowsApi.WindowsApiFunctions
                .SendMessage(Handle, CB_SETITEMHEIGHT, -1, ComboBoxHeight);
            // Setting DropDownWidth may clear AutoSizePopupWidth in design mode, so it is set back
            // to keep the popup as wide as the combo.
            if (AutoSizePopupWidth)
            {
                this.DropDownWidth = this.Width;
                AutoSizePopupWidth = true;
            }
        }

        // doesn't fire if DropDownList is set
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // With DropDownList this always returns, so opening the popup on a text change happens
            // only with the other styles.
            if ((DropDownStyle == ComboBoxStyle.DropDownList) || _initializing)
            {
                return;
            }

            if (_changingText)
            {
                _changingText = false;
                return;
            }
            if ((DropDownOnTextChange && !DroppedDown) && !this.DesignMode)
            {
                ShowPopup();
            }
        }

        protected override void WndProc(ref Message m)
        {
            int WM_LBUTTONDOWN = 0x201;
            int WM_LBUTTONDBLCLK = 0x203;
            //allow the user to resize the combo
            if ((m.Msg == WM_LBUTTONDOWN)
                || (m.Msg == WM_LBUTTONDBLCLK))
            {
                // Clicks toggle the popup and are not passed to the base, so the native list never
                // opens.
                if (this.DroppedDown)
                {
                    this.ClosePopup();
                }
                else
                {
                    if (!this.Focused)
                    {
                        this.Focus();
                    }
                    ShowPopup();
                }
                return;
            }
            else if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                // The border is drawn after the base paint so it lies on top of it.
                base.WndProc(ref m);
                this.DrawBorder(BorderColor, BorderStyle.FixedSingle, 1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
            }
        }

        /// <summary>
        /// Designer pattern: BorderColor is serialized only when it differs from Silver, and Reset
        /// brings it back to Silver.
        /// </summary>
        public bool ShouldSerializeBorderColor()
        {
            return (BorderColor != Color.Silver);
        }

        public void ResetBorderColor()
        {
            BorderColor = Color.Silver;
        }


        #endregion EventRelatedMethods

        #region Popup Events Methods

        private void _popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Every close this class starts passes ItemClicked and goes through; other reasons are
            // cancelled while the combo has focus, so a click on the combo does not close the
            // popup behind its own toggle.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                // OK was clicked
                e.Cancel = false;
            }
            else
            {
                if (this.Focused)
                {
                    // User clicked back in the combobox so don't close
                    e.Cancel = true;
                }
            }
        }

        private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Clears DroppedDown so the next click in WndProc opens the popup again instead of
            // closing it.
            DroppedDown = false;

            // This stops the editing of the text
            _changingText = true;
            _changingText = false;

            OnDropDownClosed(new EventArgs());
        }

        #endregion Popup Events Methods

        #region RichTextBox Event Methods

        /// <summary>
        /// Closes the open popup when focus leaves for something other than the combo itself.
        /// </summary>
        private void richTextBox_LostFocus(object sender, EventArgs e)
        {
            if (this.Focused)
            {
                return;
            }

            if (DroppedDown)
            {
                _popup.Close();
            }
        }

        private void richTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Return closes the popup and clears _showPopup; Escape closes it with the
            // ItemClicked reason so Closing cannot cancel it.
            if ((e.Modifiers == Keys.Control) & (e.KeyCode == Keys.Return))
            {
                ClosePopup();
                _showPopup = false;
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
        }

        private void richTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_changingText)
            {
                return;
            }
            _changingText = true;
            _changingText = false;
        }

        #endregion RichTextBox Event Methods

        /// <summary>
        /// Showing the popup again while open moves it back beside the combo after the form or
        /// top-level control has moved.
        /// </summary>
        private void Parent_LocationChanged(object sender, EventArgs e)
        {
            if (DroppedDown)
            {
                _popup.Show(this);
            }
        }

        #endregion Methods
    }
    #endregion ComboBoxMonths

    #endregion
}
