/*
 * Turns the rich text box into a single-field input that draws its own border and placeholder,
 * aligns text vertically by moving the formatting rectangle, and can dock a delete button, an
 * on-screen keyboard button and an info label on its right edge. WndProc handles non-client sizing
 * and painting for the border, and redraws the placeholder after each WM_PAINT. Text changes,
 * focus entry and several property setters all lead into SetTextAlignment. It recomputes the
 * formatting rectangle from the line count, TextAlign and the widths of the right-side controls
 * present. A flag stops OnTextChanged from running while SetTextAlignment reselects text.
 */
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Forms;
using ControlLibrary2015.Properties;
using ControlLibrary2015.TextBoxes.Classes;
using ControlLibrary2015.WindowsApi;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Size = System.Drawing.Size;

namespace ControlLibrary2015.TextBoxes
{
    public class RichTextBoxEx : RichTextBox, ISupportInitialize
    {
        /// <summary>
        /// Created on first need by ShowDeleteButton and set back to null when UseDeleteButton is
        /// turned off, so null means the button is not in Controls.
        /// </summary>
        private VistaButton btnDelete;
        /// <summary>
        /// Same life cycle as btnDelete, driven by ShowKeyboardButton; it is null whenever the
        /// keyboard button is off, the box is read-only or it is disabled.
        /// </summary>
        private VistaButton btnKeyboard;
        /// <summary>
        /// True only between BeginInit and EndInit, the ISupportInitialize calls the designer emits
        /// around property setup.
        /// </summary>
        internal bool _initializing;
        private bool _useDeleteButton;
        /// <summary>
        /// Backing store for KeyboardSettings; stays null until the getter builds a default
        /// instance.
        /// </summary>
        private KeyboardSettings _keyboardSettings;

        #region PlaceHolder

        [DefaultValue("")]
        [Description("Textul care va fi afisat cand textbox - ul nu are text.")]

        public virtual string PlaceHolder
        {
            get { return _placeHolder; }
            set
            {
                _placeHolder = value;
                // Redraws at once so the new hint shows without waiting for the next WM_PAINT.
                DrawPlaceHolder();
            }
        }

        private string _placeHolder = "";

        #endregion

        #region Border

        /// <summary>
        /// Width of the inner line PaintBorderRect draws for FixedSingle; that line is skipped when
        /// this is zero or larger than _borderWidth.
        /// </summary>
        private int m_FixedSingleLineWidth = 1;


        /// <summary>
        /// Pen width of the outer border; AdjustForBorder shifts the client area by it, and
        /// PaintBorderRect draws nothing when it is zero.
        /// </summary>
        private int _borderWidth = 1;

        /// <summary>
        /// Client rectangle as computed in the last WM_NCCALCSIZE.
        /// </summary>
        private Rectangle _clientRectangle;




        /// <summary>
        /// With the default true, Enter moves focus instead of inserting a line break.
        /// </summary>
        private bool _useEnterAsTab = true;

        [DefaultValue(true)]

        public bool UseEnterAsTab
        {
            get { return _useEnterAsTab; }
            set { _useEnterAsTab = value; }
        }

        #endregion

        #region CustomInfo

        /// <summary>
        /// Hidden from serialization because the label is created by the initializer below and
        /// configured in code once its text is set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public Label CustomInfo { get; set; } = new Label();


        #endregion


        [DefaultValue(false)]

        public bool UseDeleteButton
        {
            get { return _useDeleteButton; }
            set
            {
                _useDeleteButton = value;
                ShowDeleteButton();
            }
        }

        /// <summary>
        /// Serialized as content so the designer writes the nested settings rather than a new
        /// instance; the ShouldSerialize and Reset methods below decide when.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]

        public KeyboardSettings KeyboardSettings
        {
            // Builds default settings bound to this control on first read, so the getter does not
            // return null, even after ResetKeyboardSettings.
            get
            {
                if (_keyboardSettings == null)
                {
                    _keyboardSettings = new KeyboardSettings(this);

                }

                return _keyboardSettings;
            }
            set
            {
                _keyboardSettings = value;
            }
        }

