/*
 * A progress bar built on Label that paints itself. OnPaint draws the border, then a row of
 * fixed-width blocks covering the share Value/Maximum of the inner width, then the percentage as
 * outlined text on top. Appearance setters write into shared brushes, a pen and fields, then call
 * Invalidate so the next OnPaint picks up the change. GetBorderOffSet gives the inset that both
 * the bar drawing and GetTextRectangle use. When Marquee is on, a timer moves a single block
 * across the control and repaints it instead of drawing the proportional fill. Label members that
 * don't apply here are re-declared read-only and hidden from the designer and the editor.
 */
using ControlLibrary2015.Extensions.Font;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlLibrary2015.ProgressBars
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(ProgressBar))]
    [Designer(typeof(ProgressBarEx_ControlDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    public class ProgressBarEx : Label
    {
        #region Variable
        /// <summary>
        /// Upper clamps for BlockWidth and BlockSpaceWidth; their setters pull larger values down
        /// to these.
        /// </summary>
        private const int MAX_BAR_WIDTH = 100, MAX_BAR_SPACE_WIDTH = 10;
        /// <summary>
        /// Kept between 0 and _maximum by the Value and Maximum setters.
        /// </summary>
        private float _value;
        /// <summary>
        /// _maximum never drops below 1, so PercentCompleted and DrawProgressBar always divide by a
        /// nonzero value.
        /// </summary>
        private int _maximum = 100, _blockWidth = 6, _blockSpaceWidth = 1;
        private bool _showPercent = true;
        /// <summary>
        /// The constructor parses this string for the initial font, and the Font property's
        /// DefaultValue uses the same string. As a result, the designer treats the initial font as
        /// the default.
        /// </summary>
        private const string DEFAULT_FONT = "Arial, 12pt, style=Bold";
        private BorderStyle _borderStyle;
        private Color _borderColor = Color.Black;
        /// <summary>
        /// Drawing objects shared across paints and kept in sync by the FillColor, ForeColor and
        /// BackColor setters; Dispose releases them.
        /// </summary>
        private SolidBrush _fillBrush, _textBrush;
        private Pen _penText;
        /// <summary>
        /// Percentage string from the most recent paint, returned by the hidden Text property.
        /// </summary>
        private string _text = string.Empty;
        private Timer _timer;
        private Label label;
        private bool _marguee;
        /// <summary>
        /// Horizontal pixel position of the marquee block, moved 3 pixels per timer tick.
        /// </summary>
        private float _left;
        /// <summary>
        /// Marquee timer interval in milliseconds.
        /// </summary>
        private int _margueeSpeed = 25;
        #endregion Variable
        /// <summary>
        /// The brushes and pen are created before any property is set, because the BackColor,
        /// FillColor and ForeColor setters write into them. Each starts from the current color, so
        /// if a setter finds its value unchanged and skips the update, the drawing object still
        /// matches.
        /// </summary>
        public ProgressBarEx()
        {
            _fillBrush = new SolidBrush(Color.Coral);
            _textBrush = new SolidBrush(ForeColor);
            _penText = new Pen(BackColor, 3f)
            {
                LineJoin = LineJoin.Round
            };
            // Set on the base directly, because the AutoSize property below is re-declared without
            // a setter.
            base.AutoSize = false;
            BackColor = Color.White;
            FillColor = Color.ForestGreen;
            ForeColor = Color.Black;
            Font = FontExtensions.FontConverter.FromString(DEFAULT_FONT);
            TextAlign = ContentAlignment.MiddleCenter;
        }
        /// <summary>
        /// Releases the timer, brushes and pen whatever the value of disposing. The base call sits
        /// in finally so it runs even if one of these throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                _timer?.Dispose();
                _fillBrush.Dispose();
                _textBrush.Dispose();
                _penText.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #region Property.

        #region AppearanceProperty.
        [Category("Appearance")]
        [Description("Border style.")]
        [DefaultValue(typeof(BorderStyle), "Flat")]
        public BorderStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// The background color also serves as the outline color of the percentage text, so the pen
        /// follows every change.
        /// </summary>
        [Category("Appearance")]
        [Description("Progress bar background color.")]
        [DefaultValue(typeof(Color), "White")]
        public new Color BackColor
        {
            get => base.BackColor;
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    _penText.Color = value;
                    Invalidate();
                }
            }
        }
        [Category("Appearance")]
        [Description("Progress bar border color.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Setting true stops and disposes any existing timer, then starts a new one at
        /// MargueeSpeed, so only one Tick handler keeps firing. Setting false stops and disposes
        /// the timer. DoubleBuffered is turned on to limit flicker from the frequent repaints.
        /// Exceptions thrown inside the try are caught and discarded, after the flag has already
        /// been stored.
        /// </summary>
        public bool Marquee
        {
            get => _marguee;
            set
            {
                _marguee = value;
                try
                {
                    if (_marguee)
                    {
                        DoubleBuffered = true;
                        label = new Label
                        {
                            AutoSize = false
                        };
                        _timer?.Stop();
                        _timer?.Dispose();
                        _timer = new Timer
                        {
                            Interval = _margueeSpeed
                        };
                        _timer.Tick += _timer_Tick;
                        _timer.Start();
                    }
                    else
                    {
                        _timer?.Stop();
                        _timer?.Dispose();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// The value is stored for the next time Marquee is turned on and, while it is on, applied
        /// to the running timer. The Windows Forms timer throws on intervals below 1.
        /// </summary>
        public int MargueeSpeed
        {
            get => _margueeSpeed;
            set
            {
                _margueeSpeed = value;
                if (Marquee)
                {
                    _timer.Interval = value;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread once per interval. Without RightToLeft the block moves 3 pixels
        /// left and, once below -BlockWidth, reappears at Width. With RightToLeft.Yes it moves
        /// right and wraps from past Width back to -BlockWidth. Example: with BlockWidth 6, a block
        /// moving left from 100 reaches -8 after 36 ticks and wraps.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (RightToLeft == RightToLeft.Yes)
            {
                _left += 3;
                if (_left > Width)
                {
                    _left = -_blockWidth;
                }
            }
            else
            {
                _left -= 3;
                if (_left < -_blockWidth)
                {
                    _left = Width;
                }
            }
            Invalidate();
        }

        [Category("Appearance")]
        [Description("Progress bar fill color.")]
        [DefaultValue(typeof(Color), "ForestGreen")]
        public Color FillColor
        {
            get => _fillBrush.Color;
            set
            {
                if (_fillBrush.Color != value)
                {
                    _fillBrush.Color = value;
                    Invalidate();
                }
            }
        }
        [Category("Appearance")]
        [Description("Progress bar text color.")]
        [DefaultValue(typeof(Color), "Black")]
        public new Color ForeColor
        {
            get => base.ForeColor;
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    _textBrush.Color = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Clamped to 1..MAX_BAR_WIDTH, so setting 0 stores 1 and setting 250 stores 100. The
        /// comparison uses the raw value, so a setting that clamps to the current width still
        /// invalidates.
        /// </summary>
        [Category("Appearance")]
        [Description("Small bar width.")]
        [DefaultValue(6)]
        public int BlockWidth
        {
            get => _blockWidth;
            set
            {
                if (_blockWidth != value)
                {
                    if (value < 1)
                    {
                        _blockWidth = 1;
                    }
                    else if (value > MAX_BAR_WIDTH)
                    {
                        _blockWidth = MAX_BAR_WIDTH;
                    }
                    else
                    {
                        _blockWidth = value;
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Clamped to 0..MAX_BAR_SPACE_WIDTH; at 0 the blocks touch and the bar looks continuous.
        /// </summary>
        [Category("Appearance")]
        [Description("Space between two blocks (smooth when 0).\r\nBetween 0 and 10")]
        [DefaultValue(1)]
        public int BlockSpaceWidth
        {
            get => _blockSpaceWidth;
            set
            {
                if (_blockSpaceWidth != value)
                {
                    if (value < 0)
                    {
                        _blockSpaceWidth = 0;
                    }
                    else if (value > MAX_BAR_SPACE_WIDTH)
                    {
                        _blockSpaceWidth = MAX_BAR_SPACE_WIDTH;
                    }
                    else
                    {
                        _blockSpaceWidth = value;
                    }
                    Invalidate();
                }
            }
        }
        [Category("Appearance")]
        [Description("Show percent text or not.")]
        [DefaultValue(true)]
        public bool ShowPercent
        {
            get => _showPercent;
            set
            {
                if (_showPercent != value)
                {
                    _showPercent = value;
                    Invalidate();
                }
            }
        }
        [DefaultValue(typeof(Font), DEFAULT_FONT)]
        public new Font Font { get => base.Font; set => base.Font = value; }


        #endregion AppearanceProperty.
        #region BehaviorProperty.        
        /// <summary>
        /// Values below 1 become 1, and a current value above the new maximum is lowered to it.
        /// Example: with Value 80, setting Maximum to 50 leaves Value at 50. Unlike Value, this
        /// only invalidates and waits for a normal repaint.
        /// </summary>
        [Category("Appearance")]
        [Description("Progress bar maximum value.")]
        [DefaultValue(100)]
        public int Maximum
        {
            get => _maximum;
            set
            {
                if (_maximum != value)
                {
                    if (value < 1)
                    {
                        _maximum = 1;
                    }
                    else
                    {
                        _maximum = value;
                    }

                    if (_maximum < _value)
                    {
                        _value = _maximum;
                    }

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Clearing sf makes TextStringFormat rebuild the cached format with the new alignment on
        /// its next read.
        /// </summary>
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public override ContentAlignment TextAlign
        {
            get => base.TextAlign;
            set
            {
                base.TextAlign = value;
                sf = null;
            }
        }

        /// <summary>
        /// Input is clamped to 0..Maximum. Calling Update after Invalidate forces the repaint to
        /// happen at once, so the bar advances even while the caller keeps the UI thread busy in a
        /// loop.
        /// </summary>
        [Category("Appearance")]
        [Description("Progress bar current value.")]
        [DefaultValue(0)]
        public float Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                if (value < 0f)
                {
                    _value = 0;
                }
                else if (value > _maximum)
                {
                    _value = _maximum;
                }
                else
                {
                    _value = value;
                }
                Invalidate();
                Update();
            }
        }


        /// <summary>
        /// The percent format multiplies the ratio by 100 and rounds to whole numbers: Value 1 of 3
        /// gives 33%, and Value 50 of 200 gives 25%.
        /// </summary>
        public string PercentCompleted => (_value / _maximum).ToString("##0%");

        #endregion BehaviorProperty.

        #region Hidden.

        /// <summary>
        /// Inherited Label members re-declared with getters only and hidden from the property grid
        /// and IntelliSense, so they can't be set through a reference of this type.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new bool AutoSize { get => base.AutoSize; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool AutoEllipsis { get => base.AutoEllipsis; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool CausesValidation { get => base.CausesValidation; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool AllowDrop { get => base.AllowDrop; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ImeMode ImeMode { get => base.ImeMode; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool TabStop { get => base.TabStop; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool UseCompatibleTextRendering { get => base.UseCompatibleTextRendering; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool UseMnemonic { get => base.UseMnemonic; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new FlatStyle FlatStyle { get => base.FlatStyle; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new Image Image { get => base.Image; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ContentAlignment ImageAlign { get => base.ImageAlign; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int ImageIndex { get => base.ImageIndex; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string ImageKey { get => base.ImageKey; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ImageList ImageList { get => base.ImageList; }

        /// <summary>
        /// Returns the string DrawText last produced, not the Label text. It is empty before the
        /// first paint and when ShowPercent is off.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new string Text { get => _text; }

        #endregion

        #endregion Property.
        #region PaintControl.
        /// <summary>
        /// Text is painted after the blocks so it sits on top of the fill.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawProgressBarBorder(e.Graphics);
            DrawProgressBar(e.Graphics);
            DrawText(e.Graphics);
            base.OnPaint(e);
        }
        /// <summary>
        /// Recomputes the string from Value on every paint. When the control is disabled, it draws
        /// the grayed string against the parent's background color and returns. Otherwise the text
        /// becomes a path, stroked with the 3-pixel background-colored pen and then filled. This
        /// leaves a halo of about 1.5 pixels between the glyphs and the blocks behind them; round
        /// joins keep sharp glyph corners from spiking.
        /// </summary>
        private void DrawText(Graphics g)
        {
            if (_showPercent)
            {
                _text = PercentCompleted;
            }
            else
            {
                _text = string.Empty;
            }
            if (Text == null)
            {
                return;
            }

            Rectangle rectangle = GetTextRectangle();

            if (!Enabled)
            {
                ControlPaint.DrawStringDisabled(g, Text, Font, Parent.BackColor, rectangle, TextStringFormat);
                return;
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            GraphicsPath path = new GraphicsPath();
            // AddString takes an em size, so Font.Size first goes through Functions.PointToEm. The
            // rectangle and the cached format place the path inside the padded text area.
            path.AddString(Text, Font.FontFamily, (int)Font.Style, Functions.PointToEm(g, Font.Size), rectangle, TextStringFormat);

            g.DrawPath(_penText, path);
            g.FillPath(_textBrush, path);
            path.Dispose();
            g.RotateTransform(0f);
        }
        /// <summary>
        /// Draws inside the border inset. In marquee mode the control is cleared to BackColor and
        /// only the moving block is filled.
        /// </summary>
        private void DrawProgressBar(Graphics g)
        {
            int margin = GetBorderOffSet();

            int top = ClientRectangle.Top + margin;
            int height = ClientRectangle.Height - margin * 2;
            if (Marquee)
            {
                g.Clear(BackColor);
                g.FillRectangle(_fillBrush, _left, top, _blockWidth, height);
                return;
            }


            // Worked example: Width 206 with a Flat border gives margin 2 and an inner width of
            // 202. At 50%, filledWidth is 101 and blockPitch is 7. The loop below draws 14 blocks,
            // leaving left at 100.
            float fraction = (float)_value / _maximum;
            int filledWidth = (int)((ClientRectangle.Width - margin * 2) * fraction);
            float blockPitch = _blockWidth + _blockSpaceWidth;
            // blockPitch is a float, so this division isn't truncated and fillLimit stays at
            // filledWidth apart from float rounding; the loop then fits only whole pitches below
            // it.
            float fillLimit = filledWidth / blockPitch * blockPitch;

            // Near completion the limit is raised by the remaining gap divided by the pitch.
            // Example: Width 206, Flat border, Value 199 of 200 gives filledWidth 200 and a gap of
            // 2, so fillLimit becomes about 200.29.
            if (fraction > 0.99f)
            {
                if (ClientRectangle.Width - margin * 2 - fillLimit > 0f)
                {
                    fillLimit += (ClientRectangle.Width - margin * 2 - fillLimit) / blockPitch;
                }
            }
            float left = ClientRectangle.Left + margin;
            float blockEnd = blockPitch;
            // Each pass draws one block whose pitch ends at or before fillLimit; the gap after a
            // block is part of its pitch.
            while (blockEnd <= fillLimit)
            {
                g.FillRectangle(_fillBrush, left, top, _blockWidth, height);
                left += blockPitch;
                blockEnd += blockPitch;
            }
            // tailWidth is what remains of the inner width after the last block. When it is
            // positive but narrower than one pitch, it is filled so the bar reaches the right
            // edge. Example: at 100% with inner width 202 and pitch 7, 28 blocks leave left at
            // 198, and a 6-pixel tail is filled.
            float tailWidth = ClientRectangle.Width - left - margin;

            if (tailWidth > 0f && tailWidth < blockPitch)
            {
                g.FillRectangle(_fillBrush, left, top, tailWidth, height);
            }
        }
        /// <summary>
        /// Styles other than Flat and Single draw no border; GetBorderOffSet gives the matching
        /// inset for the bar and text layout.
        /// </summary>
        private void DrawProgressBarBorder(Graphics g)
        {
            switch (_borderStyle)
            {
                case BorderStyle.Flat:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Flat);
                    break;
                case BorderStyle.Single:
                    ControlPaint.DrawBorder(g, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
                    break;
            }
        }

        /// <summary>
        /// Moves the client rectangle in by the border inset on the left and top but subtracts it
        /// only once from width and height, then applies Padding on all sides. Example: a 206x30
        /// client area with a Flat border and no padding gives (2, 2, 204, 28).
        /// </summary>
        public Rectangle GetTextRectangle()
        {
            Rectangle r = ClientRectangle;
            int margin = GetBorderOffSet();

            r.X += margin;
            r.Y += margin;
            r.Width -= margin;
            r.Height -= margin;

            r.Offset(Padding.Left, Padding.Top);
            r.Width -= (Padding.Left + Padding.Right);
            r.Height -= (Padding.Top + Padding.Bottom);
            return r;
        }
        #endregion PaintControl.

        #region static

        /// <summary>
        /// Cached format, built lazily by TextStringFormat and cleared by the TextAlign setter.
        /// </summary>
        private StringFormat sf;

        /// <summary>
        /// Long text is cut with an ellipsis, LineLimit shows only whole lines, and FitBlackBox
        /// lets parts of glyphs overhang the layout rectangle.
        /// </summary>
        [Browsable(false)]
        public StringFormat TextStringFormat
        {
            get
            {
                if (sf == null)
                {
                    sf = Functions.GetStringFormatAlignment(TextAlign);
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit;
                }
                return sf;
            }
        }
        /// <summary>
        /// Pixel inset between the control edge and the bar for each border style; any value other
        /// than the three listed gets 1.
        /// </summary>
        private int GetBorderOffSet()
        {
            switch (_borderStyle)
            {
                case BorderStyle.Flat:
                    return 2;
                case BorderStyle.Single:
                    return 1;
                case BorderStyle.None:
                    return 0;
                default:
                    return 1;
            }
        }
        #endregion static
    }

}
