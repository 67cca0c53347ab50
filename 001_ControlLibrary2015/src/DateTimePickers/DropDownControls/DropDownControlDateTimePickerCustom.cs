/*
 * Builds and drives the drop-down calendar of the date picker. Three pages of buttons (42 day
 * cells, 12 months, 9 years) share one header with back and forward arrows and a title, and only
 * the page matching CurrentViewMode is visible. Display refills the visible page from
 * _displayedDate and marks the picker's selection and the current day, month or year in steel
 * blue. The arrows move _displayedDate and redisplay. A click on any page button or on the today
 * button goes through SelectDate, which writes InternalSelectedDate on the picker and closes the
 * popup. The picker must be stored before InitializeComponent runs, since the month names come
 * from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.ComboBoxes.DropDownControls;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Extensions.Design;
using ControlLibrary2015.PopupControl;
using ControlLibrary2015.RadioButtons;

namespace ControlLibrary2015.DateTimePickers.DropDownControls
{
    /// <summary>
    /// Popup of <see cref="DateTimePickerCustom"/>: a page of days, months or years with back and
    /// forward buttons, and a "today" button. A pick sets the picker's date and closes the popup.
    /// </summary>
    [ToolboxItem(false)]
    public class DropDownControlDateTimePickerCustom : UserControl
    {
        #region Public properties and fields

        /// <summary>
        /// Strip at the bottom of the popup that holds the today button.
        /// </summary>
        private SizingGrip sizingGrip1;
        /// <summary>
        /// Picks today. The picker sets its text for each view.
        /// </summary>
        public ToolStripButton toolStripButton_Azi;
        private TableLayoutPanel tableLayoutPanel_Header;
        private VistaButton btn_Back;
        private VistaButton btn_Forward;
        private Label label_Titlu;
        private TableLayoutPanel tableLayoutPanel_Days;
        private TableLayoutPanel tableLayoutPanel_Months;
        private TableLayoutPanel tableLayoutPanel_Years;
        /// <summary>
        /// Shared by the title label and every page button.
        /// </summary>
        private Font _buttonFont = new Font("Arial", 10F);

        /// <summary>
        /// The owning picker: it supplies month names, SelectedDate, SelectedYear and BorderColor,
        /// and receives the picked date.
        /// </summary>
        private DateTimePickerCustom _parent;
        /// <summary>
        /// Starts as Days, the enum's zero value.
        /// </summary>
        private CalendarViewMode _currentViewMode;
        /// <summary>
        /// The month shown in day view, or the year shown in month view
        /// </summary>
        private DateTime _displayedDate = DateTime.Today;

        /// <summary>
        /// The page shown: days, months or years
        /// </summary>
        public CalendarViewMode CurrentViewMode
        {
            get { return _currentViewMode; }
            set
            {
                // Exactly one page is made visible before Display refills it.
                _currentViewMode = value;
                tableLayoutPanel_Days.Visible = value == CalendarViewMode.Days;
                tableLayoutPanel_Months.Visible = value == CalendarViewMode.Months;
                tableLayoutPanel_Years.Visible = value == CalendarViewMode.Years;
                Display();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Initializes the controls
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel_Header = NewTable(3, 1);
            this.btn_Back = new VistaButton();
            this.label_Titlu = new Label();
            this.btn_Forward = new VistaButton();
            this.tableLayoutPanel_Days = NewTable(7, 7);
            this.tableLayoutPanel_Months = NewTable(3, 4);
            this.tableLayoutPanel_Years = NewTable(3, 3);
            this.sizingGrip1 = new SizingGrip();
            this.toolStripButton_Azi = new ToolStripButton();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Header
            // 
            this.tableLayoutPanel_Header.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, 50F);
            this.tableLayoutPanel_Header.ColumnStyles[2] = new ColumnStyle(SizeType.Absolute, 50F);
            this.tableLayoutPanel_Header.Controls.Add(this.btn_Back, 0, 0);
            this.tableLayoutPanel_Header.Controls.Add(this.label_Titlu, 1, 0);
            this.tableLayoutPanel_Header.Controls.Add(this.btn_Forward, 2, 0);
            this.tableLayoutPanel_Header.Dock = DockStyle.Top;
            this.tableLayoutPanel_Header.Name = "tableLayoutPanel_Header";
            this.tableLayoutPanel_Header.Padding = new Padding(0, 0, 0, 1);
            this.tableLayoutPanel_Header.Size = new Size(274, 32);
            // 
            // btn_Back, btn_Forward
            // 
            InitializeArrowButton(this.btn_Back, "btn_Back", "ControlLibrary2015.Resources.SVG.caret_left.svg");
            InitializeArrowButton(this.btn_Forward, "btn_Forward", "ControlLibrary2015.Resources.SVG.caret_right.svg");
            // 
            // label_Titlu
            // 
            this.label_Titlu.Dock = DockStyle.Fill;
            this.label_Titlu.Font = _buttonFont;
            this.label_Titlu.ForeColor = Color.SteelBlue;
            this.label_Titlu.Margin = new Padding(0);
            this.label_Titlu.Name = "label_Titlu";
            this.label_Titlu.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel_Days: a row of week days (Monday first), then 6 weeks of day buttons
            // 
            this.tableLayoutPanel_Days.Name = "tableLayoutPanel_Days";
            this.tableLayoutPanel_Days.RowStyles[0] = new RowStyle(SizeType.Absolute, 20F);
            foreach (string day in new[] { "Lu", "Ma", "Mi", "Jo", "Vi", "Sa", "Du" })
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.ForeColor = Color.Gray;
                label.Margin = new Padding(0);
                label.Text = day;
                label.TextAlign = ContentAlignment.MiddleCenter;
                this.tableLayoutPanel_Days.Controls.Add(label);
            }
            for (int i = 0; i < 42; i++)
            {
                AddButton(this.tableLayoutPanel_Days, new VistaButtonDate(), this.vistaButton_Days_Click);
            }
            // 
            // tableLayoutPanel_Months
            // 
            this.tableLayoutPanel_Months.Name = "tableLayoutPanel_Months";
            for (int i = 1; i <= 12; i++)
            {
                AddButton(this.tableLayoutPanel_Months, new VistaRadioButton(), this.vistaButton_Months_Click).Text = _parent._months[i];
            }
            // 
            // tableLayoutPanel_Years
            // 
            this.tableLayoutPanel_Years.Name = "tableLayoutPanel_Years";
            for (int i = 0; i < 9; i++)
            {
                AddButton(this.tableLayoutPanel_Years, new VistaRadioButton(), this.vistaButton_Years_Click);
            }
            // 
            // sizingGrip1
            // 
            this.sizingGrip1.Items.Add(this.toolStripButton_Azi);
            this.sizingGrip1.Name = "sizingGrip1";
            this.sizingGrip1.Size = new Size(274, 22);
            // 
            // toolStripButton_Azi
            // 
            this.toolStripButton_Azi.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Azi.ForeColor = Color.SteelBlue;
            this.toolStripButton_Azi.Name = "toolStripButton_Azi";
            this.toolStripButton_Azi.Text = "Azi";
            this.toolStripButton_Azi.Click += new EventHandler(this.toolStripButton_Azi_Click);
            // 
            // DropDownControlDateTimePickerCustom
            // 
            this.Controls.Add(this.tableLayoutPanel_Days);
            this.Controls.Add(this.tableLayoutPanel_Months);
            this.Controls.Add(this.tableLayoutPanel_Years);
            this.Controls.Add(this.sizingGrip1);
            this.Controls.Add(this.tableLayoutPanel_Header);
            this.Name = "DropDownControlDateTimePickerCustom";
            this.Padding = new Padding(1);
            this.Size = new Size(276, 254);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Splits the space evenly: with 7 columns each column gets 100/7, about 14.29 percent. One
        /// style is added per column and row, so InitializeComponent can later replace a style by
        /// index, as it does for the header's outer columns and the day table's label row.
        /// </summary>
        private static TableLayoutPanel NewTable(int columnCount, int rowCount)
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = columnCount;
            table.RowCount = rowCount;
            for (int i = 0; i < columnCount; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / columnCount));
            }
            for (int i = 0; i < rowCount; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rowCount));
            }
            table.Dock = DockStyle.Fill;
            return table;
        }

        /// <summary>
        /// Both arrows get the same click handler, which tells them apart by comparing the sender
        /// with btn_Back.
        /// </summary>
        private void InitializeArrowButton(VistaButton button, string name, string svgPath)
        {
            button.Cursor = Cursors.Hand;
            button.Dock = DockStyle.Fill;
            button.ImageAlign = ContentAlignment.MiddleCenter;
            button.ImageSize = new Size(16, 16);
            button.LookAndFeel.ButtonColor = Color.Transparent;
            button.LookAndFeel.DrawBorder = EDrawBorder.False;
            button.LookAndFeel.PreventFocus = true;
            button.Margin = new Padding(0);
            button.Name = name;
            button.SVGImage.ImageSize = new Size(16, 16);
            button.SVGImage.SVGPath = svgPath;
            button.TabStop = false;
            button.Text = "";
            button.Click += new EventHandler(this.btn_BackForward_Click);
        }

        /// <summary>
        /// Adds a page button that looks like those of DropDownControlMonths and DropDownControlYears.
        /// </summary>
        private VistaRadioButton AddButton(TableLayoutPanel table, VistaRadioButton button, EventHandler click)
        {
            // The right and bottom margin of 1 leaves a one-pixel gap between cells. The button is
            // returned so the caller can set its text, as the month loop does.
            button.Appearance = Appearance.Normal;
            button.Cursor = Cursors.Hand;
            button.Dock = DockStyle.Fill;
            button.Font = _buttonFont;
            button.LookAndFeel.PreventFocus = true;
            button.Margin = new Padding(0, 0, 1, 1);
            button.TabStop = false;
            button.Click += click;
            table.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Creates the popup of the picker
        /// </summary>
        public DropDownControlDateTimePickerCustom(DateTimePickerCustom parent)
        {
            // Set first: the month buttons take their names from the picker.
            _parent = parent;
            InitializeComponent();

            MinimumSize = new Size(10, 10);
            // InitializeComponent sizes the control to 276 by 254, so the popup can grow to at
            // most 828 by 762.
            MaximumSize = new Size(Size.Width * 3, Size.Height * 3);
            DoubleBuffered = true;
            // The whole control repaints on every resize, so the border drawn in WndProc follows
            // the new edges.
            ResizeRedraw = true;
        }

        /// <summary>
        /// Shows the page that holds the date (today when null) and marks the picker's date on it
        /// </summary>
        internal void DisplayAndSelectDate(DateTime? date)
        {
            // Null shows the page of today. The view mode is left as it is.
            _displayedDate = date ?? DateTime.Today;
            Display();
        }

        private void Display()
        {
            // Read once for the whole page. Null leaves every button unchecked.
            DateTime? selectedDate = _parent.SelectedDate;
            VistaRadioButton vButton;
            switch (CurrentViewMode)
            {
                case CalendarViewMode.Days:
                    {
                        // DayOfWeek counts Sunday as 0, so adding 6 modulo 7 gives the days since
                        // Monday. A month starting on Wednesday (3) steps back (3+6)%7 = 2 days. A
                        // month starting on Sunday steps back 6.
                        DateTime firstDay = new DateTime(_displayedDate.Year, _displayedDate.Month, 1);
                        // The page starts on the Monday on or before the 1st and shows 6 weeks;
                        // days of the months around it are gray.
                        DateTime day = firstDay.AddDays(-(((int)firstDay.DayOfWeek + 6) % 7));
                        for (int i = 0; i < 42; i++, day = day.AddDays(1))
                        {
                            // The 7 week-day labels come first in Controls.
                            VistaButtonDate dayButton = tableLayoutPanel_Days.Controls[7 + i] as VistaButtonDate;
                            dayButton.AssignedDate = day;
                            dayButton.Text = day.Day.ToString();
                            // Each cell date is at midnight, so the selected date is compared by
                            // its Date part.
                            dayButton.Checked = selectedDate.HasValue && selectedDate.Value.Date == day;

                            // Today is tested first, so it is blue even when it falls in a gray
                            // cell of a neighbouring month.
                            if (day == DateTime.Today)
                            {
                                dayButton.ForeColor = Color.SteelBlue;
                            }
                            else if (day.Month != firstDay.Month)
                            {
                                dayButton.ForeColor = Color.Gray;
                            }
                            else
                            {
                                dayButton.ForeColor = DEFAULT_VALUES.DefaultCheckBoxLook.ForeColor;
                            }
                        }
                        // The title shows the month of _displayedDate, not the month of the first
                        // cell.
                        label_Titlu.Text = _parent._months[firstDay.Month] + " " + firstDay.Year;
                        break;
                    }
                case CalendarViewMode.Months:
                    for (int i = 0; i < 12; i++)
                    {
                        // The month table holds only the 12 buttons, so index i is month i + 1.
                        vButton = tableLayoutPanel_Months.Controls[i] as VistaRadioButton;
                        vButton.Checked = selectedDate.HasValue && selectedDate.Value.Year == _displayedDate.Year && selectedDate.Value.Month == i + 1;

                        // The current month is blue only on the page of the current year.
                        if (_displayedDate.Year == DateTime.Now.Year && DateTime.Now.Month == i + 1)
                        {
                            vButton.ForeColor = Color.SteelBlue;
                        }
                        else
                        {
                            vButton.ForeColor = DEFAULT_VALUES.DefaultCheckBoxLook.ForeColor;
                        }
                    }
                    label_Titlu.Text = _displayedDate.Year.ToString();
                    break;
                case CalendarViewMode.Years:
                    // DisplayAndSelectYear fills the year view and may move _displayedDate when it
                    // snaps the base year.
                    DisplayAndSelectYear(_displayedDate.Year);
                    break;
            }
        }

        /// <summary>
        /// displays the next/prev years and selects the year that match the picker's year
        /// </summary>
        internal void DisplayAndSelectYear(int baseYear)
        {
            // Zero means no year, so the page ends at the current year.
            if (baseYear == 0) { baseYear = DateTime.Now.Year; }

            VistaRadioButton vButton;
            // If the current year is Y, a base of Y-4 becomes Y and the page runs from Y-8 to Y. A
            // base of Y-9 is more than 8 years back, so it stays and gives Y-17 to Y-9.
            int anCurent = DateTime.Now.Year;
            // As in DropDownControlYears: a base year up to 8 years before the current year snaps
            // onto it, so the current year stays in the last cell.
            if (baseYear < anCurent && (anCurent - baseYear) <= 8) { baseYear = anCurent; }
            // Stored so the arrows step from this page and Display redraws it when the view
            // changes.
            _displayedDate = new DateTime(baseYear, 1, 1);

            // The page shows baseYear-8 through baseYear, with baseYear in the last cell.
            for (int i = 0; i < 9; i++)
            {
                vButton = tableLayoutPanel_Years.Controls[i] as VistaRadioButton;
                vButton.Text = (baseYear - 8 + i).ToString();
                // Checked follows the picker's SelectedYear, not SelectedDate.
                vButton.Checked = _parent.SelectedYear == baseYear - 8 + i;

                if (baseYear - 8 + i == anCurent)
                {
                    vButton.ForeColor = Color.SteelBlue;
                }
                else
                {
                    vButton.ForeColor = DEFAULT_VALUES.DefaultCheckBoxLook.ForeColor;
                }
            }
            label_Titlu.Text = (baseYear - 8) + " - " + baseYear;
        }

        /// <summary>
        /// Sets the picker's date and closes the popup. The day is clamped to the month and the
        /// time of the picker's date is kept.
        /// </summary>
        private void SelectDate(int year, int month, int day)
        {
            // A picker without a date gets midnight, the time of DateTime.Today.
            TimeSpan time = (_parent.SelectedDate ?? DateTime.Today).TimeOfDay;
            // Example: the picker holds the 31st at 14:30 and February of a non-leap year is
            // picked in month view. The day becomes min(31, 28) = 28, and 14:30 is added back.
            _parent.InternalSelectedDate = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month))).Add(time);
            _parent.ClosePopup();
        }

        /// <summary>
        /// This will intercept any resizing attempt if the property for resizing is switched off
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (this.Parent != null)
            {
                // When the hosting Popup reports the message as handled, the base never sees it.
                if (this.Parent is Popup && ((Popup)this.Parent).ProcessResizing(ref m))
                {
                    return;
                }
            }
            // The border is drawn after the base paint so it stays on top.
            if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                base.WndProc(ref m);
                DesignExtensions.DrawBorder(this, _parent.BorderColor, BorderStyle.FixedSingle, 1);
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// A month back or forward in day view, a year in month view, 9 years in year view
        /// </summary>
        private void btn_BackForward_Click(object sender, EventArgs e)
        {
            // Any sender other than btn_Back counts as forward.
            int step = sender == btn_Back ? -1 : 1;
            switch (CurrentViewMode)
            {
                case CalendarViewMode.Days:
                    _displayedDate = _displayedDate.AddMonths(step);
                    Display();
                    break;
                case CalendarViewMode.Months:
                    _displayedDate = _displayedDate.AddYears(step);
                    Display();
                    break;
                case CalendarViewMode.Years:
                    // Nine years is one full page, so a page ending in Y moves to the page ending
                    // in Y-9 or Y+9, subject to the snap in DisplayAndSelectYear.
                    DisplayAndSelectYear(_displayedDate.Year + 9 * step);
                    break;
            }
        }

        private void vistaButton_Days_Click(object sender, EventArgs e)
        {
            // AssignedDate holds the full date of the cell, so a gray cell picks a date in the
            // neighbouring month.
            DateTime day = (sender as VistaButtonDate).AssignedDate;
            SelectDate(day.Year, day.Month, day.Day);
        }

        private void vistaButton_Months_Click(object sender, EventArgs e)
        {
            // Example: the third button has index 2, so it stands for month 3. The year is the one
            // in the title, and SelectDate clamps the picker's day to the new month.
            int month = tableLayoutPanel_Months.Controls.IndexOf(sender as Control) + 1;
            SelectDate(_displayedDate.Year, month, (_parent.SelectedDate ?? DateTime.Today).Day);
        }

        private void vistaButton_Years_Click(object sender, EventArgs e)
        {
            DateTime date = _parent.SelectedDate ?? DateTime.Today;
            // The button text is the year written by DisplayAndSelectYear. Month and day come from
            // the picker's date, so 29 February picked in a non-leap year becomes the 28th.
            SelectDate(int.Parse((sender as VistaButtonBase).Text), date.Month, date.Day);
        }

        private void toolStripButton_Azi_Click(object sender, EventArgs e)
        {
            // Today's date, which SelectDate still combines with the time of the picker's current
            // date.
            SelectDate(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
        }
        #endregion
    }
}