        /// <summary>
        /// The settings object decides for itself whether it differs from its defaults.
        /// </summary>
        public bool ShouldSerializeKeyboardSettings()
        {
            return KeyboardSettings.ShouldSerialize();
        }

        /// <summary>
        /// Setting null discards the current settings; the next read of KeyboardSettings creates a
        /// fresh default instance.
        /// </summary>
        public void ResetKeyboardSettings()
        {
            KeyboardSettings = null;
        }

        /// <summary>
        /// Silver is the default, matched by ShouldSerializePlaceHolderColor and
        /// ResetPlaceHolderColor below.
        /// </summary>
        public Color PlaceHolderColor { get; set; } = Color.Silver;
        public bool ShouldSerializePlaceHolderColor()
        {
            return PlaceHolderColor != Color.Silver;
        }

        public void ResetPlaceHolderColor()
        {
            PlaceHolderColor = Color.Silver;
        }

        /// <summary>
        /// Holds the controls docked on the right; the buttons and CustomInfo are added to and
        /// removed from it alongside Controls.
        /// </summary>
        public RichTextBoxExControlsCollection ExtraControls { get; set; }

        public Color BorderColor { get; set; } = Color.Silver;

        public RichTextBoxEx()
        {
            
            // Set through BorderStyleEx so the starting value matches
            // ShouldSerializeBorderStyleEx, which treats FixedSingle as the default.
            BorderStyleEx = BorderStyle.FixedSingle;
           

            // The info label appears only once its text is non-empty, through this handler.
            CustomInfo.TextChanged += CustomInfo_TextChanged;
            ExtraControls = new RichTextBoxExControlsCollection(this);
        }

        #region CustomInfo

        /// <summary>
        /// Adds CustomInfo docked right the first time its text is non-empty, and removes it again
        /// when the text is cleared.
        /// </summary>
        private void CustomInfo_TextChanged(object sender, EventArgs e)
        {
            if (CustomInfo.Text != "")
            {
                if (!Controls.Contains(CustomInfo))
                {
                    Controls.Add(CustomInfo);
                    ExtraControls.Add(CustomInfo);
                    // A minimum height equal to the client height keeps the label's centered text
                    // in the middle of the whole box.
                    CustomInfo.MinimumSize = new Size(0, ClientRectangle.Height);
                    CustomInfo.Padding = new Padding(0, 0, 0, 2);
                    CustomInfo.AutoSize = true;

                    CustomInfo.TextAlign = ContentAlignment.MiddleCenter;

                    CustomInfo.BackColor = Color.Transparent;
                    CustomInfo.BorderStyle = BorderStyle.None;
                    CustomInfo.Dock = DockStyle.Right;
                    CustomInfo.TextAlign = ContentAlignment.MiddleCenter;
                    CustomInfo.BringToFront();
                }
                // Re-run on every non-empty change so the formatting rectangle shrinks by the
                // label's current width.
                SetTextAlignment();
            }
            else
            {
                Controls.Remove(CustomInfo);
                ExtraControls.Remove(CustomInfo);
            }
        }


        #endregion

        #region Controls

        #region ShowDeleteButton

