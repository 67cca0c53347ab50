/*
 * A WinForms text box that, once UseNumericMask is on, keeps its text a decimal number written
 * with a "." separator, and can select all of its text on focus or click. PreProcessMessage
 * screens each key-down before the box handles it, and Ctrl+V pastes are checked there. WndProc
 * checks pastes arriving as WM_PASTE, such as from the context menu. OnTextChanged refills an
 * emptied box with MinimumValue, and OnLeave reformats the value to Decimals places and raises it
 * to MinimumValue if lower. All parsing and formatting share the fixed nfi built in the
 * constructor, so results do not depend on the current culture.
 */
using ControlLibrary2015.DESIGN;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace ControlLibrary2015.TextBoxes
{
    /// <summary>
    /// Until UseNumericMask is set, the control behaves like its TextBoxEx base apart from the
    /// optional select-on-enter.
    /// </summary>
    [ToolboxItem(true)]
    [Description("Un textbox compatibil cu vechea librarie ControlLibrary")]
    public class TextBoxExtended : TextBoxEx
    {
        #region "Fields"

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sets both how many digits may be typed after "." and the "N" format precision used when
        /// the text is rewritten.
        /// </summary>
        private int _decimalCount = 2;
        private bool _useNumericMask = false;
        /// <summary>
        /// Acts as the lower bound applied on leave and as the value written into an emptied box.
        /// </summary>
        private decimal _minValue = 0;
        private bool _selectTextOnEnter = false;
        private NumberFormatInfo nfi;

        #endregion

        #region "Constructor and Destructor"

        public TextBoxExtended() : base()
        {
            InitializeComponent();

            // Uses "." as the decimal separator and a space as the group separator, so "1234.5"
            // formats as "1 234.50" with two decimals.
            nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberGroupSeparator = " ";
        }

        #endregion

        [DefaultValue(false)]
        public bool UseNumericMask
        {
            get
            {
                return _useNumericMask;
            }
            set
            {
                _useNumericMask = value;
                // Turning the mask off leaves the alignment as it is.
                if (_useNumericMask)
                {
                    TextAlign = HorizontalAlignment.Right;
                }
            }
        }

        [DefaultValue(2)]
        public int Decimals
        {
            get
            {
                return _decimalCount;
            }
            set
            {
                _decimalCount = value;
            }
        }
        public decimal MinimumValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }
        /// <summary>
        /// Follows the designer's ShouldSerialize convention, so MinimumValue is written to
        /// designer code only when it differs from its default of 0.
        /// </summary>
        public bool ShouldSerializeMinimumValue()
        {
            return MinimumValue != 0;
        }

        /// <summary>
        /// Daca textbox-ul primeste focus, atunci textul existent va fi selectat
        /// </summary>
        [DefaultValue(false)]
        public bool SelectTextOnEnter
        {
            get
            {
                return _selectTextOnEnter;
            }
            set
            {
                if (_selectTextOnEnter == value)
                {
                    return;
                }

                _selectTextOnEnter = value;
                // Removing first keeps the handlers from being attached twice; removing a handler
                // that is not attached does nothing.
                this.Enter -= new EventHandler(TextBoxEx_Enter);
                this.MouseClick -= new MouseEventHandler(TextBoxEx_MouseClick);
                if (value)
                {
                    this.Enter += new EventHandler(TextBoxEx_Enter);
                    this.MouseClick += new MouseEventHandler(TextBoxEx_MouseClick);
                }
            }
        }

        #region "Events"

        private void TextBoxEx_Enter(System.Object sender, System.EventArgs e)
        {
            SelectAllText();
        }

        private void TextBoxEx_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SelectAllText();
        }

        private void SelectAllText()
        {
            // Formatting through "{0}" turns a null Text into an empty string, so both null and ""
            // skip the selection.
            if (string.Format("{0}", Text) != string.Empty)
            {
                SelectionStart = 0;
                SelectionLength = Text.Length;
            }
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// 0x0100 is WM_KEYDOWN; returning true swallows the key, returning false lets the box
        /// handle it, and other messages go to the base.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            if (_useNumericMask)
            {
                if (msg.Msg == 0x0100)
                {
                    Keys keyData = ((Keys)msg.WParam.ToInt32());
                    // Codes 48–57 are the top-row digits and 96–105 the keypad digits; with Shift
                    // held the top row gives symbols, so those presses are not counted as digits.
                    bool numeric_keypress = ((int)keyData >= 48 && (int)keyData <= 57) || ((int)keyData >= 96 && (int)keyData <= 105);
                    numeric_keypress = numeric_keypress && ModifierKeys != Keys.Shift;
                    bool control_pressed = keyData == Keys.Control;
                    bool undo = keyData == Keys.Z && ModifierKeys == Keys.Control;
                    bool cut = keyData == Keys.X && ModifierKeys == Keys.Control;
                    bool copy = keyData == Keys.C && ModifierKeys == Keys.Control;
                    bool paste = keyData == Keys.V && ModifierKeys == Keys.Control;
                    bool delete = keyData == Keys.Delete;
                    bool backspace = keyData == Keys.Back;
                    bool key_navigation = keyData == Keys.Up | keyData == Keys.Down | keyData == Keys.Left | keyData == Keys.Right;
                    bool mak_enter = keyData == Keys.Enter;
                    bool tab = keyData == Keys.Tab;

                    // Enter and Tab take the base path so default buttons and focus navigation
                    // still work.
                    if (mak_enter | tab)
                    {
                        return base.PreProcessMessage(ref msg);
                    }

                    bool valid_decimal_sep = false;
                    bool valid_numeric_key = false;

                    // A separator is accepted only into non-empty text without one; if a "."
                    // already exists, the key is dropped but the caret jumps just past it, as in
                    // "12.00", where the caret moves to 3.
                    if (keyData == Keys.Decimal || keyData == Keys.OemPeriod)
                    {
                        valid_decimal_sep = Text != string.Empty && !(Text.Contains("."));
                        //Move cursor to start of decimal partt
                        if (Text.IndexOf('.') > -1)
                        {
                            SelectionStart = Text.IndexOf('.') + 1;
                        }
                    }
                    else if (numeric_keypress)
                    {
                        valid_numeric_key = true;
                        //If Text not empty 
                        if (Text != string.Empty)
                        {
                            //Check if decimal key exist
                            int int_pos = Text.IndexOf(".");
                            if (int_pos > -1)
                            {
                                //Get current cursor position
                                int cursor_pos = SelectionStart;
                                //if cursor to the right of decimal
                                if (int_pos < cursor_pos && GetRemainderCount(Decimal.Parse(Text, nfi)) >= Decimals)
                                {
                                    //do not accept the keypress;
                                    valid_numeric_key = false;
                                }
                            }
                        }
                    }

                    // Editing, navigation, clipboard and accepted number keys all return false so
                    // the box processes them normally.
                    if (control_pressed | delete | backspace | key_navigation | copy | cut | undo | valid_decimal_sep | valid_numeric_key)
                    {
                        return false;
                    }
                    else if (paste)
                    {
                        Decimal test;
                        // A Ctrl+V paste is allowed only if the clipboard text parses and so does
                        // the text that would result from replacing the selection with it;
                        // otherwise the key is swallowed.
                        string r = (string)Clipboard.GetDataObject().GetData(typeof(string));

                        if (!Decimal.TryParse(r, NumberStyles.Any, nfi, out test) || !Decimal.TryParse(Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, r), NumberStyles.Any, nfi, out test))
                        {
                            return true;
                        }
                        return false;
                    }
                    // Any other key, such as a letter or a minus sign, is swallowed.
                    return true;
                }
            }
            return base.PreProcessMessage(ref msg);
        }

        protected override void WndProc(ref Message m)
        {
            if (_useNumericMask)
            {
                // 0x0302 is WM_PASTE, which also arrives from the context menu; a paste that does
                // not parse, or would leave text that does not, is dropped before the base text box
                // sees it.
                if (m.Msg == 0x0302)
                { // WM_PASTE:
                    Decimal test;
                    string r = (string)Clipboard.GetDataObject().GetData(typeof(string));
                    if (!Decimal.TryParse(r, NumberStyles.Any, nfi, out test) || !Decimal.TryParse(Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, r), NumberStyles.Any, nfi, out test))
                    {
                        m.Result = IntPtr.Zero;
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            // An emptied field is refilled with the minimum, formatted to Decimals places; for
            // example, MinimumValue 0 and Decimals 2 give "0.00" (nfi: "." whatever the culture).
            if (this.Text == string.Empty && _useNumericMask)
            {
                // The assignment raises OnTextChanged again, but the text is then non-empty, so it
                // does not repeat.
                this.Text = _minValue.ToString("N" + this.Decimals.ToString(), nfi);
            }
            base.OnTextChanged(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            // Once the user leaves the box, the value is formatted to Decimals places and any value
            // below the minimum is replaced by the minimum.
            if (_useNumericMask && this.Text != string.Empty)
            {
                // For example, with MinimumValue 0 and Decimals 2, "-3" becomes "0.00" and
                // "1234.5" becomes "1 234.50"; parsing with nfi accepts the space group separator
                // written by an earlier pass.
                this.Text = Math.Max(decimal.Parse(this.Text, nfi), _minValue).ToString("N" + this.Decimals.ToString(), nfi);
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Counts digits after the separator by taking the remainder modulo 1 and dropping its
        /// leading "0.". Decimal keeps trailing zeros, so 12.50 gives "0.50" and returns 2, while a
        /// whole number gives "0" and returns 0.
        /// </summary>
        private int GetRemainderCount(decimal number)
        {
            Decimal remainder = Decimal.Remainder(number, 1);
            if (remainder.ToString().Length > 2)
            {
                return remainder.ToString().Substring(2).Length;
            }
            return 0;
        }


        /// <summary>
        /// Disposes the component container when one exists, before the base text box releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }


}
