/*
 * An on-screen keyboard form that turns button clicks into synthetic key presses for whichever
 * control holds focus, while never taking activation itself. ShowWithoutActivation,
 * WS_EX_NOACTIVATE and the WM_MOUSEACTIVATE reply work together to achieve that. Callers normally
 * use the static ShowKeyboard(Control, ...) entry point. It stores the format and preferred
 * position in static fields, hooks the control's LostFocus, VisibleChanged and Disposed events,
 * and then creates one shared instance on demand through InitializeKeyboard and places it beside
 * the control inside the screen's working area. ChangeKeyboardFormat switches between the full
 * alphanumeric panel and the numeric panel and resizes the form to fit. Shift, Ctrl and Alt are
 * sticky: a click sends a key-down and sets a flag, and SendKey later sends a key and calls
 * ReleasePressedSpecialKeys, so each modifier applies to the next key only.
 */
using ControlLibrary2015.Buttons;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.Forms
{
    public partial class Form_VirtualKeyboard : Form
    {
        /// <summary>
        /// Bit flags: the low two bits choose the panel and NoTitleBar hides the caption strip.
        /// ChangeKeyboardFormat matches the four named values exactly, so other combinations such
        /// as FullKeyboard | OnlyNumbers fall to its default branch, while the menu icons test
        /// single bits.
        /// </summary>
        [Flags]
        public enum KeyboardFormat
        {
            FullKeyboard = 0x01,
            OnlyNumbers = 0x02,
            NoTitleBar = 0x04,
            FullKeyboardNoTitleBar = FullKeyboard | NoTitleBar,
            OnlyNumbersNoTitleBar = OnlyNumbers | NoTitleBar
        }

        /// <summary>
        /// Where the keyboard goes relative to the target control. The Top and Bottom values sit
        /// above or below it, aligned on its left or right edge, and Left and Right sit beside it
        /// with tops aligned. ShowKeyboard may move it from this spot when it would leave the
        /// working area.
        /// </summary>
        public enum KeyboardPreferredPosition
        {
            TopLeft,
            TopRight,
            Left,
            Right,
            BottomLeft,
            BottomRight
        }

        /// <summary>
        /// Caption table for the digit row, keyed by each button's Tag. The inner key means "not
        /// shifted": true gives the plain character and false the shifted symbol, so ChangeTopRow
        /// reads [!shiftON] for the main caption. For example, Tag "2" with Shift on shows "@"
        /// large and "2" small.
        /// </summary>
        private Dictionary<string, Dictionary<bool, string>> digitValues = new Dictionary<string, Dictionary<bool, string>>()
        {
            {"1", new Dictionary<bool, string>{{true, "1"}, {false, "!"} }},
            {"2", new Dictionary<bool, string>{{true, "2"}, {false, "@"} }},
            {"3", new Dictionary<bool, string>{{true, "3"}, {false, "#"} }},
            {"4", new Dictionary<bool, string>{{true, "4"}, {false, "$"} }},
            {"5", new Dictionary<bool, string>{{true, "5"}, {false, "%"} }},
            {"6", new Dictionary<bool, string>{{true, "6"}, {false, "^"} }},
            {"7", new Dictionary<bool, string>{{true, "7"}, {false, "&"} }},
            {"8", new Dictionary<bool, string>{{true, "8"}, {false, "*"} }},
            {"9", new Dictionary<bool, string>{{true, "9"}, {false, "("} }},
            {"0", new Dictionary<bool, string>{{true, "0"}, {false, ")"} }},
            {"-", new Dictionary<bool, string>{{true, "-"}, {false, "_"} }},
        };

        /// <summary>
        /// The format last applied by ChangeKeyboardFormat; the check icons in the layout menu are
        /// derived from it.
        /// </summary>
        private KeyboardFormat _currentFormat = KeyboardFormat.FullKeyboard;
        /// <summary>
        /// Local mirrors of the modifier keys. Shift, Ctrl and Alt stay true from a click until the
        /// next key is sent, and each Release method resets one of them. Caps is read from the
        /// system at load and then toggled locally.
        /// </summary>
        private bool capsON = false;
        private bool shiftON = false;
        private bool ctrlON = false;
        private bool altON = false;

        /// <summary>
        /// The single shared instance used by the static show and hide methods; InitializeKeyboard
        /// recreates it when it is null or disposed.
        /// </summary>
        private static Form_VirtualKeyboard _frmVirtualKeyboard;
        /// <summary>
        /// True only while Show runs, so Ctrl_LostFocus ignores the focus change that Show can
        /// cause.
        /// </summary>
        private static bool _showing;
        /// <summary>
        /// Format and position from the latest ShowKeyboard(Control, ...) call; the deferred
        /// VisibleChanged path reuses them later.
        /// </summary>
        private static KeyboardFormat _keybFormat = KeyboardFormat.FullKeyboard;
        private static KeyboardPreferredPosition _preferredPosition = KeyboardPreferredPosition.BottomLeft;

        /// <summary>
        /// When true, the keyboard is shown even if Functions.IsKeyboardPresent reports a physical
        /// keyboard.
        /// </summary>
        public static bool AlwaysShowKeyboard { get; set; } = false;

        /// <summary>
        /// Applied to the numeric panel on every ChangeKeyboardFormat call, so a new value takes
        /// effect on the next format change or show.
        /// </summary>
        public static Size NumericKeyboardSize { get; set; } = new Size(350, 350);

        /// <summary>
        /// Both numeric panels start hidden. panelNumeric is pointed at the table-based panel
        /// before ChangeKeyboardFormat runs, because that method sizes and positions panelNumeric;
        /// the older panel_NumericKeyboard is never shown.
        /// </summary>
        public Form_VirtualKeyboard()
        {
            InitializeComponent();
            panel_NumericKeyboard.Hide();
            panel_NewNumericKeyboard.Hide();
            panelNumeric = panel_NewNumericKeyboard;
            ChangeKeyboardFormat(_currentFormat);
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but with the caller's format. The public
        /// ShowKeyboard(KeyboardFormat) uses it to create a separate instance.
        /// </summary>
        public Form_VirtualKeyboard(KeyboardFormat keybFormat)
        {
            InitializeComponent();
            panel_NumericKeyboard.Hide();
            panel_NewNumericKeyboard.Hide();
            panelNumeric = panel_NewNumericKeyboard;
            _currentFormat = keybFormat;
            ChangeKeyboardFormat(_currentFormat);
        }
        /// <summary>
        /// The numeric panel that ChangeKeyboardFormat shows, hides and resizes.
        /// </summary>
        private Panel panelNumeric;

        private void Form_VirtualKeyboard_Load(object sender, EventArgs e)
        {
            panelNumeric.Left = 0;
            // Seeds capsON from the system Caps Lock state, so the letter captions and the Caps
            // key colour match the real toggle when the form opens. btn_DefaultValues is hidden
            // and only serves as the source of the normal text colour.
            capsON = WindowsApiFunctions.GetKeyState(WindowsApiVirtualKeyboardCodes.keys["caps"]) == 1 ? true : false;
            vistaButton_CapsLock.ForeColor = capsON ? Color.SteelBlue : btn_DefaultValues.ForeColor;
            SetCapsKeyVisuals();
        }

        private void Form_VirtualKeyboard_Activated(object sender, EventArgs e)
        {
            // Reasserted on each activation so the keyboard stays above the target form.
            TopMost = true;
        }

        /// <summary>
        /// Together with WS_EX_NOACTIVATE and the WM_MOUSEACTIVATE handling below, this keeps focus
        /// in the target control so the synthetic keys reach it.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        const int WS_EX_NOACTIVATE = 0x08000000;
        private IntPtr activeWindow;

        protected override void WndProc(ref Message m)
        {
            // Answering MA_NOACTIVATE to a mouse click means clicking a key does not activate this
            // form; returning early skips the base handler.
            if (m.Msg == WindowsApiConstants.WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)WindowsApiConstants.MA_NOACTIVATE;
                return;
            }

            base.WndProc(ref m);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds the no-activate extended style to the window, so showing or clicking it
                // leaves the other window active.
                cp.ExStyle |= WS_EX_NOACTIVATE;
                return cp;
            }
        }

        /// <summary>
        /// Applies a format: it sets the title strip and panel offsets, shows the matching panel,
        /// sizes the form to that panel plus the title height, and marks the active menu item. For
        /// example, FullKeyboard with the designer sizes gives nrPixels = 32, panels at Top 32, and
        /// a form 797 wide and 32 + 305 = 337 high. OnlyNumbers with the default
        /// NumericKeyboardSize gives 350 by 382.
        /// </summary>
        private void ChangeKeyboardFormat(KeyboardFormat keybFormat)
        {
            _currentFormat = keybFormat;
            // The title height is 0 only for the two NoTitleBar combinations; otherwise the layout
            // button's height is used as the strip height.
            int nrPixels = keybFormat == KeyboardFormat.FullKeyboardNoTitleBar || keybFormat == KeyboardFormat.OnlyNumbersNoTitleBar ? 0 : btn_KeyboardLayout.Height;
            panelNumeric.Size = NumericKeyboardSize;
            if (nrPixels == 0)
            {
                panel_Title.Visible = false;
                panelNumeric.Top = 0;
                panel_AlfanumericKeyboard.Top = 0;
            }
            else
            {
                panel_Title.Visible = true;
                panel_Title.Height = nrPixels;
                panelNumeric.Top = nrPixels;
                panel_AlfanumericKeyboard.Top = nrPixels;
            }

            switch (keybFormat)
            {
                case KeyboardFormat.FullKeyboardNoTitleBar:
                    {
                        panel_Title.Visible = false;
                        panel_AlfanumericKeyboard.Visible = true;
                        panelNumeric.Hide();
                        panelNumeric.Top = 0;
                        panel_AlfanumericKeyboard.Top = 0;
                        this.Width = panel_AlfanumericKeyboard.Width;
                        this.Height = nrPixels + panel_AlfanumericKeyboard.Height;
                        break;
                    }
                case KeyboardFormat.OnlyNumbersNoTitleBar:
                    {
                        panel_Title.Visible = false;
                        panel_AlfanumericKeyboard.Visible = false;
                        panelNumeric.Show();
                        panelNumeric.Top = 0;
                        panel_AlfanumericKeyboard.Top = 0;
                        this.Width = panelNumeric.Width;
                        this.Height = nrPixels + panelNumeric.Height;
                        break;
                    }
                case KeyboardFormat.FullKeyboard:
                    {
                        panel_Title.Visible = true;
                        panel_AlfanumericKeyboard.Visible = true;
                        panelNumeric.Visible = false;
                        this.Width = panel_AlfanumericKeyboard.Width;
                        this.Height = nrPixels + panel_AlfanumericKeyboard.Height;
                        break;
                    }
                case KeyboardFormat.OnlyNumbers:
                    {
                        panel_Title.Visible = true;
                        panel_AlfanumericKeyboard.Visible = false;
                        panelNumeric.Show();
                        this.Width = panelNumeric.Width;
                        this.Height = nrPixels + panelNumeric.Height;
                        break;
                    }
                // Any other value only hides the title bar; panel visibility and form size stay as
                // they were.
                default:
                    {
                        panel_Title.Visible = false;
                        break;
                    }
            }
            // The keyboard icon serves as a check mark: only the item whose bit is set in the
            // current format gets a path, and the other gets an empty one. FullKeyboardNoTitleBar
            // contains the FullKeyboard bit, so it marks the first item.
            toolStripMenuItem_CuTastaturaNumerica.SVGImage.SVGPath = (_currentFormat & KeyboardFormat.FullKeyboard) == KeyboardFormat.FullKeyboard ? "ControlLibrary2015.Resources.SVG._7_1_Toolbar_Keyboard.svg" : "";
            toolStripMenuItem_NumaiTastaturaNumerica.SVGImage.SVGPath = (_currentFormat & KeyboardFormat.OnlyNumbers) == KeyboardFormat.OnlyNumbers ? "ControlLibrary2015.Resources.SVG._7_1_Toolbar_Keyboard.svg" : "";

        }

        private void Form_VirtualKeyboard_MouseDown(object sender, MouseEventArgs e)
        {
            MoveKeyboard(e);
        }

        /// <summary>
        /// Starts a window drag from anywhere on the form: releasing capture and sending
        /// WM_NCLBUTTONDOWN with HT_CAPTION makes the system treat the press as a grab of the
        /// caption. The active window is recorded first and restored after the synchronous
        /// SendMessage, so the target keeps activation.
        /// </summary>
        private void MoveKeyboard(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                activeWindow = WindowsApiFunctions.GetActiveWindow();
                WindowsApiFunctions.ReleaseCapture();
                WindowsApiFunctions.SendMessage(this.Handle, WindowsApiConstants.WM_NCLBUTTONDOWN, WindowsApiConstants.HT_CAPTION, 0);
                WindowsApiFunctions.SetActiveWindow(activeWindow);
            }
        }

        private void btn_KeyboardLayout_Click(object sender, EventArgs e)
        {
            contextMenuStripEx_KeyboardLayout.Show(btn_KeyboardLayout);
        }

        /// <summary>
        /// The two menu items switch between the full and numeric formats; both keep the title bar,
        /// since the menu is opened from it.
        /// </summary>
        private void toolStripMenuItem_CuTastaturaNumerica_Click(object sender, EventArgs e)
        {
            ChangeKeyboardFormat(KeyboardFormat.FullKeyboard);
        }

        private void toolStripMenuItem_NumaiTastaturaNumerica_Click(object sender, EventArgs e)
        {
            ChangeKeyboardFormat(KeyboardFormat.OnlyNumbers);
        }

        private void toolStripButton_Close_Click(object sender, EventArgs e)
        {
            // A form shown with Show is also disposed by Close, so the next static ShowKeyboard
            // call builds a fresh instance through InitializeKeyboard.
            this.Close();
        }

        /// <summary>
        /// Only buttons whose Name starts with "vistaButton_Letter" change case, so Space, Tab and
        /// the symbol keys keep their captions. Caps and Shift together still give upper case.
        /// Captions are for display only: SendKey lowercases the text for its lookup, and the
        /// system's Shift and Caps state decides the typed case.
        /// </summary>
        private void SetCapsKeyVisuals()
        {
            var buttons = panel_AlfanumericKeyboard.Controls.OfType<VistaButton>().Where(button => button.Name.StartsWith("vistaButton_Letter"));
            if ((capsON || shiftON) == true)
            {
                foreach (VistaButton button in buttons)
                {
                    button.Text = button.Text.ToUpper();
                }
            }
            else
            {
                foreach (VistaButton button in buttons)
                {
                    button.Text = button.Text.ToLower();
                }
            }
        }

        private void vistaButton_CapsLock_Click(object sender, EventArgs e)
        {
            capsON = !capsON;
            // Sends a press and release of the real Caps Lock key so the system toggle follows
            // capsON.
            WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["caps"], 0x45, WindowsApiConstants.KEYEVENTF_EXTENDEDKEY | 0, 0);
            WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["caps"], 0x45, WindowsApiConstants.KEYEVENTF_EXTENDEDKEY | WindowsApiConstants.KEYEVENTF_KEYUP, 0);
            vistaButton_CapsLock.ForeColor = capsON ? Color.SteelBlue : btn_DefaultValues.ForeColor;
            vistaButton_CapsLock.Font = capsON ? new Font(vistaButton_CapsLock.Font, FontStyle.Bold) : new Font(vistaButton_CapsLock.Font, FontStyle.Regular);
            SetCapsKeyVisuals();
            // Clicking Caps also drops any pending Shift, Ctrl or Alt, which sends their key-up
            // events.
            ReleasePressedSpecialKeys();
        }

        /// <summary>
        /// Sends key-ups for Alt, Ctrl and Shift whether or not they were down, and resets their
        /// flags and styles. It then recomputes the letter case, because Shift may have been the
        /// reason for upper case.
        /// </summary>
        private void ReleasePressedSpecialKeys()
        {
            ReleaseAlt();
            ReleaseControl();
            ReleaseShift();
            SetCapsKeyVisuals();
        }

        /// <summary>
        /// Sticky Shift: the first click sends only a key-down and leaves Shift held in the system.
        /// It is released by the next key from SendKey, a Caps click or a second Shift click.
        /// </summary>
        private void vistaButton_Shift_Click(object sender, EventArgs e)
        {
            shiftON = !shiftON;
            if (shiftON == true)
            {
                WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["shift"], 0, WindowsApiConstants.KEYEVENTF_KEYDOWN, 0);
                vistaButton_Shift.ForeColor = Color.SteelBlue;
                vistaButton_Shift.Font = new Font(vistaButton_Shift.Font, FontStyle.Bold);
            }
            else
            {
                ReleaseShift();
            }

            // Shift changes both the digit-row symbols and the letter case.
            ChangeTopRow();
            SetCapsKeyVisuals();
        }

        /// <summary>
        /// Swaps the large and small captions of every button in panel_Digits using digitValues.
        /// Each child must be a VistaButton whose Tag is a key of digitValues, because the
        /// dictionary indexer throws for any other tag.
        /// </summary>
        private void ChangeTopRow()
        {

            var buttons = panel_Digits.Controls.OfType<VistaButton>().Select(button => button);
            foreach (var button in buttons)
            {
                button.Text = digitValues[button.Tag.ToString()][!shiftON];
                button.TextCustom.Text = digitValues[button.Tag.ToString()][shiftON];
            }
        }

        /// <summary>
        /// Same sticky pattern as Shift: a key-down on the first click, released by the next key
        /// sent or by a second click.
        /// </summary>
        private void vistaButton_Ctrl_Click(object sender, EventArgs e)
        {
            ctrlON = !ctrlON;
            if (ctrlON == true)
            {
                WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["ctrl"], 0, WindowsApiConstants.KEYEVENTF_KEYDOWN, 0);
                vistaButton_Ctrl.ForeColor = Color.SteelBlue;
                vistaButton_Ctrl.Font = new Font(vistaButton_Ctrl.Font, FontStyle.Bold);
            }
            else
            {
                ReleaseControl();
            }
        }

        /// <summary>
        /// Same sticky pattern for Alt.
        /// </summary>
        private void vistaButton_Alt_Click(object sender, EventArgs e)
        {
            altON = !altON;
            if (altON == true)
            {
                WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["alt"], 0, WindowsApiConstants.KEYEVENTF_KEYDOWN, 0);
                vistaButton_Alt.ForeColor = Color.SteelBlue;
                vistaButton_Alt.Font = new Font(vistaButton_Alt.Font, FontStyle.Bold);
            }
            else
            {
                ReleaseAlt();
            }
        }

        /// <summary>
        /// Each Release method sends the key-up, clears its flag and restores the normal colour and
        /// font; ReleaseShift also restores the digit row.
        /// </summary>
        private void ReleaseShift()
        {
            WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["shift"], 0, WindowsApiConstants.KEYEVENTF_KEYUP, 0);
            shiftON = false;
            vistaButton_Shift.ForeColor = btn_DefaultValues.ForeColor;
            vistaButton_Shift.Font = new Font(vistaButton_Shift.Font, FontStyle.Regular);
            ChangeTopRow();
        }

        private void ReleaseControl()
        {
            WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["ctrl"], 0, WindowsApiConstants.KEYEVENTF_KEYUP, 0);
            ctrlON = false;
            vistaButton_Ctrl.ForeColor = btn_DefaultValues.ForeColor;
            vistaButton_Ctrl.Font = new Font(vistaButton_Ctrl.Font, FontStyle.Regular);
        }

        private void ReleaseAlt()
        {
            WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys["alt"], 0, WindowsApiConstants.KEYEVENTF_KEYUP, 0);
            altON = false;
            vistaButton_Alt.ForeColor = btn_DefaultValues.ForeColor;
            vistaButton_Alt.Font = new Font(vistaButton_Alt.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Sends the caption, which ChangeTopRow has already switched, so with Shift on the "1"
        /// button sends "!" through SendKey's SendKeys branch.
        /// </summary>
        private void vistaButton_Digits_Click(object sender, EventArgs e)
        {
            var button = sender as VistaButton;
            SendKey(button.Text);
        }

        /// <summary>
        /// Named keys (tab, back and the arrows) carry a Tag naming their entry in the virtual key
        /// table. Plain keys have no Tag and send their caption; for example, Space sends " ".
        /// </summary>
        private void vistaButtonNormalKeys_Click(object sender, EventArgs e)
        {
            var button = sender as VistaButton;
            if (Functions.IsNullOrEmpty(button.Tag))
            {
                SendKey(button.Text);
            }
            else
            {
                SendKey(button.Tag.ToString());
            }
        }

        /// <summary>
        /// Uses one of two paths. The ten shifted digit symbols go through SendKeys wrapped in
        /// braces, since SendKeys treats several of them, such as ^, %, ( and ), as commands.
        /// Everything else is looked up in lower case in WindowsApiVirtualKeyboardCodes.keys and
        /// sent as a key-down then a key-up, so the key must exist in that table. Afterwards all
        /// sticky modifiers are released, which makes them one-shot.
        /// </summary>
        private void SendKey(string key)
        {
            var specialKeys = new List<string>() { "!", "@", "#", "$", "%", "^", "&", "*", "(", ")" };
            if (specialKeys.Contains(key) == true)
            {
                SendKeys.SendWait("{" + key + "}");
            }
            else
            {
                WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys[key.ToLower()], 0, WindowsApiConstants.KEYEVENTF_KEYDOWN, 0);
                WindowsApiFunctions.keybd_event(WindowsApiVirtualKeyboardCodes.keys[key.ToLower()], 0, WindowsApiConstants.KEYEVENTF_KEYUP, 0);
            }
            ReleasePressedSpecialKeys();
        }

        /// <summary>
        /// True only for the shared instance; keyboards created by the public
        /// ShowKeyboard(KeyboardFormat) are not tracked.
        /// </summary>
        internal static bool IsVisible()
        {
            return _frmVirtualKeyboard != null && !_frmVirtualKeyboard.IsDisposed && _frmVirtualKeyboard.Visible;
        }

        /// <summary>
        /// Main entry point for attaching the keyboard to an input control. Each handler is removed
        /// before being added, so repeated calls on the same control leave one subscription each.
        /// The handlers are attached before the early returns, so LostFocus and Disposed can still
        /// hide a keyboard that another control opened.
        /// </summary>
        public static void ShowKeyboard(Control ctrl,  KeyboardFormat keybFormat, KeyboardPreferredPosition preferredPosition = KeyboardPreferredPosition.BottomLeft, Control anchorControl = null, bool force = false)
        {
            _keybFormat = keybFormat;
            _preferredPosition = preferredPosition;

            ctrl.LostFocus -= Ctrl_LostFocus;
            ctrl.LostFocus += Ctrl_LostFocus;

            ctrl.Disposed -= Ctrl_Disposed;
            ctrl.Disposed += Ctrl_Disposed;

            // When a physical keyboard is detected, nothing is shown unless AlwaysShowKeyboard or
            // force is set.
            if (Functions.IsKeyboardPresent() == true && AlwaysShowKeyboard == false && force == false)
            {
                return; //we have a keyboard and user doesn't want to see a virtual keyboard
            }

            // Disabled controls and read-only text boxes get no keyboard.
            if (ctrl.Enabled == false || (ctrl is TextBoxBase && (ctrl as TextBoxBase).ReadOnly == true))
            {
                return;
            }

            // A visible control gets the keyboard now, placed next to anchorControl when one is
            // given, and focus is returned to the control. A hidden control waits for its
            // VisibleChanged event, which places the keyboard next to the control itself.
            if (ctrl.Visible == true)
            {
                ShowKeyboard(anchorControl == null ? ctrl : anchorControl);
                ctrl.Focus();
                ctrl.VisibleChanged -= Ctrl_VisibleChangedHide;
                ctrl.VisibleChanged += Ctrl_VisibleChangedHide;
            }
            else
            {
                ctrl.VisibleChanged -= Ctrl_VisibleChanged;
                ctrl.VisibleChanged += Ctrl_VisibleChanged;
            }
        }

        /// <summary>
        /// Hides the keyboard when the control it serves becomes hidden, and unhooks itself and the
        /// focus handler.
        /// </summary>
        private static void Ctrl_VisibleChangedHide(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl.Visible == false)
            {
                ctrl.LostFocus -= Ctrl_LostFocus;
                ctrl.VisibleChanged -= Ctrl_VisibleChangedHide;
                HideKeyboard(false);
            }
        }

        /// <summary>
        /// A forced hide, so the check for focus on the keyboard does not keep it open for a
        /// disposed control.
        /// </summary>
        private static void Ctrl_Disposed(object sender, EventArgs e)
        {
            HideKeyboard(true);
        }
        private static void Ctrl_LocationChanged(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl.Visible == true)
            {
                ShowKeyboard(ctrl);
                ctrl.Focus();
            }
        }

        /// <summary>
        /// One-shot handler for the deferred path. When the control becomes visible it unhooks
        /// itself and shows the keyboard; when the control is hidden it unhooks both handlers and
        /// hides the keyboard.
        /// </summary>
        private static void Ctrl_VisibleChanged(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl.Visible == true)
            {
                ctrl.VisibleChanged -= Ctrl_VisibleChanged;
                ShowKeyboard(ctrl);
                ctrl.Focus();
            }
            else
            {
                ctrl.LostFocus -= Ctrl_LostFocus;
                ctrl.VisibleChanged -= Ctrl_VisibleChanged;
                HideKeyboard(false);
            }
        }

        /// <summary>
        /// Places the shared keyboard next to ctrl. InitializeKeyboard runs first so Width and
        /// Height already reflect the format, and the control's bounds are converted to screen
        /// coordinates through its Parent.
        /// </summary>
        private static void ShowKeyboard(Control ctrl)
        {
            InitializeKeyboard();
            Point p = new Point(0, 0);
            var ctrlScreenRect = ctrl.Parent.RectangleToScreen(ctrl.Bounds);
            // Editing controls inside a DataGridView use the current cell's displayed rectangle
            // instead.
            if (ctrl is IDataGridViewEditingControl)
            {
                DataGridView dgv = (ctrl as IDataGridViewEditingControl).EditingControlDataGridView;
                ctrlScreenRect = dgv.RectangleToScreen(dgv.GetCellDisplayRectangle(dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.RowIndex, true));
            }
            // Picks the initial spot from the preferred position. For example, BottomLeft for a
            // control at (100, 700) sized 200 by 24 gives (100, 724).
            switch (_preferredPosition)
            {
                case KeyboardPreferredPosition.TopLeft:
                    p = new Point(ctrlScreenRect.Location.X, ctrlScreenRect.Location.Y - _frmVirtualKeyboard.Height);
                    break;
                case KeyboardPreferredPosition.TopRight:
                    p = new Point(ctrlScreenRect.Right - _frmVirtualKeyboard.Width, ctrlScreenRect.Location.Y - _frmVirtualKeyboard.Height);
                    break;
                case KeyboardPreferredPosition.Left:
                    p = new Point(ctrlScreenRect.Location.X - _frmVirtualKeyboard.Width, ctrlScreenRect.Location.Y);
                    break;
                case KeyboardPreferredPosition.Right:
                    p = new Point(ctrlScreenRect.Location.X + ctrlScreenRect.Width, ctrlScreenRect.Location.Y);
                    break;
                case KeyboardPreferredPosition.BottomLeft:
                    p = new Point(ctrlScreenRect.Location.X, ctrlScreenRect.Location.Y + ctrlScreenRect.Height);
                    break;
                case KeyboardPreferredPosition.BottomRight:
                    p = new Point(ctrlScreenRect.Right - _frmVirtualKeyboard.Width, ctrlScreenRect.Location.Y + ctrlScreenRect.Height);
                    break;
            }

            var workArea = Screen.FromControl(ctrl).WorkingArea;
            // On right overflow, left-aligned placements become right-aligned to the control or to
            // the work area's right edge. Side placements flip to the other side: for Right, p.X =
            // X + W - (W + width) = X - width. TopRight and BottomRight are left unchanged.
            if (p.X + _frmVirtualKeyboard.Width > workArea.Left + workArea.Width) //Keyboard will be positioned off screen on the right
            {
                switch (_preferredPosition)
                {
                    case KeyboardPreferredPosition.TopLeft:
                    case KeyboardPreferredPosition.BottomLeft:
                        p.X = Math.Min(ctrlScreenRect.Right, workArea.Left + workArea.Width) - _frmVirtualKeyboard.Width;
                        break;
                    case KeyboardPreferredPosition.Left:
                    case KeyboardPreferredPosition.Right:
                        p.X -= ctrlScreenRect.Width + _frmVirtualKeyboard.Width;
                        break;
                }
            }

            // Bottom overflow moves the keyboard above the control. Continuing the example with a
            // 797 by 337 keyboard and a work area 1040 high: 724 + 337 = 1061 > 1040, so p.Y = 724
            // - 337 - 24 = 363, and the keyboard ends at 700, the control's top. Right aligns
            // bottoms instead, Left also moves X to the control's left edge, and TopRight is
            // unchanged.
            if (p.Y + _frmVirtualKeyboard.Height > workArea.Top + workArea.Height) //Keyboard will be positioned off screen on the bottom
            {
                switch (_preferredPosition)
                {
                    case KeyboardPreferredPosition.TopLeft:
                        p.Y = p.Y - _frmVirtualKeyboard.Height - ctrlScreenRect.Height;
                        break;
                    case KeyboardPreferredPosition.Left:
                        p.Y = p.Y - _frmVirtualKeyboard.Height;
                        p.X = ctrlScreenRect.Left;
                        break;
                    case KeyboardPreferredPosition.Right:
                        p.Y = p.Y - _frmVirtualKeyboard.Height + ctrlScreenRect.Height;
                        break;
                    case KeyboardPreferredPosition.BottomLeft:
                    case KeyboardPreferredPosition.BottomRight:
                        p.Y = p.Y - _frmVirtualKeyboard.Height - ctrlScreenRect.Height;
                        break;
                }
            }

            // The check compares with 0, not the work area top; the fallback is just below the
            // control.
            if (p.Y < 0) //Keyboard will be positioned off screen on the top
            {
                p.Y = ctrlScreenRect.Bottom;
            }

            // On left overflow the keyboard starts at the control's left edge (at least 0). For
            // Left it also moves vertically: below the control if that fits in the work area,
            // otherwise above it.
            if (p.X < 0) //Keyboard will be positioned off screen on the left
            {
                p.X = Math.Max(ctrlScreenRect.Left, 0);
                if (_preferredPosition == KeyboardPreferredPosition.Left)
                {
                    if (ctrlScreenRect.Y + ctrlScreenRect.Height + _frmVirtualKeyboard.Height > workArea.Top + workArea.Height)
                    {
                        p.Y = ctrlScreenRect.Y - _frmVirtualKeyboard.Height;
                    }
                    else
                    {
                        p.Y = ctrlScreenRect.Y + ctrlScreenRect.Height;
                    }
                }
            }

            Rectangle r = new Rectangle(p.X, p.Y, _frmVirtualKeyboard.Width, _frmVirtualKeyboard.Height);
            _frmVirtualKeyboard.TopMost = true;
            // Showing with the field's form as owner keeps the keyboard tied to that form, and the
            // location is applied only after Show.
            // Mono focuses a form it shows; the field's LostFocus must not hide it then.
            _showing = true;
            // Show is called only when the keyboard is hidden, so an already visible keyboard is
            // just moved.
            if (_frmVirtualKeyboard.Visible == false)
                _frmVirtualKeyboard.Show(ctrl?.FindForm());
            _showing = false;
            _frmVirtualKeyboard.Location = r.Location;
        }

        /// <summary>
        /// A null or disposed instance means there is nothing to hide. Without force, the hide is
        /// skipped while the keyboard form or its layout button has focus, so focus moving to them
        /// from the field does not close it.
        /// </summary>
        public static void HideKeyboard(bool force = false)
        {
            if (_frmVirtualKeyboard == null || _frmVirtualKeyboard.IsDisposed)
            {
                return;
            }
            if (force == false )
            {
                if (_frmVirtualKeyboard.Focused == true || _frmVirtualKeyboard.btn_KeyboardLayout.Focused == true)
                {
                    return;
                }
            }
            _frmVirtualKeyboard?.Hide();
        }

        /// <summary>
        /// Creates and shows a new, independent instance on each call, with no target control,
        /// positioning or event hooks; HideKeyboard and IsVisible do not see it.
        /// </summary>
        public static void ShowKeyboard(KeyboardFormat keybFormat = KeyboardFormat.FullKeyboard)
        {
            Form_VirtualKeyboard vk = new Form_VirtualKeyboard(keybFormat);
            vk.Show();
        }

        /// <summary>
        /// Creates the shared instance on first use or after it was disposed, for example by the
        /// Close button, and then reapplies the stored format.
        /// </summary>
        private static void InitializeKeyboard()
        {
            if (_frmVirtualKeyboard == null || _frmVirtualKeyboard.IsDisposed)
            {
                _frmVirtualKeyboard = new Form_VirtualKeyboard();
            }
            _frmVirtualKeyboard.ChangeKeyboardFormat(_keybFormat);
        }

        /// <summary>
        /// Hides only if the control really lost focus and the loss did not come from Show.
        /// </summary>
        private static void Ctrl_LostFocus(object sender, EventArgs e)
        {
            if ((sender as Control).Focused == false && !_showing)
            {
                HideKeyboard(false);
            }
        }

        /// <summary>
        /// Clears the focused field by selecting all and deleting, which relies on the target
        /// handling Ctrl+A. Modifiers held by sticky keys are not released here.
        /// </summary>
        private void vistaButton_DeleteAll_Click(object sender, EventArgs e)
        {
            SendKeys.SendWait("^a");
            SendKeys.SendWait("{DEL}");
        }

        /// <summary>
        /// The keyboard is hidden before Enter is queued with SendKeys.Send, so Enter goes to the
        /// focused control. The designer also wires the table panel's Enter button to this handler.
        /// </summary>
        private void vistaButton_EnterMic_Click(object sender, EventArgs e)
        {
            HideKeyboard(false);
            SendKeys.Send("{ENTER}");
        }

        /// <summary>
        /// Same behaviour for the full keyboard's Enter key.
        /// </summary>
        private void vistaButton_EnterMare_Click(object sender, EventArgs e)
        {
            HideKeyboard(false);
            SendKeys.Send("{ENTER}");
        }

        /// <summary>
        /// With HoverColor set to red in the designer, the icon turns white on hover and back to
        /// gray when the mouse leaves.
        /// </summary>
        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
            btn_Close.SVGImage.FillColor = Color.White;
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
            btn_Close.SVGImage.FillColor = Color.Gray;
        }

        private void vistaButtonEnter_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Backspace on the table numeric panel goes through Functions.Keyboard.SendKey instead of
        /// this form's SendKey, so sticky modifiers are not released after it.
        /// </summary>
        private void vistaButtonBackspace_Click(object sender, EventArgs e)
        {
            Functions.Keyboard.SendKey("back");
        }

        private void vistaButtonDeleteAll_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Drags the form from the title label and icon while the left button is held; unlike
        /// MoveKeyboard, it does not restore the previously active window.
        /// </summary>
        private void lbl_Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                WindowsApiFunctions.ReleaseCapture();
                WindowsApiFunctions.SendMessage(this.FindForm().Handle, WindowsApiConstants.WM_NCLBUTTONDOWN, WindowsApiConstants.HT_CAPTION, 0);
            }
        }
    }
}