        /// <summary>
        /// Called from the UseDeleteButton setter and after each text change, so it both creates or
        /// removes the button and toggles its visibility by whether Text is empty.
        /// </summary>
        private void ShowDeleteButton()
        {
            if (!UseDeleteButton)
            {
                if (btnDelete != null)
                {
                    Controls.Remove(btnDelete);
                    ExtraControls.Remove(btnDelete);
                    btnDelete = null;
                }
                SetTextAlignment();
                return;
            }

            // The right margin is sent only when the button is created; later visibility changes
            // do not send it again.
            if (btnDelete == null)
            {
                btnDelete = new VistaButton();
                // Starts hidden; the check further down shows it only when there is text.
                btnDelete.Visible = false;
                btnDelete.Size = new Size(24, ClientSize.Height + 2);
                btnDelete.Dock = DockStyle.Right;
                btnDelete.ForeColor = Color.White;
                btnDelete.Text = "";
                btnDelete.Cursor = Cursors.Default;
                btnDelete.ImageSize = new Size(16, 16);
                btnDelete.ImageAlign = ContentAlignment.MiddleCenter;
                btnDelete.Image = Resources.stop;
                btnDelete.TabStop = false;
                btnDelete.LookAndFeel.PreventFocus = true;
                btnDelete.LookAndFeel.DrawBorder = EDrawBorder.False;
                btnDelete.LookAndFeel.DrawButtonColor = false;
                btnDelete.LookAndFeel.HoverColor = SystemColors.Control;


                Controls.Add(btnDelete);
                // EM_SETMARGINS with EC_RIGHTMARGIN reads the right margin in pixels from the high
                // word of lParam.
                int highOrderBits = btnDelete.Width;
                int lowOrderBits = 0;
                // Reserves room for both buttons when the keyboard button is already showing.
                if (KeyboardSettings.ShowKeyboardButton && btnKeyboard != null && btnKeyboard.Visible)
                {
                    highOrderBits += btnKeyboard.Width;
                }

                // Example: delete button 24 wide plus keyboard button 28 gives 52, so Lparam is 52
                // << 16 = 3407872, with a low word of 0.
                int Lparam = (highOrderBits << 16) | (lowOrderBits & 0xFFFF);

                WindowsApiFunctions.SendMessage(Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)Lparam);

                btnDelete.Click += btnDelete_Click;
            }

            ExtraControls.Add(btnDelete);
            // Visible only while there is text to clear.
            if (Text != "")
            {
                btnDelete.Visible = true;
            }
            else
            {
                btnDelete.Visible = false;
            }
            SetTextAlignment();

        }
        #endregion

