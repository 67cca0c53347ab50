using ControlLibrary2015.WindowsApi;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ControlLibrary2015.DateTimePickers
{
    /// <summary>
    /// A date picker that draws its own one-pixel border and can open its calendar when it gets
    /// focus.
    /// </summary>
    public class DateTimePickerEx : DateTimePicker
    {
        #region Constant Values
        /// <summary>
        /// Message codes are offsets from the range base, e.g. DTM_GETMONTHCAL = 0x1000 + 8 =
        /// 0x1008 and MCM_SETCURRENTVIEW = 0x1000 + 0x20 = 0x1020.
        /// </summary>
        const Int32 DTM_FIRST = 0x1000;
        const Int32 DTM_GETMONTHCAL = (DTM_FIRST + 8);
        const Int32 DTM_SETMCSTYLE = (DTM_FIRST + 11);
        const Int32 DTM_GETMCSTYLE = (DTM_FIRST + 12);
        const Int32 DTM_GETDATETIMEPICKERINFO = (DTM_FIRST + 14);

        const Int32 MCM_FIRST = 0x1000;
        const Int32 MCM_GETCURRENTVIEW = (MCM_FIRST + 22);
        const Int32 MCM_SETCURRENTVIEW = (MCM_FIRST + 0x20);
        const Int32 McmGetminreqrect = (MCM_FIRST + 9);
        private const int MCS_DAYSTATE = 0x0001;
        private const int MCS_MULTISELECT = 0x0002; // not used
        private const int MCS_WEEKNUMBERS = 0x0004;
        private const int MCS_NOTODAYCIRCLE = 0x0008; // not used
        private const int MCS_NOTODAY = 0x0010;
        private const int MCS_NOTRAILINGDATES = 0x0040;
        private const int MCS_SHORTDAYSOFWEEK = 0x0080;
        private const int MCS_NOSELCHANGEONNAV = 0x0100;

        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_PAINT = 0x000F;
        private const int GWL_STYLE = -16;
        #endregion

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, ref DATETIMEPICKERINFO info);

        /// <summary>
        /// Fields must stay in this order and with these types because the native control fills the
        /// structure by position; cbSize is set from Marshal.SizeOf before each send.
        /// </summary>
        struct DATETIMEPICKERINFO
        {
            // nice!  The control doesn't support the info structure size for Vista, so I need to make sure the structure is
            // the correct size (or at least as the lib expects it to be on XP)
            public Int32 cbSize;
            public WindowsApiFunctions.Rect rcCheck;
            public Int32 stateCheck;
            public WindowsApiFunctions.Rect rcButton;
            public Int32 stateButton;
            public IntPtr hwndEdit;
            public IntPtr hwndUD;
            public IntPtr hwndDropDown;
        }

        public enum MonCalView : int
        {
            MCMV_MONTH = 0,
            MCMV_YEAR = 1,
            MCMV_DECADE = 2,
            MCMV_CENTURY = 3
        }

        private Color _BorderColor = Color.Silver;
        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; }
        }

        public DateTimePickerEx()
        {

        }

        protected override void OnDropDown(EventArgs eventargs)
        {
            // With visual styles on, the native calendar is left exactly as the base control
            // creates it.
            if (this.EnableVisualStyles)
            {
                base.OnDropDown(eventargs);
                return;
            }
            else //coloreaza/formatesate calendulul asociat caseta de inceput date pt care a fost apelat ddateTimePiker
            {
                // Because the DateTimePicker is inheritting the OnDropDown event and the previously created calendar is one that is 
                // measured for visual styles.  So we have to remove the visual style for the calendar if we don't want visual style
                IntPtr monCalHwnd = WindowsApiFunctions.SendMessage(this.Handle, DTM_GETMONTHCAL, 0, 0);
                if (monCalHwnd != IntPtr.Zero)
                {
                    // Found the calendar for this control, so remove its visual styles
                    WindowsApiFunctions.SetWindowTheme(monCalHwnd, string.Empty, string.Empty);
                }

                // This part should get the handle of the new calendar created (there will be overhead in measuring it since
                // it will still be measured only for windows xp controls
                IntPtr monCalHwndNonVisual = WindowsApiFunctions.SendMessage(this.Handle, DTM_GETMONTHCAL, 0, 0);
                int style = WindowsApiFunctions.GetWindowLong(monCalHwndNonVisual, GWL_STYLE);

                // Remove the 0x4 bit from the window style
                style = style & ~0x4;
                WindowsApiFunctions.SetWindowLong(monCalHwndNonVisual, GWL_STYLE, style);

                Rectangle lprc = new Rectangle();

                // Need to remeasure the calendar to get the size rect
                WindowsApiFunctions.SendMessage(monCalHwndNonVisual, McmGetminreqrect, IntPtr.Zero, ref lprc);

                // need to adjust the width so that all the controlBox is hidden, so that it looks like a calendar
                lprc.Width = lprc.Width + 28;
                // Need to adjust the height to get a little weight rather than flat
                lprc.Height = lprc.Height + 6;

                // The calendar is placed at the parent's origin, then the parent is given the same
                // size so the drop-down frame fits it.
                WindowsApiFunctions.MoveWindow(monCalHwndNonVisual, 0, 0, lprc.Right, lprc.Bottom, true);

                // Now I'm moving the window itself so the controlBox is adjusted up\left
                WindowsApiFunctions.MoveWindow(WindowsApiFunctions.GetParent(monCalHwndNonVisual), 0, 0, lprc.Right, lprc.Bottom, true);
                // Called last so DropDown subscribers see the calendar already restyled and
                // resized.
                base.OnDropDown(eventargs);
            }
        }
        /// <summary>
        /// The designer writes BorderColor only when it differs from Silver, the field's initial
        /// value; change both together.
        /// </summary>
        private bool ShouldSerializeBorderColor()
        {
            return BorderColor != System.Drawing.Color.Silver;
        }

        private bool _EnableVisualStyles = false;
        [DefaultValue(false)]
        public bool EnableVisualStyles
        {
            get { return _EnableVisualStyles; }
            set { _EnableVisualStyles = value; }
        }

        /// <summary>
        /// Written only when true, in step with DefaultValue(false).
        /// </summary>
        private bool ShouldSerializeEnableVisualStyles()
        {
            return EnableVisualStyles;
        }

        private bool _DropDownOnEnter = false;
        [DefaultValue(false)]
        public bool DropDownOnEnter
        {
            get { return _DropDownOnEnter; }
            set { _DropDownOnEnter = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // The base paint runs first so the border is drawn on top of it; in the other order
            // the control's own painting would cover the border.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                // Moved this part to the WndProc to try to capture any attempts to update the window visuals where the 
                // border would have been erased.
                DATETIMEPICKERINFO dtpInfo = new DATETIMEPICKERINFO();
                dtpInfo.cbSize = Marshal.SizeOf(dtpInfo);
                SendMessage(this.Handle, DTM_GETDATETIMEPICKERINFO, IntPtr.Zero, ref dtpInfo);
                using (Graphics g = Graphics.FromHwndInternal(this.Handle))
                {
                    Rectangle rect = new Rectangle(0, 0, Width, Height);

                    // A disabled control always gets a light gray border, whatever BorderColor is.
                    using (Pen pen = new Pen(Enabled ? BorderColor : Color.LightGray))
                    {
                        // A one-pixel pen draws one pixel past the given width and height, so 1 is
                        // taken off; a 100x21 control is outlined from 0,0 to 99,20.
                        g.DrawRectangle(pen, 0, 0, rect.Width - 1, rect.Height - 1);
                    }
                }
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (this.DropDownOnEnter)
            {
                // Alt+Down opens the drop-down; it is queued as keystrokes and goes to whichever
                // control has focus when they are processed.
                // Mono's picker opens only on F4, a key its SendKeys cannot send.
                if (Type.GetType("Mono.Runtime") != null)
                    OnKeyDown(new KeyEventArgs(Keys.F4));
                else
                    SendKeys.Send("%{DOWN}");
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Tab && this.DropDownOnEnter)
            {
                SendKeys.Send("%{F4}");
                // Moves to the next tab stop, nested controls included, wrapping to the first
                // after the last.
                this.SelectNextControl(this, true, true, true, true);
            }
        }
    }
}
