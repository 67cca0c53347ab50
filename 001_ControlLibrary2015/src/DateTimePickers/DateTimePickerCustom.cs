/*
 * Single-line date box, built on a rich text box, that shows one nullable date as text and opens a
 * calendar popup from a button docked on its right. SelectedDate holds the state. Its setter
 * applies the AllowNULL rule, raises ValueChanged on a real change and rewrites the text from
 * CalendarStyle and Format. InternalSelectedDate wraps it for user edits, refreshes an open popup
 * and raises SelectionChangeCommitted. Keystrokes overwrite the text one character slot at a time
 * or step the date with Up/Down, and on focus loss the text is parsed back into SelectedDate
 * within MinDate and MaxDate. The text is only rebuilt when SelectedDate is assigned, so
 * CalendarStyle and Format apply from the next assignment, such as the one in EndInit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.TextBoxes;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.DateTimePickers
{
    /// <summary>
    /// DateTimePicker custom implementation
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker)), ToolboxItem(true), ToolboxItemFilter(
        "System.Windows.Forms"), Description("Afiseaza un Combobox cu ajutorul caruia se pot edita texte foarte lungi.")] //Info-ul afisat la tooltip
 public class DateTimePickerCustom : RichTextBoxEx
 {
        #region Private fields

        /// <summary>
        /// Windows paint message id; WndProc redraws the focus rectangle after the base control has
        /// finished each paint, since that paint would otherwise cover it.
        /// </summary>
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// Drop Down control
        /// </summary>
        internal DropDownControls.DropDownControlDateTimePickerCustom _dropDownControl;
        /// <summary>
        /// Popup instance
        /// </summary>
        internal PopupControl.Popup _popup;
        /// <summary>
        /// Internal flag to know if it should hide the popup
        /// </summary>
        internal bool _showPopup = false;
        /// <summary>
        /// Range bounds consulted only by OnLostFocus when typed text is parsed back into a date;
        /// values set through SelectedDate or the arrow keys are not compared against them.
        /// </summary>
        private DateTime _minDate = new DateTime(2000, 1, 1);
        private DateTime _maxDate = new DateTime(2100, 1, 1);
        /// <summary>
        /// Used only in Days mode; the Format getter falls back to "dd.MM.yyyy" when this is empty
        /// and ignores it entirely in Months and Years mode.
        /// </summary>
        private string _format = "dd.MM.yyyy";
        /// <summary>
        /// Backing field for DropDownStyle; DropDownList makes the box click-to-open, read-looking
        /// and caret-less, as handled in WndProc and the key handlers.
        /// </summary>
        private ComboBoxStyle _displayStyle = ComboBoxStyle.DropDown;
        /// <summary>
        /// Internal DateTime object
        /// </summary>
        private DateTime? _selectedDate = null;
        /// <summary>
        /// Return months
        /// </summary>
        internal Dictionary<int, string> _months { get; } = new Dictionary<int, string>()
        {
            {1, "Ianuarie" }, {2, "Februarie" }, {3, "Martie" },
            {4, "Aprilie" }, {5, "Mai" }, {6, "Iunie" },
            {7, "Iulie" }, {8, "August" }, {9, "Septembrie" },
            {10, "Octombrie" }, {11, "Noiembrie" }, {12, "Decembrie" }
            };
        /// <summary>
        /// Granularity of editing (days, months or years); assigning CalendarStyle also overwrites
        /// DropDownStyle, so a custom DropDownStyle must be assigned after it.
        /// </summary>
        private CalendarViewMode _calendarStyle;
        /// <summary>
        /// Created once by InitializeDropDownButton and registered in ExtraControls so the focus
        /// rectangle leaves room for it.
        /// </summary>
        private VistaButton btnDropDown;
        /// <summary>
        /// Color.Empty means no hover is in progress; OnMouseEnter saves the current BackColor here
        /// and OnMouseLeave restores it and clears the field.
        /// </summary>
        private Color originalBackColor = Color.Empty;
        /// <summary>
        /// Marks that the text is being changed internally
        /// </summary>
        internal bool _changingText = true;

        #endregion

        #region Public Event

        /// <summary>
        /// Eveniment al controlului
        /// </summary>
        public event EventHandler SelectionChangeCommitted;
        /// <summary>
        /// Eveniment al controlului
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// Constructor cu initializare varibile private
        /// </summary>
        public DateTimePickerCustom()
        {
            #region Popup control initialization
            // The drop-down control receives this picker so it can write the chosen date back; the
            // popup only hosts it.
            _dropDownControl = new DropDownControls.DropDownControlDateTimePickerCustom(this);
            _popup = new PopupControl.Popup(_dropDownControl);
            _popup.Resizable = true;
            // With AutoClose off the popup does not close on an outside click by itself; closing
            // comes from ClosePopup, the button toggle, mouse clicks in WndProc and OnLostFocus.
            _popup.AutoClose = false;
            _popup.FocusOnOpen = true;
            _popup.ShowingAnimation = PopupControl.PopupAnimations.TopToBottom | PopupControl.PopupAnimations.Slide; //TopToBottom, LeftToRight, Slide, Expand 
            // Closing can veto a close while the box has focus; Closed is the only place
            // DroppedDown is reset to false.
            _popup.Closing += _popup_Closing;
            _popup.Closed += _popup_Closed;


            // Resizing is enabled, so the size is capped at the primary screen's bounds.
            _popup.MaximumSize = Screen.PrimaryScreen.Bounds.Size;
            #endregion

            #region Initialization
            // The date is edited as one fixed-width line; the key handlers index Text and Format
            // by the same positions.
            Multiline = false;
            WordWrap = false;
            // Creating the button sends EM_SETMARGINS to Handle, so the window handle is created
            // here, during construction.
            InitializeDropDownButton();
            #endregion
        }

        /// <summary>
        /// Display style
        /// </summary>
        [Category("Proprietatile mele")]
        public ComboBoxStyle DropDownStyle
        {
            get { return _displayStyle; }
            set
            {
                // DropDownList uses the arrow cursor and a grey background to show that the text
                // is not typed; the Simple and DropDown branches set identical values.
                _displayStyle = value;

                switch (_displayStyle)
                {
                    case ComboBoxStyle.Simple:
                        Cursor = Cursors.IBeam;
                        BackColor = Color.White;
                        PlaceHolderColor = Color.Silver;
                        break;
                    case ComboBoxStyle.DropDown:
                        Cursor = Cursors.IBeam;
                        BackColor = Color.White;
                        PlaceHolderColor = Color.Silver;
                        break;
                    case ComboBoxStyle.DropDownList:
                        Cursor = Cursors.Arrow;
                        BackColor = Color.Gainsboro;
                        PlaceHolderColor = Color.Black;
                        break;
                }
            }
        }

        /// <summary>
        /// Determina daca DropDownStyle trebuie salvat in designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeDisplayStyle()
        {
            // Returns true when the style differs from the one the current calendar mode would
            // pick; for example Months with DropDownList gives false.
            switch (CalendarStyle)
            {
                case CalendarViewMode.Days:
                    return DropDownStyle != ComboBoxStyle.DropDown;
                case CalendarViewMode.Months:
                    return DropDownStyle != ComboBoxStyle.DropDownList;
                case CalendarViewMode.Years:
                    return DropDownStyle != ComboBoxStyle.DropDownList;
            }
            return false;
        }
        /// <summary>
        /// Reset DropDownStyle
        /// </summary>
        public void ResetDisplayStyle()
        {
            // Chooses a style from the current calendar mode.
            switch (_calendarStyle)
            {
                case CalendarViewMode.Days:
                    DropDownStyle = ComboBoxStyle.DropDown;
                    break;
                case CalendarViewMode.Months:
                    DropDownStyle = ComboBoxStyle.DropDownList;
                    break;
                case CalendarViewMode.Years:
                    DropDownStyle = ComboBoxStyle.DropDown;
                    break;
            }
        }

        /// <summary>
        /// CalendarStyle
        /// </summary>
        [Category("Proprietatile mele")]
        public CalendarViewMode CalendarStyle
        {
            get { return _calendarStyle; }
            set
            {
                _calendarStyle = value;

                // Every mode change overwrites DropDownStyle; Days gives DropDown, while Months
                // and Years give DropDownList.
                switch (_calendarStyle)
                {
                    case CalendarViewMode.Days:
                        DropDownStyle = ComboBoxStyle.DropDown;
                        break;
                    case CalendarViewMode.Months:
                        DropDownStyle = ComboBoxStyle.DropDownList;
                        break;
                    case CalendarViewMode.Years:
                        DropDownStyle = ComboBoxStyle.DropDownList;
                        break;
                }
            }
        }

        /// <summary>
        /// Determina daca CalendarStyle trebuie salvat in designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeCalendarStyle()
        {
            // Days is treated as the default mode, so only Months or Years is written by the
            // designer.
            return CalendarStyle != CalendarViewMode.Days;
        }
        /// <summary>
        /// Reset
        /// CalendarStyle
        /// </summary>
        public void ResetCalendarStyle()
        {
            CalendarStyle = CalendarViewMode.Days;
        }

        /// <summary>
        /// Allows an empty (null) date. Default is false.
        /// </summary>
        [Category("Proprietatile mele"), DefaultValue(false)]
        public bool AllowNULL { get; set; }
        /// <summary>
        /// Determina daca in centrul controlului trebuie desenat un dreptunghi punctat
        /// </summary>
        private bool DrawFocusRectangle
        {
            get
            {
                // The dotted rectangle is drawn for any DropDownList box, and otherwise only in
                // Months mode, where the text cannot be typed.
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    return true;
                }

                switch (CalendarStyle)
                {
                    case CalendarViewMode.Days:
                        return false;
                    case CalendarViewMode.Months:
                        return true;
                    case CalendarViewMode.Years:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Se deschide popup-ul la click in control.
        /// </summary>
        [Category("Proprietatile mele"), DefaultValue(false)]
        public bool DropDownOnEnter { get; set; }


        /// <summary>
        /// Show/hide the popup
        /// </summary>
        [Category("Proprietatile mele"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool PopupControlVisible
        {
            get
            {
                return _showPopup;
            }
            set
            {
                // Any open popup is closed first, so setting true shows it again at the current
                // position; unlike ShowPopup this path does not reload the calendar or the today
                // button, nor check ReadOnly or Enabled.
                if (_popup.Visible)
                {
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                }
                _showPopup = value;

                if (_showPopup)
                {
                    _popup.Show(this);
                    // Reset to false only by _popup_Closed when the popup actually closes.
                    DroppedDown = true;
                }
                else
                {
                    _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
                }
            }
        }


        /// <summary>
        /// Descrie daca lista afiseaza
        /// </summary>
        [Category("Proprietatile mele")]
        public bool DroppedDown { get; protected set; } = false;

        /// <summary>
        /// Format
        /// </summary>
        public string Format
        {
            get
            {
                // Months and Years ignore the stored format; for example Months always returns
                // "MMM" and Years "yyyy".
                switch (CalendarStyle)
                {
                    case CalendarViewMode.Days:
                        if (!Functions.IsNullOrEmpty(_format))
                        {
                            return _format;
                        }
                        return "dd.MM.yyyy";
                    case CalendarViewMode.Months:
                        return "MMM";
                    case CalendarViewMode.Years:
                        return "yyyy";
                }
                return "dd.MM.yyyy";
            }
            set { _format = value; }
        }
        /// <summary>
        /// Determina daca Format trebuie salvat in designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeFormat()
        {
            // The getter's fallback means an empty stored format also reads as "dd.MM.yyyy" and is
            // not saved.
            return CalendarStyle == CalendarViewMode.Days && Format != "dd.MM.yyyy";
        }
        /// <summary>
        /// Reset
        /// Format
        /// </summary>
        public void ResetFormat()
        {
            // Writes _format for every mode, although only the Days value is ever read back by the
            // getter.
            switch (CalendarStyle)
            {
                case CalendarViewMode.Days:
                    Format = "dd.MM.yyyy";
                    break;
                case CalendarViewMode.Months:
                    Format = "MMM";
                    break;
                case CalendarViewMode.Years:
                    Format = "yyyy";
                    break;
            }
        }

        /// <summary>
        /// Internal DateTime object
        /// </summary>
        internal DateTime? InternalSelectedDate
        {
            get { return _selectedDate; }
            set
            {
                #region Setter
                // Null is passed straight to SelectedDate, where the AllowNULL rule decides
                // whether it is kept.
                if (value == null)
                {
                    SelectedDate = value;
                }
                else
                {
                    // Rebuilding from components keeps precision down to the millisecond and
                    // produces a DateTimeKind.Unspecified value, so ticks below a millisecond are
                    // dropped.
                    SelectedDate = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, value.Value.Second, value.Value.Millisecond);
                }

                // An open popup is moved to the new value; the Years view selects a year and uses
                // the current year when the date is null.
                if (DroppedDown)
                {
                    if (_dropDownControl.CurrentViewMode == CalendarViewMode.Years)
                    {
                        if (_selectedDate.HasValue)
                        {
                            _dropDownControl.DisplayAndSelectYear(_selectedDate.Value.Year);
                        }
                        else
                        {
                            _dropDownControl.DisplayAndSelectYear(DateTime.Now.Year);
                        }
                    }
                    else
                    {
                        _dropDownControl.DisplayAndSelectDate(_selectedDate);
                    }
                }
                // Raised on every assignment, even when SelectedDate rejected the value or left it
                // unchanged.
                OnSelectionChangeCommitted(this, new EventArgs());
                #endregion
            }
        }

        /// <summary>
        /// Aceasta valoare retine data curenta selectata
        /// </summary>
        [Category("Proprietatile mele"), DefaultValue(null)]
        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                try
                {
                    // With AllowNULL false a null is rejected; if the stored date is also null it
                    // becomes DateTime.Now without raising ValueChanged. For example, null stored
                    // and null assigned leaves today's date and shows it as text.
                    bool okToSet = true;
                    if (!AllowNULL)
                    {
                        if (value == null)
                        {
                            if (_selectedDate == null)
                            {
                                _selectedDate = DateTime.Now;
                            }
                            okToSet = false;
                        }
                    }

                    // ValueChanged fires only on an actual change; a repeated equal value still
                    // rewrites the text below.
                    if (_selectedDate != value && okToSet)
                    {
                        _selectedDate = value;
                        OnValueChanged(this, new EventArgs());
                    }

                    // Marks the following base.Text writes as internal so text-change handling can
                    // tell them from typing.
                    _changingText = true;

                    if (_selectedDate != null)
                    {
                        switch (CalendarStyle)
                        {
                            case CalendarViewMode.Days:
                                // With "dd.MM.yyyy", a date with day 5 and month 3 shows as
                                // "05.03." followed by its four-digit year.
                                base.Text = _selectedDate.Value.ToString(Format);
                                break;
                            case CalendarViewMode.Months:
                                // Months mode shows the full name from _months instead of applying
                                // Format.
                                base.Text = _months[_selectedDate.Value.Month];
                                break;
                            case CalendarViewMode.Years:
                                base.Text = _selectedDate.Value.Year.ToString();
                                break;
                        }
                    }
                    else
                    {
                        if (CalendarStyle == CalendarViewMode.Days)
                        {
                            // Each character of Format other than a digit, dot or colon becomes a
                            // space, so "dd.MM.yyyy" becomes two spaces, dot, two spaces, dot,
                            // four spaces: an empty mask whose slots the key handlers fill.
                            base.Text = System.Text.RegularExpressions.Regex.Replace(Format, @"[^0-9.:]", " ");
                        }
                        else
                        {
                            base.Text = "";
                        }
                    }

                    _changingText = false;
                }
                catch (Exception ex)
                {
                    // Any exception during the update is shown in a message box rather than thrown
                    // to the caller.
                    MessageBox.Show(Functions.GetFullErrorMessage(ex, true));
                }
            }
        }

        /// <summary>
        /// SelectedMonth
        /// </summary>
        [Category("Proprietatile mele"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? SelectedMonth
        {
            get
            {
                if (SelectedDate != null)
                {
                    return SelectedDate.Value.Month;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    // Uses the current year and day 1; a month outside 1 to 12 throws from the
                    // DateTime constructor, before SelectedDate's own try block is reached.
                    SelectedDate = new DateTime(DateTime.Now.Year, value.Value, 1);
                }
                else
                {
                    SelectedDate = null;
                }
            }
        }
        /// <summary>
        /// SelectedYear
        /// </summary>
        [Category("Proprietatile mele"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? SelectedYear
        {
            get
            {
                if (SelectedDate != null)
                {
                    return SelectedDate.Value.Year;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    // Uses the current month and day 1; a year outside 1 to 9999 throws from the
                    // DateTime constructor.
                    SelectedDate = new DateTime(value.Value, DateTime.Now.Month, 1);
                }
                else
                {
                    SelectedDate = null;
                }
            }
        }

        /// <summary>
        /// Min date allowed
        /// </summary>
        [Category("Proprietatile mele")]
        public DateTime MinDate
        {
            get { return _minDate; }
            set { _minDate = value; }
        }
        /// <summary>
        /// Determina daca MinDate trebuie salvat in designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeMinDate()
        {
            return _minDate.Year != 2000;
        }
        /// <summary>
        /// Reset
        /// MinDate
        /// </summary>
        public void ResetMinDate()
        {
            _minDate = new DateTime(2000, 1, 1);
        }

        /// <summary>
        /// Max date allowed
        /// </summary>
        [Category("Proprietatile mele")]
        public DateTime MaxDate
        {
            get { return _maxDate; }
            set { _maxDate = value; }
        }
        /// <summary>
        /// Determina daca MaxDate trebuie salvat in designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeMaxDate()
        {
            return _maxDate.Year != 2100;
        }
        /// <summary>
        /// Reset
        /// MaxDate
        /// </summary>
        public void ResetMaxDate()
        {
            _maxDate = new DateTime(2100, 1, 1);
        }

        /// <summary>
        /// White is what DropDown and Simple set, so only other colors such as the DropDownList
        /// grey are saved.
        /// </summary>
        public bool ShouldSerializeBackColor()
        {
            return BackColor != Color.White;
        }

        #region Override properties

        /// <summary>
        /// The editing logic needs a single line, so these text-box layout properties are hidden
        /// from the designer and the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override bool Multiline
        {
            get { return base.Multiline; }
            set { base.Multiline = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new RichTextBoxScrollBars ScrollBars
        {
            get { return base.ScrollBars; }
            set { base.ScrollBars = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new bool WordWrap
        {
            get { return base.WordWrap; }
            set { base.WordWrap = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                DateTime parsed;
                // Text that does not parse as a date is ignored; parsed text is reformatted with
                // Format but SelectedDate is not changed until OnLostFocus parses the text again.
                if (DateTime.TryParse(value, out parsed))
                {
                    base.Text = parsed.ToString(Format);
                }
            }
        }

        #endregion

        #endregion


        #region WinApi
        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, so the focus rectangle is drawn over the
            // finished paint.
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT)
            {
                InternalDrawFocusRectangle();
            }

            // In DropDownList mode, or with DropDownOnEnter, a left click or double click toggles
            // the popup and the early return skips caret hiding for that message.
            if (DropDownStyle == ComboBoxStyle.DropDownList || DropDownOnEnter)
            {
                if (m.Msg == WindowsApiConstants.WM_LBUTTONDOWN || m.Msg == WindowsApiConstants.WM_LBUTTONDBLCLK)
                {
                    if (DroppedDown)
                    {
                        ClosePopup();
                        return;
                    }
                    else
                    {
                        if (!Focused)
                        {
                            Focus();
                        }
                        ShowPopup();
                        return;
                    }
                }
            }

            // While focused in Months or DropDownList mode the caret is hidden again after every
            // message; the API result is discarded.
            if (Focused)
            {
                if (CalendarStyle == CalendarViewMode.Months || DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    Functions.ParseBoolObject(WindowsApi.WindowsApiFunctions.HideCaret(this.Handle));
                }
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Montreaza fereastra drop-down
        /// </summary>
        public void ShowPopup()
        {

            // A read-only or disabled box never opens, nor does one whose text alignment is being
            // set.
            if (this.ReadOnly == true || Enabled == false || _settingTextAlignment == true)
            {
                return;
            }

            // Removing before adding keeps repeated ShowPopup calls from attaching the handler
            // more than once; removing a handler that is not attached does nothing.
            if (this.FindForm() != null)
            {
                this.FindForm().LocationChanged -= Parent_LocationChanged;
            }
            if (this.FindForm() != null)
            {
                this.FindForm().LocationChanged += Parent_LocationChanged;
            }
            // When the top-level control is not the form, its moves are tracked as well so the
            // open popup follows either one.
            if (this.FindForm() != this.TopLevelControl) // Not a form
            {
                if (this.TopLevelControl != null)
                {
                    this.TopLevelControl.LocationChanged -= Parent_LocationChanged;
                }
                if (this.TopLevelControl != null)
                {
                    this.TopLevelControl.LocationChanged += Parent_LocationChanged;
                }
            }

            // The flag stays set while the calendar is loaded with the current date.
            _changingText = true;
            _dropDownControl.DisplayAndSelectDate(SelectedDate);
            _changingText = false;

            // The view mode is set after the date is loaded, and the today button label is built
            // for that mode.
            _dropDownControl.CurrentViewMode = CalendarStyle;
            switch (CalendarStyle)
            {
                case CalendarViewMode.Days:
                    // The label uses Format, so it matches what the box would show for today.
                    _dropDownControl.toolStripButton_Azi.Text = "Azi: " + DateTime.Now.ToString(Format);
                    break;
                case CalendarViewMode.Months:
                    _dropDownControl.toolStripButton_Azi.Text = "Luna curenta: " + _months[DateTime.Now.Month];
                    break;
                case CalendarViewMode.Years:
                    _dropDownControl.toolStripButton_Azi.Text = "Anul curent: " + DateTime.Now.Year.ToString();
                    break;
            }

            // Focus returns to the text box so typing continues; while it has focus,
            // _popup_Closing cancels any close whose reason is not ItemClicked.
            _popup.Show(this);
            this.Focus();

            DroppedDown = true;
        }
        /// <summary>
        /// Inchide fereastra drop-down
        /// </summary>
        public void ClosePopup()
        {
            // Closing with ItemClicked is never cancelled by _popup_Closing; DroppedDown is
            // cleared afterwards by _popup_Closed.
            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        /// <summary>
        /// On Selected Date change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnValueChanged(object sender, EventArgs e)
        {
            // Suppressed while the control is still initializing, so values loaded by the designer
            // do not raise ValueChanged.
            if (_initializing)
            {
                return;
            }

            ValueChanged?.Invoke(sender, e);

        }

        /// <summary>
        /// On Writing date change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectionChangeCommitted?.Invoke(sender, e);
        }

        /// <summary>
        /// Initializeaza butonul dropdown
        /// </summary>
        private void InitializeDropDownButton()
        {
            // Guard so the button and its margin are set up once per control.
            if (btnDropDown == null)
            {
                btnDropDown = new VistaButton();
                btnDropDown.Visible = true;
                // 24 pixels wide and 2 pixels taller than the client area, docked at the right
                // edge.
                btnDropDown.Size = new Size(24, ClientSize.Height + 2);
                btnDropDown.Dock = DockStyle.Right;
                btnDropDown.ForeColor = Color.White;
                btnDropDown.Text = "";
                btnDropDown.Cursor = Cursors.Default;
                btnDropDown.ImageSize = new Size(16, 16);
                btnDropDown.ImageAlign = ContentAlignment.MiddleCenter;
                btnDropDown.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_down.svg";
                btnDropDown.SVGImage.ImageSize = new Size(12, 12);
                btnDropDown.TabStop = false;
                btnDropDown.LookAndFeel.PreventFocus = true;
                btnDropDown.LookAndFeel.DrawBorder = EDrawBorder.False;
                btnDropDown.LookAndFeel.DrawButtonColor = false;
                btnDropDown.LookAndFeel.HoverColor = Color.WhiteSmoke;
                btnDropDown.MouseEnter += btnDropDown_MouseEnter;
                btnDropDown.MouseLeave += btnDropDown_MouseLeave;
                this.Controls.Add(btnDropDown);
                int width = btnDropDown.Width;
                // EM_SETMARGINS takes the right margin in the high word of lParam, so width << 16
                // (24 << 16) reserves 24 pixels and keeps the text out from under the button.
                WindowsApi.WindowsApiFunctions.SendMessage(Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)(width << 16));
                btnDropDown.Click += btnDropDown_Click;
                // Each control in ExtraControls narrows the focus rectangle by its width.
                ExtraControls.Add(btnDropDown);
            }
        }
        /// <summary>
        /// Acts as a toggle, using DroppedDown to choose between closing and opening.
        /// </summary>
        private void btnDropDown_Click(object sender, EventArgs e)
        {
            if (DroppedDown)
            {
                ClosePopup();
            }
            else
            {
                ShowPopup();
            }
        }
        /// <summary>
        /// Forwards the button's mouse enter to the box so the DropDownList hover color also
        /// applies over the button.
        /// </summary>
        private void btnDropDown_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }
        private void btnDropDown_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Key listener for Key down
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys keys = e.KeyCode;

            switch (keys)
            {
                case Keys.Delete:
                    #region Delete
                    {
                        // In Months or DropDownList mode Delete clears the whole date and closes
                        // the popup rather than editing characters.
                        if (CalendarStyle == CalendarViewMode.Months || DropDownStyle == ComboBoxStyle.DropDownList)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            InternalSelectedDate = null;
                            ClosePopup();
                            return;
                        }
                        else if (SelectionLength >= Text.Length)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            InternalSelectedDate = null;
                            return;
                        }
                        else if (SelectionStart >= 0 && SelectionStart < Text.Length)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            switch (Text[SelectionStart])
                            {
                                case '.':
                                case ':':
                                case ' ':
                                    SelectionStart += 1;
                                    break;
                                default:
                                    _changingText = true;
                                    int currPos = SelectionStart;
                                    base.Text = Text.Substring(0, SelectionStart) + " " + Text.Substring(SelectionStart + 1);
                                    SelectionStart = currPos + 1;
                                    _changingText = false;
                                    return;
                            }

                        }
                        // Keys not handled above reach base.OnKeyDown after the switch.
                        break;
                    }
                #endregion
                case Keys.Back:
                    #region Back
                    {
                        // Backspace follows the same Months/DropDownList and whole-selection rules
                        // as Delete.
                        if (CalendarStyle == CalendarViewMode.Months || DropDownStyle == ComboBoxStyle.DropDownList)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            InternalSelectedDate = null;
                            ClosePopup();
                            return;
                        }
                        else if (SelectionLength >= Text.Length)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            InternalSelectedDate = null;
                            return;
                        }
                        else if (SelectionStart >= 1)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            switch (Text[SelectionStart - 1])
                            {
                                case '.':
                                case ':':
                                case ' ':
                                    SelectionStart -= 1;
                                    e.Handled = true;
                                    return;
                                default:
                                    _changingText = true;
                                    int currPos = SelectionStart;
                                    base.Text = Text.Substring(0, currPos - 1) + " " + Text.Substring(currPos);
                                    SelectionStart = currPos - 1;
                                    _changingText = false;
                                    return;
                            }
                        }
                        break;
                    }
                #endregion
                case Keys.Up:
                case Keys.Down:
                    #region Up - Down
                    {
                        // The caret position is looked up in Format to choose which part of the
                        // date to step; positions past the end use Format's last character.
                        e.Handled = true;
                        if (SelectedDate != null)
                        {
                            int currPos = SelectionStart;
                            int currPosInFormat = currPos;
                            if (currPosInFormat >= Format.Length)
                            {
                                currPosInFormat = Format.Length - 1;
                            }
                            int toAdd = 1;
                            if (e.KeyCode == Keys.Up)
                            {
                                toAdd = 1;
                            }
                            else
                            {
                                toAdd = -1;
                            }
                            switch (CalendarStyle)
                            {
                                case CalendarViewMode.Days:
                                    {
                                        // A separator maps to the field on its left: with
                                        // "dd.MM.yyyy" the caret at 2 points to a dot and steps
                                        // the day, while the caret at 3 steps the month.
                                        if (Format[currPosInFormat] == '.' || Format[currPosInFormat] == ':' || Format[currPosInFormat] == ' ')
                                        {
                                            currPosInFormat = Math.Max(0, currPosInFormat - 1);
                                        }

                                        // Lowercase 'm' steps minutes and uppercase 'M' months;
                                        // any other format letter, such as 's', changes nothing.
                                        switch (Format[currPosInFormat])
                                        {
                                            case 'd':
                                                InternalSelectedDate = SelectedDate.Value.AddDays(toAdd);
                                                break;
                                            case 'M':
                                                InternalSelectedDate = SelectedDate.Value.AddMonths(toAdd);
                                                break;
                                            case 'Y':
                                            case 'y':
                                                InternalSelectedDate = SelectedDate.Value.AddYears(toAdd);
                                                break;
                                            case 'H':
                                            case 'h':
                                                InternalSelectedDate = SelectedDate.Value.AddHours(toAdd);
                                                break;
                                            case 'm':
                                                InternalSelectedDate = SelectedDate.Value.AddMinutes(toAdd);
                                                break;
                                        }
                                        // Setting the date rewrites the text, so the caret is put
                                        // back where the key was pressed.
                                        SelectionStart = currPos;
                                        break;
                                    }
                                case CalendarViewMode.Months:
                                    {
                                        InternalSelectedDate = SelectedDate.Value.AddMonths(toAdd);
                                        break;
                                    }
                                case CalendarViewMode.Years:
                                    {
                                        InternalSelectedDate = SelectedDate.Value.AddYears(toAdd);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // An empty box is filled with the current date and time on either
                            // arrow.
                            InternalSelectedDate = DateTime.Now;
                        }
                        break;
                    }
                    #endregion
            }
            // The base handler runs for every key, including those marked handled above.
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Key listener for Key press
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enter still reaches base KeyPress handling but is marked handled so the box does not
            // insert it.
            if (e.KeyChar == '\r')
            {
                base.OnKeyPress(e);
                e.Handled = true;
                return;
            }
            // A Years box in DropDownList mode accepts no typed characters.
            if (CalendarStyle == CalendarViewMode.Years && DropDownStyle == ComboBoxStyle.DropDownList)
            {
                e.Handled = true;
                return;
            }
            switch (CalendarStyle)
            {
                case CalendarViewMode.Months:
                    {
                        // Names are searched starting at the current month and wrapping, so
                        // pressing the same letter cycles through the matches. With June selected,
                        // 'I' skips Iunie (the current month) and selects Iulie; pressing 'I'
                        // again wraps round to Ianuarie.
                        var curMonth = SelectedDate == null ? 1 : SelectedDate.Value.Month;
                        var months = new Dictionary<int, string>();
                        for (int i = curMonth; i <= 12; i++)
                        {
                            months.Add(i, _months[i]);
                        }
                        for (int i = 1; i < curMonth; i++)
                        {
                            months.Add(i, _months[i]);
                        }

                        foreach (var month in months)
                        {
                            if (month.Value.StartsWith(e.KeyChar.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (SelectedDate == null || SelectedDate.Value.Month != month.Key)
                                {
                                    // Keeps today's day clamped to the target month's length in
                                    // the current year, so day 31 becomes 28 when Februarie is
                                    // chosen in a non-leap year.
                                    int day = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(DateTime.Now.Year, month.Key));
                                    InternalSelectedDate = new DateTime(DateTime.Now.Year, month.Key, day);
                                    break;
                                }
                            }
                        }
                        e.Handled = true;
                        break;
                    }
                default:
                    {
                        // Control characters other than Enter go to the base unfiltered.
                        if (char.IsControl(e.KeyChar))
                        {
                            base.OnKeyPress(e);
                            return;
                        }
                        else if (!System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), @"[0-9.:]"))
                        {
                            e.Handled = true;
                            return;
                        }
                        else if (e.KeyChar == '.' || e.KeyChar == ':')
                        {
                            if (SelectionStart < Format.Length)
                            {
                                e.Handled = true;
                                if (SelectionStart >= 0 && SelectionStart <= 2)
                                {
                                    SelectionStart = 3;
                                }
                                else if (SelectionStart >= 3 && SelectionStart <= 5)
                                {
                                    SelectionStart = 6;
                                }
                                return;
                            }
                        }

                        if (SelectionStart >= 0)
                        {
                            // A full selection clears the date first, so with AllowNULL true
                            // typing starts at position 0 of the blank mask.
                            if (SelectionLength >= Text.Length)
                            {
                                InternalSelectedDate = null;
                                SelectionStart = 0;
                                SelectionLength = 0;
                            }
                            else
                            {
                                SelectionLength = 0;
                            }

                            // Typing works in overwrite mode: one character is selected so the
                            // base KeyPress replaces it. A space is skipped only where Format also
                            // has a space; a mask space is a slot to fill. For example, in the
                            // blank mask with the caret at 2, the dot moves it to 3 and the digit
                            // replaces index 3.
                            if (SelectionLength == 0)
                            {
                                if (SelectionStart >= Format.Length)
                                {
                                    SelectionStart = Format.Length - 1;
                                }
                                if (Text.Length > 0 && SelectionStart < Text.Length)
                                {
                                    switch (Text[SelectionStart])
                                    {
                                        case '.':
                                        case ':':
                                            SelectionStart += 1;
                                            break;
                                        case ' ':
                                            if (Format[SelectionStart] == ' ')
                                            {
                                                SelectionStart += 1;
                                            }
                                            break;
                                    }
                                }
                                SelectionLength = 1;
                            }
                        }
                        // The base inserts the typed character over the one-character selection.
                        base.OnKeyPress(e);
                        break;
                    }
            }
        }

        /// <summary>
        /// Lost focus event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Runs before the early return so a box that has lost focus repaints its rectangle in
            // the background color.
            InternalDrawFocusRectangle();
            // Focus moving into the open popup is not treated as leaving, so the text is not
            // parsed yet.
            if (Focused || (_popup.Focused && _popup.Visible))
            {
                return;
            }

            if (DroppedDown)
            {
                _popup.Close();
            }


            DateTime parsed;
            switch (CalendarStyle)
            {
                case CalendarViewMode.Days:
                    {
                        // DateTime.TryParse uses the current culture, and both bounds are
                        // exclusive here. Unparseable text assigns null; with AllowNULL false the
                        // old date is kept and its text is restored, so "  .03.2024" reverts to
                        // the last valid date.
                        if (DateTime.TryParse(Text, out parsed) && parsed > MinDate && parsed < MaxDate)
                        {
                            SelectedDate = parsed;
                        }
                        else
                        {
                            SelectedDate = null;
                        }
                        break;
                    }
                case CalendarViewMode.Years:
                    {
                        // The year text is parsed as the first of January via a "01.01." prefix,
                        // which relies on the current culture reading day.month.year; the lower
                        // bound is inclusive here.
                        if (DateTime.TryParse("01.01." + Text, out parsed) && parsed >= MinDate && parsed < MaxDate)
                        {
                            SelectedDate = parsed;
                        }
                        else
                        {
                            SelectedDate = null;
                        }
                        break;
                    }
                // Months text can only come from a selection, so there is nothing to parse.
                case CalendarViewMode.Months:
                    break;
            }

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // Saved only once per hover, so a color set during the hover is not captured.
            if (originalBackColor == Color.Empty)
            {
                originalBackColor = BackColor;
            }

            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                // The highlight only applies in DropDownList mode, but BackColor is restored on
                // leave in every mode.
                BackColor = Color.WhiteSmoke;
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            BackColor = originalBackColor;
            originalBackColor = Color.Empty;
        }

        /// <summary>
        /// Deseneaza dreptunghi punctat
        /// </summary>
        private void InternalDrawFocusRectangle()
        {
            if (DrawFocusRectangle)
            {
                // Client coordinates shrunk by one pixel so the right and bottom edges stay
                // inside, then narrowed by each extra control; a 120-pixel client with the
                // 24-pixel button gives a width of 95.
                var r = ClientRectangle;
                r.X = 0;
                r.Y = 0;
                r.Height -= 1;
                r.Width -= 1;
                foreach (var button in ExtraControls)
                {
                    r.Width = r.Width - button.Width;
                }

                using (Pen newPen = new Pen(Color.Black))
                {
                    if (Focused)
                    {
                        // Focused: a dotted black outline. Unfocused: a solid pen in the
                        // background color draws over the earlier outline to remove it.
                        newPen.DashStyle = DashStyle.Dot;
                    }
                    else
                    {
                        newPen.Color = BackColor;
                    }

                    // Drawing outside OnPaint with CreateGraphics is wiped by the next paint,
                    // which is why WndProc repeats it after each WM_PAINT.
                    using (Graphics g = this.CreateGraphics())
                    {
                        g.DrawRectangle(newPen, r);
                    }
                }
            }
        }

        /// <summary>
        /// EndInit
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();

            // Reassigning the loaded date renders the text now that CalendarStyle, Format and
            // AllowNULL are all set; with AllowNULL false and no date this sets today.
            SelectedDate = _selectedDate;
            SetTextAlignment();
        }

        private void _popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // ItemClicked, the reason ClosePopup and PopupControlVisible use, always closes.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) //Allow picker selection for whatever mode it is in
            {
                e.Cancel = false;
            }
            else if (Focused)
            {//Allow to close the window when user has clicked outside of this control.
                e.Cancel = true;
            }
        }
        private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            DroppedDown = false;
        }
        private void Parent_LocationChanged(object sender, EventArgs e)
        {
            // Showing again repositions the open popup beside the control after the form or
            // top-level control moves.
            if (DroppedDown)
            {
                _popup.Show(this);
            }
        }

        #endregion
    }
}