        /// <summary>
        /// Adds, shows or removes the keyboard button; the button is removed whenever
        /// ShowKeyboardButton is off, or the box is read-only or disabled.
        /// </summary>
        internal void ShowKeyboardButton()
        {
            if (!KeyboardSettings.ShowKeyboardButton || ReadOnly || !Enabled)
            {
                Controls.Remove(btnKeyboard);
                ExtraControls.Remove(btnKeyboard);
                btnKeyboard = null;
                SetTextAlignment();
                return;
            }

            if (btnKeyboard == null)
            {
                btnKeyboard = new VistaButton();
                btnKeyboard.Visible = false;
                btnKeyboard.Size = new Size(28, ClientSize.Height + 2);
                btnKeyboard.Dock = DockStyle.Right;
                btnKeyboard.ForeColor = Color.White;
                btnKeyboard.Text = "";
                btnKeyboard.Cursor = Cursors.Default;
                btnKeyboard.ImageSize = new Size(24, 24);
                btnKeyboard.ImageAlign = ContentAlignment.MiddleCenter;
                btnKeyboard.SVGImage.ImageSize = new Size(24, 24);

                btnKeyboard.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG._7_1_Toolbar_Keyboard.svg";

                btnKeyboard.TabStop = false;
                btnKeyboard.LookAndFeel.PreventFocus = true;
                btnKeyboard.LookAndFeel.DrawBorder = EDrawBorder.False;
                btnKeyboard.LookAndFeel.DrawButtonColor = false;
                btnKeyboard.LookAndFeel.HoverColor = SystemColors.Control;

                Controls.Add(btnKeyboard);


                // Same right-margin encoding as in ShowDeleteButton: the keyboard width of 28,
                // plus 24 when the delete button is visible, shifted into the high word.
                int highOrderBits = btnKeyboard.Width;
                int lowOrderBits = 0;
                if (UseDeleteButton && btnDelete.Visible)
                {
                    highOrderBits += btnDelete.Width;
                }
                int Lparam = (highOrderBits << 16) | (lowOrderBits & 0xFFFF);

                WindowsApiFunctions.SendMessage(Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)Lparam);


                btnKeyboard.Click += btnKeyboard_Click;
            }
            ExtraControls.Add(btnKeyboard);
            btnKeyboard.Visible = true;
            SetTextAlignment();
        }



        /// <summary>
        /// Clearing Text raises OnTextChanged, which hides this button again through
        /// ShowDeleteButton.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Text = "";
        }

        /// <summary>
        /// Only this click passes forceShow as true; OnEnter calls without it.
        /// </summary>
        private void btnKeyboard_Click(object sender, EventArgs e)
        {
            ShowHideKeyboard(true);
        }
        #endregion

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            SetTextAlignment();
            if (SelectTextOnEnter)
            {
                SelectAll();
            }
            // Opens or closes the virtual keyboard on focus entry when the settings ask for it.
            if (KeyboardSettings.ShowKeyboardOnEnter)
            {
                ShowHideKeyboard();
            }

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (UseEnterAsTab && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true; // evitam submisia form-ului                
                // SendKeys queues a Tab keystroke, so focus moves to the next control in tab order
                // through normal form handling.
                SendKeys.Send("{Tab}");

            }
            else
            {
                base.OnKeyDown(e);
            }
        }


        /// <summary>
        /// Works as a toggle: it hides the shared keyboard form if it is showing, and otherwise
        /// opens it for this box with the configured layout and position.
        /// </summary>
        private void ShowHideKeyboard(bool forceShow = false)
        {
            if (Form_VirtualKeyboard.IsVisible())
            {
                Form_VirtualKeyboard.HideKeyboard(false);
            }
            else
            {
                Form_VirtualKeyboard.ShowKeyboard(this, KeyboardSettings.KeyboardFormat, KeyboardSettings.PreferredPosition, null, forceShow);

            }
        }

        /// <summary>
        /// Paints the hint straight onto the control's surface; WndProc calls it after each
        /// WM_PAINT so the native paint does not cover it.
        /// </summary>
        private void DrawPlaceHolder()
        {
            try
            {
                // Draws only when there is no text and a hint is set.
                if (Text.Length == 0 && !Functions.IsNullOrEmpty(PlaceHolder))
                {
                    using (Graphics g = CreateGraphics())
                    {
                        // The hint font is italic, 5 points smaller and never below 8: a 12-point
                        // font gives max(8, 7) = 8, and a 16-point font gives 11.
                        using (Font fontToUse = new System.Drawing.Font(Font.Name, Math.Max(8, Font.Size - 5), FontStyle.Italic))
                        {

                            // The width of one space in the hint font serves as the left and right
                            // inset of the hint area.
                            int Left = (int)g.MeasureString(" ", fontToUse).Width;
                            Rectangle rectangle = ClientRectangle;
                            rectangle.X += Left;
                            rectangle.Width -= 2 * Left;

                            // Fills the inset area with BackColor before drawing the hint text
                            // over it.
                            using (Brush brush = new SolidBrush(BackColor))
                            {
                                g.FillRectangle(brush, rectangle);
                            }

                            // Placement of the hint follows TextAlign through the format flags
                            // Functions builds.
                            TextRenderer.DrawText(g, PlaceHolder, fontToUse, rectangle, PlaceHolderColor, Functions.GetTextFormatFlags(TextAlign));

                        }
                    }
                }
            }
            catch { }

        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The new client rectangle must be written into lParam before the base handler
                // sees the message.
                case WindowsApiConstants.WM_NCCALCSIZE:
                    AdjustForBorder(ref m);
                    base.WndProc(ref m);
                    break;
                // The border is drawn after the base paints the non-client area, so that painting
                // does not overwrite it.
                case WindowsApiConstants.WM_NCPAINT:
                    base.WndProc(ref m);
                    PaintBorderRect();
                    break;
                // The placeholder is drawn after the base paint so it lands on top.
                case WindowsApiConstants.WM_PAINT:
                    base.WndProc(ref m);
                    DrawPlaceHolder();
                    break;
                default:

                    base.WndProc(ref m);
                    break;
            }
        }
        private void AdjustForBorder(ref Message m)
        {
            try
            {
                if (BorderStyle == BorderStyle.None)
                {
                    return;
                }
                // The shift is _borderWidth - borderSizeIntern: with the default width 1 and
                // FixedSingle that is 1 - 2 = -1, which enlarges the client rectangle by one pixel
                // on each side; with Fixed3D it is +1, which shrinks it.
                int borderSizeIntern = BorderStyle == BorderStyle.FixedSingle ? 2 : 0;

                // With wParam zero, lParam points to a single RECT.
                if (m.WParam == IntPtr.Zero)
                {
                    WindowsApiFunctions.Rect rect =
                      (WindowsApiFunctions.Rect)
                        Marshal.PtrToStructure(m.LParam, typeof(WindowsApiFunctions.Rect));
                    rect.Top += _borderWidth - borderSizeIntern;
                    rect.Bottom -= _borderWidth - borderSizeIntern;
                    rect.Left += _borderWidth - borderSizeIntern;
                    rect.Right -= _borderWidth - borderSizeIntern;
                    // Writes the adjusted rectangle back so Windows uses it as the client area.
                    Marshal.StructureToPtr(rect, m.LParam, false);

                    m.Result = IntPtr.Zero;
                    _clientRectangle = rect.ToRectangle();
                }
                else if (m.WParam == (IntPtr)1) // True
                {
                    // With wParam TRUE, lParam points to NCCALCSIZE_PARAMS, whose first rectangle
                    // holds the proposed client area; only that one is adjusted.
                    WindowsApiNotifications.NCCALCSIZE_PARAMS rectNC =
                      (WindowsApiNotifications.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam,
                        typeof(WindowsApiNotifications.NCCALCSIZE_PARAMS));
                    rectNC.rect0.Top += _borderWidth - borderSizeIntern;
                    rectNC.rect0.Bottom -= _borderWidth - borderSizeIntern;
                    rectNC.rect0.Left += _borderWidth - borderSizeIntern;
                    rectNC.rect0.Right -= _borderWidth - borderSizeIntern;
                    Marshal.StructureToPtr(rectNC, m.LParam, false);
                    _clientRectangle = rectNC.rect0.ToRectangle();

                    m.Result = IntPtr.Zero;
                }
            }
            catch { }


        }

        /// <summary>
        /// Hides the inherited property from the Properties window and from serialization;
        /// BorderStyleEx exposes the same value instead.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        public BorderStyle BorderStyleEx
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        private bool ShouldSerializeBorderStyleEx()
        {
            return BorderStyleEx != BorderStyle.FixedSingle;
        }
        private void ResetBorderStyleEx()
        {
            BorderStyleEx = BorderStyle.FixedSingle;
        }
        private bool ShouldSerializeBorderColor()
        {
            return BorderColor != Color.Silver;
        }

        /// <summary>
        /// Draws on the window DC, which covers the non-client area, after WM_NCPAINT and on every
        /// resize.
        /// </summary>
        private void PaintBorderRect()
        {
            try
            {
                if (BorderStyleEx == BorderStyle.None || _borderWidth == 0)
                {
                    return;
                }
                IntPtr hWnd = Handle;
                int borderWidth = _borderWidth;
                IntPtr hdc = WindowsApiFunctions.GetWindowDC(hWnd);

                using (Graphics graphics = Graphics.FromHdc(hdc))
                {
                    using (Pen pen = new Pen(BorderColor, borderWidth))
                    {
                        pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                        // With a 1-pixel pen, 1 is subtracted so the right and bottom edges fall
                        // at Width-1 and Height-1, inside the window.
                        var decFinal = borderWidth == 1 ? 1 : 0;
                        graphics.DrawRectangle(pen, new Rectangle(0, 0, Width - decFinal, Height - decFinal));
                        // Inner line: with the defaults (_borderWidth 1 and m_FixedSingleLineWidth
                        // 1), dec is 0 and rect2 equals the outer rectangle; with _borderWidth 3
                        // and a line width of 1 it sits 2 pixels in.
                        if (BorderStyleEx == BorderStyle.FixedSingle && borderWidth >= m_FixedSingleLineWidth && m_FixedSingleLineWidth > 0)
                        {
                            pen.Color = BorderColor;
                            pen.Width = m_FixedSingleLineWidth;
                            var dec = borderWidth - m_FixedSingleLineWidth;
                            decFinal = m_FixedSingleLineWidth == 1 ? 1 : 0;
                            Rectangle rect2 = new Rectangle(dec, dec, Width - dec - dec - decFinal, Height - dec - dec - decFinal);
                            graphics.DrawRectangle(pen, rect2);
                        }
                    }
                }
                // The DC from GetWindowDC is released after the Graphics wrapper is disposed.
                WindowsApiFunctions.ReleaseDC(hWnd, hdc);
            }
            catch
            {
            }

        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

           


        }

        /// <summary>
        /// Formatting rectangle captured once and reused by SetTextAlignment; OnResize zeroes its
        /// Bottom and Right so it is captured again at the new size.
        /// </summary>
        WindowsApiFunctions.Rect rectInicial;

        protected override void OnTextChanged(EventArgs e)
        {
            // Skips all handling while SetTextAlignment selects and reformats text, because that
            // method is itself called from here.
            if (_settingTextAlignment)
            {
                return;
            }


            base.OnTextChanged(e);
            DrawPlaceHolder();
            SetTextAlignment();
            ShowDeleteButton();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero Bottom or Right makes the next SetTextAlignment capture the formatting
            // rectangle again.
            rectInicial.Bottom = 0;
            rectInicial.Right = 0;
            PaintBorderRect();
        }

        internal bool _settingTextAlignment;
        /// <summary>
        /// Applies TextAlign in two steps: horizontal alignment as paragraph alignment of all the
        /// text, and vertical alignment by moving the top of the formatting rectangle with
        /// EM_SETRECT.
        /// </summary>
        internal void SetTextAlignment()
        {
            try
            {
                _settingTextAlignment = true;
                int selectionStart = SelectionStart;
                // Paragraph alignment applies to the selection, so all text is selected and
                // aligned, and then the caret goes back to its earlier position.
                SelectAll();

                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        SelectionAlignment = HorizontalAlignment.Left;

                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        SelectionAlignment = HorizontalAlignment.Center;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        SelectionAlignment = HorizontalAlignment.Right;
                        break;
                }

                DeselectAll();
                SelectionStart = selectionStart;

                WindowsApiFunctions.Rect rect = new WindowsApiFunctions.Rect();
                WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_GETRECT, 0, ref rect);

                // On the first call, or after a resize, the current formatting rectangle is taken
                // and its bottom-right corner is forced to the control size minus one.
                if (rectInicial.Bottom == 0 || rectInicial.Right == 0)
                {
                    WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_GETRECT, 0, ref rectInicial);
                    rectInicial.Bottom = Height - 1;
                    rectInicial.Right = Width - 1;
                }
                int nrLinii = GetLineCount(this);

                SizeF marimeText = new SizeF();
                marimeText = TextRenderer.MeasureText("T", Font);

                // Approximate text height is the line count times the height of "T"; for example,
                // 2 lines with a 15-pixel "T" give 30.
                int textHeight = (int)(marimeText.Height * nrLinii);

                // When the text is taller than the control, a vertical scroll bar is turned on and
                // the cached rectangle is used unchanged.
                if (textHeight > Height)
                {
                    ScrollBars = RichTextBoxScrollBars.Vertical;
                    rect = rectInicial;
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                            // nu facem nimc - asa e default
                            break;
                        case ContentAlignment.TopRight:
                            // nu facem nimc - asa e default
                            break;
                        case ContentAlignment.MiddleLeft:
                            break;
                        case ContentAlignment.MiddleCenter:
                            break;
                        case ContentAlignment.MiddleRight:
                            break;
                        case ContentAlignment.BottomLeft:
                            break;
                        case ContentAlignment.BottomCenter:
                            break;
                        case ContentAlignment.BottomRight:
                            break;
                    }
                }
                else
                {
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            ScrollBars = RichTextBoxScrollBars.None;
                            rect.Top = 0;
                            rect.Bottom = rectInicial.Bottom;

                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            ScrollBars = RichTextBoxScrollBars.None;
                            // Example: with Height 40 and textHeight 30, Top = (40 - 30) / 2 - 1 =
                            // 4.
                            rect.Top = (Height - textHeight) / 2;
                            rect.Top -= 1;
                            rect.Bottom = rectInicial.Bottom;

                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            ScrollBars = RichTextBoxScrollBars.None;
                            // Example: with rectInicial.Bottom 39 (Height 40 minus 1) and
                            // textHeight 30, Top = 39 - 30 - 2 = 7.
                            rect.Top = rectInicial.Bottom - textHeight;
                            rect.Top -= 2;
                            rect.Bottom = rectInicial.Bottom;

                            break;
                    }
                    rect.Left = 5;
                    // The right edge leaves 5 pixels plus the width of each right-docked button in
                    // use; for example, Width 200 with only the delete button gives 199 - 5 - 24 =
                    // 170.
                    rect.Right = rectInicial.Right - 5 - (!UseDeleteButton ? 0 : btnDelete.Width) - (KeyboardSettings.ShowKeyboardButton && btnKeyboard != null ? btnKeyboard.Width : 0);
                    // When the info label is shown, its width comes off the right edge as well.
                    if (CustomInfo.Text != "")
                    {
                        rect.Right -= CustomInfo.Width;
                    }
                }

                // Applied in both branches; the flag is cleared afterwards so later text changes
                // are handled again.
                WindowsApiFunctions.SendMessageRefRect(this.Handle, WindowsApiConstants.EM_SETRECT, 0, ref rect);
                _settingTextAlignment = false;
            }
            catch(Exception ex)
            {
                // On failure the error is logged and the flag is still cleared, so OnTextChanged
                // does not stay suppressed.
                Functions.AddToLogAsync("Eroare RichTextBoxEx.SetTextAlignment: " + Functions.GetFullErrorMessage(ex, true));
                _settingTextAlignment = false;

            }
        }

        /// <summary>
        /// The default is MiddleLeft; the setter applies a new alignment at once.
        /// </summary>
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
        [DefaultValue(ContentAlignment.MiddleLeft)]
        [Localizable(true)]
        [Category("Proprietatile mele")]
        [Description("Alinierea textului")]

        public ContentAlignment TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                _textAlign = value;
                SetTextAlignment();
            }
        }

        private int GetLineCount(TextBoxBase txt)
        {

            return WindowsApiFunctions.SendMessage(txt.Handle, WindowsApiConstants.EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Applied only in OnKeyPress below.
        /// </summary>
        [DefaultValue(CharacterCasing.Normal)]
        public CharacterCasing CharacterCasing { get; set; }
        public bool ShouldSerializeCharacterCasing()
        {
            return CharacterCasing != CharacterCasing.Normal;
        }

        /// <summary>
        /// Converts each typed character before the base handler inserts it; text set from code is
        /// left as it is.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {


            switch (CharacterCasing)
            {
                case CharacterCasing.Upper:
                    e.KeyChar = Char.ToUpper(e.KeyChar);
                    break;
                case CharacterCasing.Lower:
                    e.KeyChar = Char.ToLower(e.KeyChar);
                    break;
                case CharacterCasing.Normal:
                    break;
            }
            base.OnKeyPress(e);
        }
        /// <summary>
        /// When true, all text is selected on focus entry and on every mouse click.
        /// </summary>
        [DefaultValue(false)]
        public bool SelectTextOnEnter { get; set; }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SelectTextOnEnter)
            {
                SelectAll();
            }
        }


        /// <summary>
        /// _initializing is true only between this call and EndInit.
        /// </summary>
        public virtual void BeginInit()
        {
            _initializing = true;
        }

        public virtual void EndInit()
        {
            _initializing = false;
        }


    }
}
