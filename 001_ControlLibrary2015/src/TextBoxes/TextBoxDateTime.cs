/*
 * A masked date text box. Its text is kept in the shape of DateTimeFormat, with spaces for
 * unfilled fields, and a drop-down month calendar in a Popup can fill it. Every route that sets
 * the value ends in UpdateDisplayValue: the Text and Date setters, validation, a format change,
 * and a calendar pick made through Text. UpdateDisplayValue completes and parses the text, stores
 * the result in _valoareData, or falls back to the empty mask. OnKeyPress and OnKeyDown edit the
 * text in place, so typing overwrites positions and deleting restores mask characters instead of
 * shortening the string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.PopupControl;
using ControlLibrary2015.TextBoxes.DropDownControls;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.TextBoxes
{
    [Designer(typeof(ControlDesigner_TextBoxDateTime))]
    public class TextBoxDateTime : TextBox
    {
        #region Constructor
        /// <summary>
        /// The calendar events are wired before AddDateTimePicker adds the button. MaxLength 10 and
        /// the starting mask match the default 10-character dd.MM.yyyy format. Setting
        /// DateTimeFormat recomputes both, and base.Text skips the parsing setter.
        /// </summary>
        public TextBoxDateTime()
        {
            InitializeComponent();
            _dropDownControl = new DropDownControlTextBoxDateTime();
            _popup = new Popup(_dropDownControl);
            _popup.Resizable = true;
            _popup.AutoClose = true;
            _popup.FocusOnOpen = false;
            _popup.ShowingAnimation = PopupAnimations.TopToBottom | PopupAnimations.Slide;
            _popup.Closing += _popup_Closing;
            _dropDownControl.MonthCalendar.SizeChanged += MonthCalendar_SizeChanged;
            _dropDownControl.MonthCalendar.DateSelected += MonthCalendar_DateSelected;
            AddDateTimePicker();

            MaxLength = 10;
            base.Text = _emptyValue;
        }
        #endregion
        #region Show HideControls
        #region hide
        /// <summary>
        /// Hides the inherited PasswordChar with a string auto-property. The attributes keep it out
        /// of the property grid, code completion and serialization, and setting it does not reach
        /// the base text box.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PasswordChar
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Adds or Removes the DateTimePicker.
        /// </summary>
        private void AddDateTimePicker()
        {
            // Clears every child control first, so repeated calls never leave two buttons.
            Controls.Clear();

            if (ShowDateTimePicker)
            {
                btn = new VistaButtonDropDownArrow();
                // The button is 20 pixels wide and two pixels shorter than the box's height at the
                // moment it is built.
                btn.Size = new Size(20, Height - 2);
                btn.TabStop = false;
                btn.Text = "";
                btn.Dock = DockStyle.Right;
                btn.ForeColor = Color.White;
                btn.Cursor = Cursors.Default;

                Controls.Add(btn);
                // The width shifted into the high word keeps typed text from running under the
                // drop-down button, and 0 below restores the full width.
                WindowsApiFunctions.SendMessage(Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)(btn.Width << 16));
                btn.Click += _btn_Click;
            }
            else
            {
                // Controls.Clear above has already detached the old button, so it only needs
                // disposing.
                if (btn != null)
                    btn.Dispose();

                WindowsApiFunctions.SendMessage(Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)0);
            }
        }
        private void _popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
        }
        /// <summary>
        /// Adds the time of day of the current value, or of the clock when there is no date, to the
        /// picked day. The result is assigned through Text and parsed again, so the time survives
        /// only when _format has time fields.
        /// </summary>
        private void MonthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            DateTime dataSelectata = _dropDownControl.MonthCalendar.SelectionStart;
            DateTime dataCurenta = DateTime.Now;
            if (!Functions.IsNullOrEmpty(Date))
                dataCurenta = Date.Value;
            dataSelectata = dataSelectata.Add(dataCurenta.TimeOfDay);

            Text = dataSelectata.ToString(_format);
            ClosePopup();
            Focus();
        }
        /// <summary>
        /// One row puts the calendar at the origin and sizes the popup to match it. More rows shift
        /// the calendar up 3 pixels per row and make the popup 6 pixels shorter per row. For
        /// example, two rows give y = -6 and a popup 12 pixels shorter than the calendar.
        /// </summary>
        private void MonthCalendar_SizeChanged(object sender, EventArgs e)
        {
            if (_dropDownControl.MonthCalendar.CalendarDimensions.Height == 1)
            {
                _dropDownControl.MonthCalendar.Location = new Point(0, 0);
                _popup.Size = _dropDownControl.MonthCalendar.Size;
            }
            else
            {
                _dropDownControl.MonthCalendar.Location = new Point(0, -3 * _dropDownControl.MonthCalendar.CalendarDimensions.Height);
                _popup.Width = _dropDownControl.MonthCalendar.Width;
                _popup.Height = _dropDownControl.MonthCalendar.Height - 6 * _dropDownControl.MonthCalendar.CalendarDimensions.Height;
            }
        }

        /// <summary>
        /// Unsubscribing before subscribing leaves one LocationChanged handler on the form, and one
        /// on the top-level control when that differs. The text is normalized first, then Date
        /// seeds the calendar, then the popup opens 3 pixels left and 1 pixel above the box's
        /// bottom edge.
        /// </summary>
        public void ShowPopup()
        {
            if (FindForm() != null)
                FindForm().LocationChanged -= _parent_LocationChanged;

            if (FindForm() != null)
                FindForm().LocationChanged += _parent_LocationChanged;

            if (FindForm() != TopLevelControl)
            {
                if (TopLevelControl != null)
                    TopLevelControl.LocationChanged -= _parent_LocationChanged;

                if (TopLevelControl != null)
                    TopLevelControl.LocationChanged += _parent_LocationChanged;
            }

            UpdateDisplayValue();
            SetCalendarDate();
            _popup.Show(this, new Point(-3, Height - 1));
            _dropDownControl.MonthCalendar.Focus();
            _dropDownControl.MonthCalendar.MinDate = DateTimePicker.MinimumDateTime;
            _dropDownControl.MonthCalendar.MaxDate = DateTimePicker.MaximumDateTime;
        }
        public void ClosePopup()
        {
            _popup.Close(ToolStripDropDownCloseReason.ItemClicked);
        }
        /// <summary>
        /// Shows the open popup again at the text box when a watched window moves, so it follows
        /// the box. If the form is minimized, the popup closes instead.
        /// </summary>
        private void _parent_LocationChanged(object sender, EventArgs e)
        {
            if (_popup.Visible)
            {
                if (Parent.FindForm().WindowState == FormWindowState.Minimized)
                {
                    _popup.Close(ToolStripDropDownCloseReason.AppFocusChange);
                    return;
                }
                else
                {
                    _popup.Show(this);
                }
            }
        }

        #endregion
        /// <summary>
        /// The button toggles the popup: it opens when hidden and closes when visible.
        /// </summary>
        private void _btn_Click(object sender, EventArgs e)
        {
            if (!_popup.Visible)
                ShowPopup();
            else
                ClosePopup();
        }
        
        internal Popup _popup;
        internal bool _showPopup;
        DropDownControlTextBoxDateTime _dropDownControl;
        VistaButtonDropDownArrow btn;
        /// <summary>
        /// The parsed value behind Date, and null whenever the text shows the empty mask.
        /// </summary>
        DateTime? _valoareData;
        private IContainer components;

        /// <summary>
        /// Format letters that stand for fields. Any other character in a format, apart from a
        /// space, counts as a literal delimiter.
        /// </summary>
        private static readonly ReadOnlyCollection<char> _dateTimeFormats = new ReadOnlyCollection<char>(new[] { 'd', 'M', 'y', 'H', 'm', 's', 'f', 't' });
        private string _format = "dd.MM.yyyy";
        /// <summary>
        /// The mask that means no date: the format with each field letter turned into a space.
        /// Under the default format that gives two spaces, a dot, two spaces, a dot and four
        /// spaces.
        /// </summary>
        private string _emptyValue = "  .  .    ";
        private List<string> _delimiters = new List<string> { "." };
        private bool _showDateTimePicker = true;
        int _daysToClosestMonth;

        /// <summary>
        /// Selects and bolds the current date, or today when there is none, and shows one month. If
        /// moving DaysToClosestMonth days forward crosses a month boundary, a second month is shown
        /// and earlier dates are blocked. For example, 5 days from the 28th of a 30-day month lands
        /// in the next month. Otherwise, if moving backward crosses a boundary, a second month is
        /// shown and later dates are blocked.
        /// </summary>
        private void SetCalendarDate()
        {
            DateTime selDate;
            if (Date.HasValue)
                selDate = DateTime.Parse(Date.ToString());
            else
                selDate = DateTime.Now;

            _dropDownControl.MonthCalendar.SetDate(selDate);
            _dropDownControl.MonthCalendar.RemoveAllBoldedDates();
            _dropDownControl.MonthCalendar.AddBoldedDate(selDate);
            _dropDownControl.MonthCalendar.SetCalendarDimensions(1, 1);

            if (DaysToClosestMonth > 0 &&
                selDate.AddDays(DaysToClosestMonth).Month != selDate.Month)
            {
                _dropDownControl.MonthCalendar.MinDate = selDate;
                _dropDownControl.MonthCalendar.SetCalendarDimensions(1, 2);
            }
            else
                if (DaysToClosestMonth > 0 &&
                    selDate.AddDays(-DaysToClosestMonth).Month != selDate.Month)
                {
                    _dropDownControl.MonthCalendar.MaxDate = selDate;
                    _dropDownControl.MonthCalendar.SetCalendarDimensions(1, 2);
                }
        }

        /// <summary>
        /// Walks the format once. Field letters and spaces become spaces in the mask, and every
        /// other character is copied into the mask and recorded once as a delimiter. For example,
        /// HH:mm gives the mask "  :  " and the single delimiter ":".
        /// </summary>
        internal void UpdateFormatDelimiters()
        {
            _delimiters.Clear();
            _emptyValue = "";
            string format = DateTimeFormat;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];

                if (_dateTimeFormats.Contains(c) || c == ' ')
                    _emptyValue += " ";
                else
                {
                    if (!_delimiters.Contains(c.ToString()))
                        _delimiters.Add(c.ToString());

                    _emptyValue += c.ToString();
                }
            }
        }
        /// <summary>
        /// Typing overwrites instead of inserting. For a digit, the character at the caret is
        /// removed, stepping over one position first if that character equals the format's
        /// character there, and default handling then inserts the digit at that spot. For example,
        /// a digit typed with the caret on the first dot of "12.  .    " lands at index 3. Nothing
        /// is accepted when the caret is at MaxLength.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            int selStart = SelectionStart;
            char c = e.KeyChar;
            if (SelectionStart == MaxLength)
            {
                e.Handled = true;
                return;
            }

            if (object.Equals(c, '.'))
            {
                e.Handled = true;
                return;
            }

            // Every other character is swallowed, including the Backspace character; OnKeyDown has
            // already done the deleting for that key.
            if (char.IsDigit(c))
            {
                e.Handled = false;

                if (_format[selStart].ToString() == Text.Substring(selStart, 1))
                    selStart++;

                base.Text = Text.Remove(selStart, 1);
                SelectionStart = selStart;
            }
            else e.Handled = true;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int selStart = SelectionStart;
            // Delete and Backspace never shorten the text: the affected positions are rewritten
            // instead, and marking the key handled stops the edit control from deleting as well.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                //daca se selecteaz? tot textul, se reseteaz?
                if (SelectionLength == base.Text.Length)
                {
                    base.Text = _emptyValue;
                    e.Handled = true;
                }
                else
                {
                    //la backspace se ia o pozitie mai la stanga
                    if (e.KeyCode == Keys.Back)
                    {
                        if (selStart > 0)
                            selStart--;
                        else
                        {
                            e.Handled = true;
                            return;
                        }
                    }

                    if (selStart < MaxLength && selStart < Text.Length)
                    {
                        // On a delimiter, Delete moves past it and clears the next character.
                        // Backspace rewrites the delimiter unchanged, which only moves the caret
                        // left over it.
                        if (_delimiters.Contains(Text[selStart].ToString()))
                        {
                            if (e.KeyCode == Keys.Delete)
                                selStart++;

                            SelectionStart = Math.Min(selStart, Text.Length);
                        }
                        int selLength = SelectionLength;

                        //def la text = ''
                        if (selLength == 0) selLength = 1;

                        //string ce va... inlocui caractereke sterse
                        string replace = "";
                        // A character that still equals the format's character at the same index,
                        // such as a delimiter, is kept, and anything else becomes a space. For
                        // example, Delete with the caret at 0 of "11.22.3333" gives " 1.22.3333"
                        // with the caret at 1.
                        for (int i = selStart; i < selStart + selLength; i++)
                            if (Text[i] == _format[i])
                                replace = replace + _format[i].ToString();
                            else
                                replace = replace + " ";

                        base.Text = base.Text.Substring(0, selStart) + replace + base.Text.Substring(selStart + selLength);

                        //( la selectie de 1 caracterul inlocuit este sters)
                        if (selLength == 1 && e.KeyCode == Keys.Delete)
                            selStart++;

                        SelectionStart = Math.Min(selStart, Text.Length);
                        SelectionLength = 0;
                        e.Handled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Normalizes the text when focus leaves and never cancels validation, so an unreadable
        /// entry is cleared to the empty mask instead of keeping focus.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            UpdateDisplayValue();
            e.Cancel = false;
        }
        public void UpdateDisplayValue()
        {
            UpdateDisplayValue(Text);
        }
        /// <summary>
        /// Handles three cases. Empty input that is not a DateTime clears to the mask. A DateTime
        /// is stored and formatted as it is. Any other value is treated as typed text that gets
        /// completed, then parsed with _format.
        /// </summary>
        internal void UpdateDisplayValue(object value)
        {
            //realizeazaa validarea datei
            if (Functions.IsNullOrEmpty(value) && !(value is DateTime))
            {
                _valoareData = null;
                base.Text = _emptyValue;
            }
            else
                if (value is DateTime)
                {
                    _valoareData = (DateTime)value;
                    base.Text = _valoareData.Value.ToString(_format);
                }
                else
                {
                    string data = value as string;

                    data = VFP.PADR(data, _format.Length, ' ');
                    // The year field runs from the first "y" to the last "y" of the format. A
                    // blank year is filled from DateTime.Now.Year using the field's width.
                    int firstY = _format.IndexOf("y");
                    int lastY = _format.LastIndexOf("y");
                    string year = data.Substring(firstY, lastY + 1 - firstY);

                    if (year.Trim() == "")
                    {
                        year = VFP.RIGHT(DateTime.Now.Year.ToString(), year.Length);
                        data = data.Substring(0, firstY) + year + data.Substring(lastY + 1);
                    }
                    else if (year.Trim().Length == 2 && year.Length > 2)
                    {
                        // A two-digit year in a wider year mask is always put in the 2000s, so
                        // "5.3.99" becomes year 2099, not 1999; a two-digit mask keeps it as typed.
                        data = data.Substring(0, firstY) + "20" + year.Trim() + data.Substring(lastY + 1);
                    }

                    char c = ' ';
                    // Remaining blanks are filled position by position. A blank under a field
                    // letter becomes "0", under a literal it becomes that literal, and under a
                    // space it stays a space. For example, " 5. 3." in dd.MM.yyyy becomes
                    // "05.03.".
                    for (int i = 0; i < data.Length; i++)
                        if (data[i] == ' ')
                        {
                            if (_format[i] == ' ')
                                c = ' ';
                            else if (_dateTimeFormats.Contains(_format[i]))
                                c = '0';
                            else
                                c = _format[i];
                            data = data.Substring(0, i) + c + data.Substring(i + 1);
                        }

                    DateTime newDate;
                    // A null provider means the current culture's rules. When parsing fails,
                    // newDate stays at DateTime.MinValue, which the check below treats as no date.
                    DateTime.TryParseExact(data, _format, null, System.Globalization.DateTimeStyles.None, out newDate);
                    // Dates at or before DateTimePicker.MinimumDateTime are cleared as well, so
                    // only dates the calendar can show are kept.
                    if (newDate <= System.Windows.Forms.DateTimePicker.MinimumDateTime)
                    {
                        _valoareData = null;
                        base.Text = _emptyValue;
                    }
                    else
                    {
                        _valoareData = newDate;
                        base.Text = newDate.ToString(_format);
                    }
                }
        }

        #region Properties
        protected override System.Windows.Forms.Padding DefaultMargin
        {
            get
            {
                return new Padding(1);
            }
        }

        /// <summary>
        /// Forwards to the base MaxLength. DateTimeFormat keeps it equal to the format's length,
        /// and the key handlers use it as the end of the editable text.
        /// </summary>
        [DefaultValue(10)]
        private int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
            }
        }


        /// <summary>
        /// An empty string restores dd.MM.yyyy. The setter then resizes MaxLength, rebuilds the
        /// mask and delimiters, and parses the current text again against the new format.
        /// </summary>
        [DefaultValue("dd.MM.yyyy")]
        public string DateTimeFormat
        {
            get { return _format; }
            set
            {
                if (value == "")
                    _format = "dd.MM.yyyy";
                else
                    _format = value;

                MaxLength = _format.Length;
                UpdateFormatDelimiters();
                UpdateDisplayValue();
            }
        }
        /// <summary>
        /// Only a string different from the current text reaches UpdateDisplayValue, so assigning
        /// the same text does not parse it again.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (Text != value)
                    UpdateDisplayValue(value);
                //base.Text already get updated by updateDisplayValue
            }
        }
        /// <summary>
        /// A DateTime? that holds a value boxes to a plain DateTime, so it takes the DateTime
        /// branch of UpdateDisplayValue and is stored without parsing.
        /// </summary>
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? Date
        {
            get
            {
                return _valoareData;

            }
            set
            {
                UpdateDisplayValue(value);
            }
        }
        /// <summary>
        /// Each set rebuilds the child controls, adding or removing the drop-down button along with
        /// its right text margin.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowDateTimePicker
        {
            get { return _showDateTimePicker; }
            set
            {
                _showDateTimePicker = value;
                AddDateTimePicker();
            }
        }
        /// <summary>
        /// Read only by SetCalendarDate, when the popup opens. A value of 0 or less keeps a single
        /// month.
        /// </summary>
        [Description("Show previous/next month also.\r\n Specify the number of days to calculate the closest month.\r\n0 to only show sthe month for the selected date.")]
        [DefaultValue(0)]
        public int DaysToClosestMonth
        {
            get
            {
                return _daysToClosestMonth;
            }

            set
            {
                _daysToClosestMonth = value;
            }
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
