/*
 * Shows a year picker in which a Popup hosting a DropDownControlYears stands in for the native
 * combo-box list. The native list is kept out of sight by setting DropDownHeight and
 * base.DropDownWidth to 1, and left clicks are caught in WndProc before the base class sees them.
 * Clicks and the Up/Down keys call ShowPopup, which hooks the form's LocationChanged event, shows
 * the popup, asks the drop-down control to display SelectedYear and sets DroppedDown. The popup's
 * Closing handler cancels every close whose reason is not ItemClicked while the combo has focus,
 * and Closed clears DroppedDown and raises OnDropDownClosed. In DropDownList mode, setting Text
 * replaces Items with that single value, and SelectedYear is parsed from Text.
 */
using ControlLibrary2015.PopupControl;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary2015.ComboBoxes
{
    using System.Drawing;
    using WindowsApi;
    using System.ComponentModel;
    using ComboBoxes.DropDownControls;
    using Extensions.Design;

    [ToolboxBitmap(typeof(RichTextBox)), ToolboxItem(true), ToolboxItemFilter("System.Windows.Forms"), Description("Afiseaza un Combobox cu ajutorul caruia se pot edita texte foarte lungi.")]
    public class ComboBoxYears : ComboBox, ISupportInitialize
    {
        #region Fields
        /// <summary>
        /// Hosted inside _popup; ShowPopup hands it the current SelectedYear to display and select.
        /// </summary>
        internal DropDownControlYears _dropDownControl;
        internal Popup _popup;

        /// <summary>
        /// Blocks nested calls to the Text setter while that setter rebuilds Items and assigns
        /// base.Text.
        /// </summary>
        private bool _suspendText = false;
        /// <summary>
        /// When true, the next OnTextChanged (outside DropDownList mode and outside initialization)
        /// clears it and skips opening the popup once.
        /// </summary>
        internal bool _changingText = true;
        private bool _dropDownOnTextChange = true;
        private int _dropDownWidth = 250;
        /// <summary>
        /// Item height sent with CB_SETITEMHEIGHT on every resize and whenever ComboBoxHeight is
        /// set.
        /// </summary>
        private int _comboHeight = 17;
        internal bool _showPopup = false;
        /// <summary>
        /// Backs DroppedDown: it is set at the end of ShowPopup and cleared by the popup's Closed
        /// handler.
        /// </summary>
        private bool _popupDroppedDown = false;

        private bool _autoSizePopupWidth = false;

        private Color _borderColor = Color.Silver;

        private bool _initializing = false;

        /// <summary>
        /// The popup is sized from DropDownWidth and DropDownHeight only on the first show; later
        /// shows keep whatever size the sizing grip has left.
        /// </summary>
        private bool firstTimeShowing = true;

        /// <summary>
        /// Only stored here; the SelectedYear getter reads Text instead.
        /// </summary>
        private int _selectedYear = 0;

        #endregion

        public ComboBoxYears() : base()
        {
            // A 1-pixel native list keeps the built-in drop-down out of sight.
            this.DropDownHeight = 1;
            // The ComboBoxHeight setter reads Handle, so the native window is created here, during
            // construction.
            this.ComboBoxHeight = 17;

            _dropDownControl = new DropDownControlYears(this);
            _popup = new Popup(_dropDownControl);

            _popup.Resizable = true; // use sizing grip
            // With AutoClose off, the popup closes only through _popup_Closing, OnLostFocus, the
            // key handlers and ClosePopup.
            _popup.AutoClose = false; // disable auto close, we do that manually.

            _popup.FocusOnOpen = true; // set the focus to the popup window.
            _popup.ShowingAnimation =
            PopupAnimations.TopToBottom | PopupAnimations.Slide; // slide from top to bottom


            this._popup.Closing += new ToolStripDropDownClosingEventHandler(_popup_Closing);
            this._popup.Closed += new ToolStripDropDownClosedEventHandler(_popup_Closed);
            _popup.MaximumSize = Screen.PrimaryScreen.Bounds.Size;

            // DropDownList routes Text through the Items-rebuilding branch and makes OnTextChanged
            // return early.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #region Properties

        [Category("Proprietatile mele"), DefaultValue(false)]
        public bool AutoSizePopupWidth
        {
            get { return _autoSizePopupWidth; }
            set { _autoSizePopupWidth = value; }
        }

        [Category("Proprietatile mele"), DefaultValue(true)]
        public bool DropDownOnTextChange
        {
            get { return _dropDownOnTextChange; }
            set { _dropDownOnTextChange = value; }
        }

        [Category("Proprietatile mele")]
        public int DropDownWidth
        {
            get { return _dropDownWidth; }

            set
            {
                // Keeps the native list 1 pixel wide; only the popup takes the requested width.
                base.DropDownWidth = 1; // Force to hide the original Popup 
                _dropDownWidth = value;
                _popup.Width = value;
                _popup.Refresh();

                // In the designer, outside BeginInit/EndInit, an explicit width turns off
                // auto-sizing so that OnResize does not overwrite it.
                if (!_initializing)
                    if (Functions.DesignMode)
                        AutoSizePopupWidth = false;
            }
        }

        [Category("Proprietatile mele"), DefaultValue(17)]
        public int ComboBoxHeight
        {
            get
            {
                return _comboHeight;
            }

            set
            {
                _comboHeight = value;
                // A wParam of -1 sets the height of the selection field rather than the height of
                // list items.
                WindowsApiFunctions.SendMessage(this.Handle,
                WindowsApi.Values.CB_SETITEMHEIGHT, -1, this.ComboBoxHeight);
                this.Refresh();
            }
        }

        [Category("Proprietatile mele"), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PopupControlVisible
        {
            get
            {
                return _showPopup;
            }

            set
            {
                // Any visible popup is closed first, so setting true while the popup is open shows
                // it again.
                if (_popup.Visible)
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);

                _showPopup = value;
                if (_showPopup)
                    _popup.Show(this);
                else
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // A DropDownList can display only text that is one of its items, so Items is
                // reduced to just the new value before base.Text is set; for example, Text =
                // "2015" leaves Items holding only "2015".
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if (_suspendText)
                        return;

                    _suspendText = true;
                    this.Items.Clear();
                    if (!Items.Contains(value))
                        this.Items.Add(value);
                    base.Text = value;
                    _suspendText = false;
                    return;
                }

                base.Text = value;
            }
        }

        public bool DroppedDown
        {
            get
            {
                return _popupDroppedDown;
            }

            protected set
            {
                _popupDroppedDown = value;
            }
        }


        /// <summary>
        /// The getter parses Text, so empty or non-numeric text gives 0; the setter writes the
        /// digits, so 2015 becomes Text "2015" and reads back as 2015.
        /// </summary>
        public int SelectedYear {
            get
            {
                int result = 0;
                int.TryParse(this.Text, out result);
                return result;
            }
            set
            {
                _selectedYear = value;
                Text = value.ToString();
            }
        }

        #endregion

        #region Hide properties

        #region Non new properties

        /// <summary>
        /// Hidden from the designer; the internal setter lets only code in this assembly change the
        /// style.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public new ComboBoxStyle DropDownStyle
        {
            get
            {
                return base.DropDownStyle;
            }

            internal set
            {
                base.DropDownStyle = value;
            }
        }

        [Category("Proprietatile mele"), DefaultValue(1)]
        [Browsable(false)]
        public new int DropDownHeight
        {
            get { return base.DropDownHeight; }
            set { base.DropDownHeight = value; }
        }

        #endregion

        #region New properties

        /// <summary>
        /// These shadowing members are get-only auto-properties that neither an initializer nor the
        /// constructor assigns, so reading them through this type returns null, 0 or false; the
        /// base ComboBox members are not changed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteSource AutoCompleteSource
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DrawMode DrawMode
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ItemHeight
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public new object SelectedItem
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public new object SelectedValue
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string DisplayMember
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ValueMember
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int MaxDropDownItems
        {
            get;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool FormattingEnabled
        {
            get;
        }

        #endregion

        #endregion

        #region Methods

        public void ShowPopup()
        {
            // Each handler is removed before it is added, so repeated ShowPopup calls never
            // subscribe it twice; the top-level control is hooked as well when it differs from the
            // form.
            if (!(FindForm() == null)) FindForm().LocationChanged -= Parent_LocationChanged;
            if (!(FindForm() == null))
                FindForm().LocationChanged += Parent_LocationChanged;
            if (FindForm() != TopLevelControl)
            {
                if (!(TopLevelControl == null))
                    TopLevelControl.LocationChanged -= Parent_LocationChanged;
                if (!(TopLevelControl == null))
                    TopLevelControl.LocationChanged += Parent_LocationChanged;
            }

            // Raises DropDown before the popup appears.
            OnDropDown(new EventArgs());

            if (firstTimeShowing)
            {
                _popup.Width = DropDownWidth;
                // DropDownHeight stays 1 unless it is changed, so the popup keeps its own height
                // unless a value above 10 was set.
                if (DropDownHeight > 10)
                    _popup.Height = DropDownHeight;
                firstTimeShowing = false;
            }
            int beforeSelectText = this.SelectionStart;

            _popup.Show(this);

            // Set around DisplayAndSelectYear so that a text change it causes does not open the
            // popup again through OnTextChanged.
            _changingText = true;

            _dropDownControl.DisplayAndSelectYear(this.SelectedYear);

            _changingText = false;
            // Focus goes back to the combo, which makes _popup_Closing cancel closes whose reason
            // is not ItemClicked.
            this.Focus();

            DroppedDown = true;
        }

        public void ClosePopup()
        {
            // ItemClicked is the one reason _popup_Closing never cancels.
            _popup.Close( ToolStripDropDownCloseReason.ItemClicked);
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
        }

        #endregion

        #region Events

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        // With the popup open, Return closes it; otherwise it sends Tab to move
                        // focus on and suppresses the key itself.
                        if (_popup.Visible)
                        {
                            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                        }
                        else
                        {
                            SendKeys.Send("{Tab}");
                            e.Handled = true;

                            // suppress the other key.
                            e.SuppressKeyPress = true;
                        }
                        break;
                    }
                // Down and Up only open the popup; marking them handled keeps the native selection
                // from changing.
                case Keys.Down:
                    {
                        if (!DroppedDown)
                        {
                            ShowPopup();
                        }
                        e.Handled = true;
                        break;
                    }

                case Keys.Up:
                    {
                        if (!DroppedDown)
                        {
                            ShowPopup();
                        }

                        e.Handled = true;
                        break;
                    }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // Swallows the carriage-return character left over from Return.
            if (e.KeyChar == '\r')
                e.Handled = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Closes the popup only when focus has not moved into a visible popup; Close() here
            // passes no ItemClicked reason, and since the combo has lost focus, _popup_Closing
            // lets it through.
            if (!(_popup.Focused && _popup.Visible))
            {
                if (DroppedDown)
                    _popup.Close();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The item height is reapplied because the native control can reset it when resized.
            WindowsApiFunctions.SendMessage(this.Handle,
                 WindowsApi.Values.CB_SETITEMHEIGHT, -1, this.ComboBoxHeight);

            if (AutoSizePopupWidth)
            {
                // In the designer, the DropDownWidth setter can turn AutoSizePopupWidth off, so
                // the next line turns it back on.
                DropDownWidth = this.Width;
                AutoSizePopupWidth = true;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // In DropDownList mode, or between BeginInit and EndInit, text changes never open the
            // popup.
            if (DropDownStyle == ComboBoxStyle.DropDownList || _initializing)
                return;

            if (_changingText)
            {
                _changingText = false;

                return;
            }

            if (DropDownOnTextChange)
                if (!DroppedDown && !this.DesignMode)
                    ShowPopup();
        }

        #endregion

        #region New Override methods

        protected override void WndProc(ref Message m)
        {
            //Trap mouse -clicks so that we can open the list automatically
            if (m.Msg == WindowsApi.Values.WM_LBUTTONDOWN ||
                m.Msg == WindowsApi.Values.WM_LBUTTONDBLCLK)
            {
                // Left clicks are not passed to the base class, so the native list never opens; a
                // click toggles the popup instead.
                if (DroppedDown)
                {
                    ClosePopup();
                }
                else
                {
                    if (!this.Focused)
                    {
                        this.Focus();
                    }

                    ShowPopup();
                }
            }
            else if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                base.WndProc(ref m);
                // The border is drawn after the native paint so that it stays visible.
                DesignExtensions.DrawBorder(this, BorderColor, BorderStyle.FixedSingle, 1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        #endregion

        #region ComboBox_MultiColumn events
        private void _popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // ItemClicked closes are always allowed; any other close reason is cancelled while the
            // combo has focus, which keeps the popup open across clicks made outside it.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = false;
            }
            else
            {
                if (this.Focused)
                {
                    e.Cancel = true;
                }
            }
        }

        private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Cleared so that the next click or Down/Up key opens the popup again.
            DroppedDown = false;
            _changingText = true;
            _changingText = false;
            // raise the OnDropDowncloed Event.
            this.OnDropDownClosed(new EventArgs());
        }

        private void richTextBox_LostFocus(object sender, EventArgs e)
        {
            // Closes the popup only when focus has not returned to the combo.
            if (!this.Focused)
            {
                if (DroppedDown)
                    _popup.Close();
            }
        }

        private void richTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Enter closes the popup, clears _showPopup and suppresses the key.
            if (e.Modifiers == Keys.Control
              & e.KeyCode == Keys.Return) // Check for CTRL + Enter
            {
                ClosePopup(); // close the popup and set the current text.
                _showPopup = false;
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // ItemClicked is passed so that _popup_Closing does not cancel the Escape close.
                _popup.Close(ToolStripDropDownCloseReason.ItemClicked); // close and change the combo text.
            }
            else
                if (this.IsDisposed) return;
        }

        private void richTextBox_TextChanged(object sender, EventArgs e)
        {

            if (_changingText)
                return;

            _changingText = true;
            _changingText = false;
        }
        #endregion

        private void Parent_LocationChanged(object sender, EventArgs e)
        {
            // While dropped down, the popup is shown again against this control whenever the form
            // or top-level control moves.
            if (DroppedDown)
                _popup.Show(this);
        }

        #region Border
        public Color BorderColor
        {
            get { return _borderColor; }
            // Only stores the color; WndProc applies it after the next WM_PAINT.
            set { _borderColor = value; }
        }

        public bool ShouldSerializeBorderColor()
        {
            // The designer writes BorderColor only when it differs from the Silver default.
            return BorderColor != Color.Silver;
        }

        public void ResetBorderColor()
        {
            BorderColor = Color.Silver;
        }
        #endregion //END Border
    }
}
