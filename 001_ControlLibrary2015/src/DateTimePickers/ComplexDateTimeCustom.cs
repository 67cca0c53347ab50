/*
 * Combines a start-date picker, an end-date picker, a month picker and a year picker into one
 * range selector that keeps them in step both ways. Editing either date runs InternalValueChanged.
 * It shows a month or a year in the pickers only when the range covers exactly that month or that
 * calendar year, then raises ValueChanged. Committing a month or year runs SetMonthYear, which
 * rewrites both dates to span that period while _suspendChange blocks the date handlers, then
 * raises the event once itself. The _valueChanged flag gates every raise through OnValueChanged.
 */
using ControlLibrary2015.DateTimePickers;
using ControlLibrary2015.UserControls;
using ControlLibrary2015.UserControls.DESIGN;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.DateTimePickers
{
    [Designer(typeof(DesignTimeSuport_ControlDesigner))]
    [DefaultEvent("ValueChanged")]
    public class ComplexDateTimeCustom : UserControl
    {
        #region events

        /// <summary>
        /// Raised through OnValueChanged with a snapshot of both dates and the month and year shown
        /// in the pickers; it fires only after _valueChanged has been set.
        /// </summary>
        [Description("Se declanseaza in momentul in care se schimba valoarea controalelor pentru data inceput / data sfarsit")]
        public event ValueChangedEventHandler ValueChanged;

        #endregion

        #region variables

        /// <summary>
        /// Set before each intended raise and cleared by OnValueChanged after a subscriber runs;
        /// while no handler is attached it stays set.
        /// </summary>
        private bool _valueChanged;
        private bool _allowMove;
        /// <summary>
        /// While true, InternalValueChanged ignores picker changes, so SetMonthYear can assign both
        /// dates without the month and year pickers being recomputed in between.
        /// </summary>
        private bool _suspendChange;
        /// <summary>
        /// Lets OnHandleCreated refresh the month and year pickers without raising ValueChanged.
        /// </summary>
        private bool _internalChangeOnly;
        /// <summary>
        /// Shared by every instance but read per instance only in the constructor, so a new value
        /// affects only controls built afterwards.
        /// </summary>
        private static DateTime? _maxDateForAllComplexDateTime; 

        private IContainer components = null;
        private DateTimePickerCustom dateTimePicker_DataInceput;
        private DateTimePickerCustom dateTimePicker_DataSfarsit;
        private DateTimePickerCustom cbo_Luna;
        private DateTimePickerCustom cbo_An;

        #endregion

        #region constructor
        public ComplexDateTimeCustom()
        {
            this.InitializeComponent();
            // The maximum is applied only at run time; reading the static property fills in its
            // default when it is null.
            if (!Functions.DesignMode)
            {
                this.dateTimePicker_DataInceput.MaxDate = MaxDateForAllComplexDateTime.Value;
                this.dateTimePicker_DataSfarsit.MaxDate = MaxDateForAllComplexDateTime.Value;
            }
        }
        #endregion

        #region events

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // InternalValueChanged returns early until the handle exists, so the first sync of the
            // month and year pickers happens here, with the event suppressed.
            this._internalChangeOnly = true;
            InternalValueChanged();
            this._internalChangeOnly = false;
        }
        #endregion

        #region properties

        /// <summary>
        /// Hidden from designer serialization; assignments go straight to the start picker, and any
        /// ValueChanged it raises reaches InternalValueChanged through the handler wired in
        /// InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? DataInceput
        {
            get
            {
                return this.dateTimePicker_DataInceput.SelectedDate;
            }
            set
            {
                this.dateTimePicker_DataInceput.SelectedDate = value;
                
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? DataSfarsit
        {
            get
            {
                return this.dateTimePicker_DataSfarsit.SelectedDate;
            }
            set
            {
                this.dateTimePicker_DataSfarsit.SelectedDate = value;                
            }
        }

        private void ShowStackTrace()
        {
            StackFrame[] frames = new StackTrace().GetFrames();

            string traceFunctionName = string.Empty;
            foreach (StackFrame frame in frames)
            {
                traceFunctionName = traceFunctionName + Environment.NewLine + frame.GetMethod().Name;
            }
            MessageBox.Show(traceFunctionName);
        }

        public bool AllowMove
        {
            get { return _allowMove; }
            set { _allowMove = value; }
        }

        /// <summary>
        /// Exposes the inner picker so the designer serializes its own properties as content, while
        /// the property grid does not list it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public DateTimePickerCustom DateTimePicker_DataInceput
        {
            get
            {
                return this.dateTimePicker_DataInceput;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public DateTimePickerCustom DateTimePicker_DataSfarsit
        {
            get
            {
                return this.dateTimePicker_DataSfarsit;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTimePickerCustom Combobox_Luna
        {
            get
            {
                return this.cbo_Luna;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTimePickerCustom Combobox_An
        {
            get
            {
                return this.cbo_An;
            }
        }
        #endregion

        #region functions
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            InternalValueChanged();
        }

        private void InternalValueChanged()
        {
            // Each guard leaves the pickers and the event untouched: before the handle exists, in
            // design mode, and while SetMonthYear is rewriting the dates.
            if (!this.IsHandleCreated) return;

            if (Functions.DesignMode) return;

            if (this._suspendChange) return;

            // A month is shown only for an exact whole month of one year, for example day 1 to day
            // 31 of month 3 gives month 3, while day 1 to day 30 of month 3 gives no month.
            if
            (   this.dateTimePicker_DataInceput.SelectedDate != null 
                && this.dateTimePicker_DataSfarsit.SelectedDate != null
                && this.dateTimePicker_DataInceput.SelectedMonth == this.dateTimePicker_DataSfarsit.SelectedMonth
                && this.dateTimePicker_DataInceput.SelectedDate.Value.Day == 1
                && this.dateTimePicker_DataSfarsit.SelectedDate.Value.Day == Functions.LastDayOfMonth(this.dateTimePicker_DataSfarsit.SelectedDate.Value)
                && this.dateTimePicker_DataInceput.SelectedYear == this.dateTimePicker_DataSfarsit.SelectedYear
            )
            {
                this.cbo_Luna.SelectedMonth = DataInceput.Value.Month;
            }
            else
            {
                this.cbo_Luna.SelectedMonth = null;
            }
            // The year is shown when a month was matched above, or when the range runs from 1
            // January to 31 December of one year; in that case the month stays empty because the
            // start and end months differ. The year is read from the start date.
            if
            (   this.cbo_Luna.SelectedMonth != null
                || (this.dateTimePicker_DataInceput.SelectedDate != null
                && this.dateTimePicker_DataSfarsit.SelectedDate != null
                && this.dateTimePicker_DataInceput.SelectedDate.Value.Day == 1
                && this.dateTimePicker_DataInceput.SelectedMonth == 1
                && this.dateTimePicker_DataSfarsit.SelectedDate.Value.Day == 31
                && this.dateTimePicker_DataSfarsit.SelectedMonth == 12
                && this.dateTimePicker_DataInceput.SelectedYear == this.dateTimePicker_DataSfarsit.SelectedYear)
            )
            {
                this.cbo_An.SelectedYear = DataInceput.Value.Year;
            }
            else
            {
                this.cbo_An.SelectedYear = null;
            }
            // Both pickers are updated even in the silent pass from OnHandleCreated; only the
            // notification is skipped.
            if (this._internalChangeOnly) return;

            this._valueChanged = true;
            OnValueChanged(new ValueChangedEventArgs(DataInceput, DataSfarsit, cbo_Luna.SelectedMonth, cbo_An.SelectedYear));
        }
        
        private void dateTimePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void dateTimePicker_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to both the month and the year picker, so committing either one rebuilds the date
        /// range.
        /// </summary>
        private void comboBox_An_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetMonthYear();
        }

        private void SetMonthYear()
        {
            this._valueChanged = true;
            // An empty year falls back to the current year, so the branches below have a year to
            // work with.
            if (cbo_An.SelectedYear == null) cbo_An.SelectedYear = DateTime.Today.Year;
            try
            {
                // With no month the range becomes the whole year. The end is built at midnight,
                // moved forward a day and back one second, so it lands on the last second of its
                // day: 00:00 on day 31 becomes 23:59:59 on day 31.
                if (cbo_Luna.SelectedMonth == null)
                {
                    if (cbo_An.SelectedYear != null)
                    {
                        // Without this, setting the start date first would re-enter
                        // InternalValueChanged while the end date is still old, and the month or
                        // year picker could be cleared before both dates are set.
                        this._suspendChange = true;
                        dateTimePicker_DataInceput.SelectedDate = new DateTime(cbo_An.SelectedYear.Value, 1, 1);
                        dateTimePicker_DataSfarsit.SelectedDate = 
                            (new DateTime(cbo_An.SelectedYear.Value, 12, Functions.LastDayOfMonth(DataInceput.Value))).AddDays(1).AddSeconds(-1);
                        this._suspendChange = false;
                        OnValueChanged(new ValueChangedEventArgs(DataInceput, DataSfarsit, cbo_Luna.SelectedMonth, cbo_An.SelectedYear));
                        return;
                    }
                }
                if (cbo_An.SelectedYear != null && cbo_Luna.SelectedDate != null)
                {
                    this._suspendChange = true;
                    // The end day comes from Functions.LastDayOfMonth of the new start date, then
                    // moves to the last second of that day as in the year branch.
                    dateTimePicker_DataInceput.SelectedDate = new DateTime(cbo_An.SelectedYear.Value, cbo_Luna.SelectedMonth.Value, 1);
                    dateTimePicker_DataSfarsit.SelectedDate = (new DateTime(cbo_An.SelectedYear.Value, cbo_Luna.SelectedMonth.Value, Functions.LastDayOfMonth(DataInceput.Value))).AddDays(1).AddSeconds(-1);
                    this._suspendChange = false;
                    OnValueChanged(new ValueChangedEventArgs(DataInceput, DataSfarsit, cbo_Luna.SelectedMonth, cbo_An.SelectedYear));
                    return;
                }
            }
            catch (Exception)
            {
                // A failed date construction unsuspends the pickers and raises no event;
                // _valueChanged stays set for the next raise.
                this._suspendChange = false;
                return;
            }     
            
                // Reached when neither branch ran; the event still carries the current values.
                OnValueChanged(new ValueChangedEventArgs(DataInceput, DataSfarsit, cbo_Luna.SelectedMonth, cbo_An.SelectedYear));
            
        }


        /// <summary>
        /// Raises only when _valueChanged is set and a handler is attached, then clears the flag,
        /// so of several calls after one setting only the first reaches subscribers.
        /// </summary>
        public virtual void OnValueChanged(ValueChangedEventArgs e)
        {
            if (this._valueChanged && this.ValueChanged != null)
            {
                this.ValueChanged(e);
                this._valueChanged = false;
            }
        }

        /// <summary>
        /// Returns the shared maximum, storing a fixed default first whenever the field is null, so
        /// assigning null restores the default on the next read.
        /// </summary>
        public static DateTime? MaxDateForAllComplexDateTime
        {
            get
            {
                if (_maxDateForAllComplexDateTime == null)
                {
                    _maxDateForAllComplexDateTime = new DateTime(2100, 12, 31, 23, 59, 59);
                }

                return _maxDateForAllComplexDateTime;
            }
            set
            {
                _maxDateForAllComplexDateTime = value;
            }
        }
        #endregion

        #region designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dateTimePicker_DataInceput = new DateTimePickerCustom();
            this.dateTimePicker_DataSfarsit = new DateTimePickerCustom();
            this.cbo_An = new DateTimePickerCustom();
            this.cbo_Luna = new DateTimePickerCustom();
            ((ISupportInitialize)(this.dateTimePicker_DataInceput)).BeginInit();
            ((ISupportInitialize)(this.dateTimePicker_DataSfarsit)).BeginInit();
            ((ISupportInitialize)(this.cbo_An)).BeginInit();
            ((ISupportInitialize)(this.cbo_Luna)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimePicker_DataInceput
            // 
            this.dateTimePicker_DataInceput.BackColor = Color.White;
            this.dateTimePicker_DataInceput.Cursor = Cursors.IBeam;
            this.dateTimePicker_DataInceput.DropDownStyle = ComboBoxStyle.DropDown;
            this.dateTimePicker_DataInceput.Location = new Point(3, 3);
            this.dateTimePicker_DataInceput.Name = "dateTimePicker_DataInceput";
            this.dateTimePicker_DataInceput.SelectedDate = new DateTime(2023, 10, 6, 15, 35, 16, 471);
            this.dateTimePicker_DataInceput.Size = new Size(88, 21);
            this.dateTimePicker_DataInceput.TabIndex = 8;
            this.dateTimePicker_DataInceput.ValueChanged += new EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePicker_DataInceput.Validating += new CancelEventHandler(this.dateTimePicker_Validating);
            this.dateTimePicker_DataInceput.Validated += new EventHandler(this.dateTimePicker_Validated);
            // 
            // dateTimePicker_DataSfarsit
            // 
            this.dateTimePicker_DataSfarsit.BackColor = Color.White;
            this.dateTimePicker_DataSfarsit.Cursor = Cursors.IBeam;
            this.dateTimePicker_DataSfarsit.DropDownStyle = ComboBoxStyle.DropDown;
            this.dateTimePicker_DataSfarsit.Location = new Point(3, 25);
            this.dateTimePicker_DataSfarsit.Name = "dateTimePicker_DataSfarsit";
            this.dateTimePicker_DataSfarsit.SelectedDate = new DateTime(2023, 10, 6, 15, 35, 16, 571);
            this.dateTimePicker_DataSfarsit.Size = new Size(88, 20);
            this.dateTimePicker_DataSfarsit.TabIndex = 9;
            this.dateTimePicker_DataSfarsit.ValueChanged += new EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePicker_DataSfarsit.Validating += new CancelEventHandler(this.dateTimePicker_Validating);
            this.dateTimePicker_DataSfarsit.Validated += new EventHandler(this.dateTimePicker_Validated);
            // 
            // cbo_An
            // 
            this.cbo_An.AllowNULL = true;
            this.cbo_An.BackColor = Color.Gainsboro;
            this.cbo_An.CalendarStyle = CalendarViewMode.Years;
            this.cbo_An.Cursor = Cursors.Arrow;
            this.cbo_An.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_An.Location = new Point(94, 25);
            this.cbo_An.Name = "cbo_An";
            this.cbo_An.PlaceHolderColor = Color.Black;
            this.cbo_An.SelectedDate = new DateTime(2023, 10, 6, 15, 35, 16, 655);
            this.cbo_An.Size = new Size(106, 20);
            this.cbo_An.TabIndex = 17;
            this.cbo_An.SelectionChangeCommitted += new EventHandler(this.comboBox_An_SelectionChangeCommitted);
            // 
            // cbo_Luna
            // 
            this.cbo_Luna.AllowNULL = true;
            this.cbo_Luna.BackColor = Color.Gainsboro;
            this.cbo_Luna.CalendarStyle = CalendarViewMode.Months;
            this.cbo_Luna.Cursor = Cursors.Arrow;
            this.cbo_Luna.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_Luna.Location = new Point(94, 3);
            this.cbo_Luna.Name = "cbo_Luna";
            this.cbo_Luna.PlaceHolderColor = Color.Black;
            this.cbo_Luna.SelectedDate = new DateTime(2023, 10, 6, 15, 35, 16, 748);
            this.cbo_Luna.Size = new Size(106, 20);
            this.cbo_Luna.TabIndex = 16;
            this.cbo_Luna.SelectionChangeCommitted += new EventHandler(this.comboBox_An_SelectionChangeCommitted);
            // 
            // ComplexDateTimeCustom
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbo_An);
            this.Controls.Add(this.cbo_Luna);
            this.Controls.Add(this.dateTimePicker_DataSfarsit);
            this.Controls.Add(this.dateTimePicker_DataInceput);
            this.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ComplexDateTimeCustom";
            this.Size = new Size(346, 48);
            ((ISupportInitialize)(this.dateTimePicker_DataInceput)).EndInit();
            ((ISupportInitialize)(this.dateTimePicker_DataSfarsit)).EndInit();
            ((ISupportInitialize)(this.cbo_An)).EndInit();
            ((ISupportInitialize)(this.cbo_Luna)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
