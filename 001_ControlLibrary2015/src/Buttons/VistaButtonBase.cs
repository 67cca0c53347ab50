/*
 * Paints a WinForms button itself: a face in hover and pressed states, a border, an image that is
 * either a bitmap or rendered from an SVG, an extra text layer and the main text. It also
 * implements IButtonControl so a click can set the parent form's DialogResult. Property setters
 * store a field and call Invalidate, and the Paint handler draws the layers in a fixed order,
 * reading shared state such as mButtonState and the cached _tf and _sf formats. Mouse and key
 * handlers move mButtonState between None, Hover and Pressed, and a Space or Return release
 * reaches PerformClick through OnMouseUp and the calledbykey flag. Appearance values come from
 * GetLookAndFeel, which falls back to DEFAULT_VALUES when nothing has been set, and each resize
 * rebuilds the control's Region from the same path used for the border.
 */
using System;
using System.Windows.Forms;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Buttons.Classes;
using System.Drawing;
using ControlLibrary2015.SVG;
using System.Drawing.Drawing2D;
using ControlLibrary2015.TabControls.CustomUserControl;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// ToolboxItem(false) keeps this class off the designer toolbox. The Designer attribute gives
    /// it its own design-time behaviour.
    /// </summary>
    [DefaultEvent("Click"), DefaultProperty("Text"), Designer(typeof(ControlDesigner_VistaButton))]
    [ToolboxItem(false)]
    public class VistaButtonBase : UserControl, IButtonControl
    {
        /// <summary>
        /// Set by VistaButton_KeyUp just before it calls OnMouseUp, so that only a keyboard release
        /// reaches PerformClick there. OnMouseUp clears it again after the click.
        /// </summary>
        private bool calledbykey = false;

        /// <summary>
        /// Color.Empty means "not set yet". The ForeColor getter then copies DefaultForeColor into
        /// this field on its first read.
        /// </summary>
        private Color _foreColor = Color.Empty;
        /// <summary>
        /// While this is Color.Empty, DefaultForeColor answers with
        /// DEFAULT_VALUES.DefaultButtonLook.ForeColor.
        /// </summary>
        private Color _defaultForeColor = Color.Empty;

        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        private TextImageRelation _textImageRelation = TextImageRelation.TextAboveImage;

        /// <summary>
        /// Current interaction state. The mouse and key handlers write it, and DrawBackground,
        /// DrawButtonBorder, DrawHover, GetButtonColor and GetAlpha read it.
        /// </summary>
        internal State mButtonState;
        /// <summary>
        /// Selects which alpha GetAlpha returns.
        /// </summary>
        private PaintState paintState;

        private bool _useMenmonic = true;

        private TextCustom _textCustom;
        private TextGlow _textGlow;

        /// <summary>
        /// Container that Dispose disposes when it is not null.
        /// </summary>
        private System.ComponentModel.Container components;

        private string _text;
        /// <summary>
        /// Flags for the GDI TextRenderer path in DrawText. They are recomputed from the alignment
        /// and mnemonic settings whenever those change.
        /// </summary>
        private TextFormatFlags _tf;
        /// <summary>
        /// Format for the GDI+ paths, which are the glow text and the disabled text. It also
        /// encodes TextDirection, so the TextDirection setter rebuilds it.
        /// </summary>
        private StringFormat _sf;

        private TextDirection _textDirection = TextDirection.Horizontal;

        /// <summary>
        /// Lazily copied from DefaultSVGImage on first read of SVGImage. A non-empty SVGPath on it
        /// makes the SVG take over from _image.
        /// </summary>
        private SVGImageButton _svgImage;
        private SVGImageButton _defaultSVGImage;

        private Image _image;
        private Color _imageTransparentColor = Color.Transparent;
        private ContentAlignment mImageAlign = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Used only while SVGImage has no SVGPath. With a path, ImageSize reads and writes
        /// SVGImage.ImageSize instead.
        /// </summary>
        private Size _imageSize = new Size(24, 24);
        private Image _backGroundImage;

        /// <summary>
        /// Lazily copied from DefaultLookAndFeel by the LookAndFeel getter, which also points its
        /// Button back at this control.
        /// </summary>
        private Classes.LookAndFeel _lookAndFeel;
        /// <summary>
        /// While null, DefaultLookAndFeel answers with
        /// DEFAULT_VALUES.DefaultButtonLook.LookAndFeel.
        /// </summary>
        private Classes.LookAndFeel _defaultLookAndFeel;
        /// <summary>
        /// Holds the last value the form passed to NotifyDefault.
        /// </summary>
        bool isDefault = false;

        /// <summary>
        /// Set through the validating DialogResult setter. OnClick copies it to ParentForm on a
        /// left click.
        /// </summary>
        private DialogResult _dialogResult;

        /// <summary>
        /// The usedForDefaultValues argument is kept in UsedForDefaultValues. AllPaintingInWmPaint,
        /// DoubleBuffer and UserPaint make the control paint every pixel itself into a back buffer.
        /// ResizeRedraw repaints the whole face on resize.
        /// </summary>
        public VistaButtonBase(bool usedForDefaultValues = false)
        {
            this.UsedForDefaultValues = usedForDefaultValues;

            SuspendLayout();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            // Must be set before the BackColor = Color.Transparent assignment below. Without it,
            // Control.BackColor rejects a transparent color with an ArgumentException.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            // Every painting and state handler is attached here, to the control's own events.
            Paint += VistaButton_Paint;

            GotFocus += VistaButtonBase_GotFocus;
            KeyDown += VistaButton_KeyDown;
            KeyUp += VistaButton_KeyUp;
            LostFocus += VistaButtonBase_LostFocus;
            MouseEnter += VistaButton_MouseEnter;
            MouseLeave += VistaButton_MouseLeave;
            Resize += VistaButton_Resize;

            ResumeLayout(false);

            // These values match DefaultSize and the ShouldSerializePadding, ResetPadding,
            // ShouldSerializeMargin and ResetMargin pairs below. Changing one side requires
            // changing the other, or the designer will write these defaults into generated code.
            Size = new Size(75, 26);
            BackColor = Color.Transparent;
            Padding = new Padding(2);
            Margin = new Padding(1);
            Font = DEFAULT_VALUES.DEFAULT_FONT_BUTTON;

            // Builds the initial formats from the field initialisers: MiddleCenter, mnemonics on,
            // horizontal text. This is a virtual call from the constructor, so a derived override
            // runs before the derived constructor body.
            _tf = GetTextFormatFlags();
            _sf = Functions.GetStringFormatAlignment(TextAlign, UseMnemonic, TextDirection, true);
        }
        /// <summary>
        /// Only the constructor calls this method. The TextAlign and UseMnemonic setters call
        /// Functions.GetTextFormatFlagsCustom directly, so an override shapes only the initial _tf.
        /// </summary>
        public virtual TextFormatFlags GetTextFormatFlags()
        {
            return Functions.GetTextFormatFlagsCustom(TextAlign, UseMnemonic);
        }
        /// <summary>
        /// Shared PropertyChanged handler for the lazily created TextCustom and TextGlow objects.
        /// Any change to them repaints the button.
        /// </summary>
        private void propertyChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// Attaches the same handlers that the constructor attaches. Running both would attach each
        /// handler twice, so every event would fire its handler twice.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "VistaButtonBase";
            Size = new Size(75, 26);
            GotFocus += VistaButtonBase_GotFocus;
            KeyDown += VistaButton_KeyDown;
            KeyUp += VistaButton_KeyUp;
            LostFocus += VistaButtonBase_LostFocus;
            MouseEnter += VistaButton_MouseEnter;
            MouseLeave += VistaButton_MouseLeave;
            Resize += VistaButton_Resize;
            ResumeLayout(false);
        }

        /// <summary>
        /// Same 75x26 size that the constructor assigns.
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                return new System.Drawing.Size(75, 26);
            }
        }
        /// <summary>
        /// Disposes the components container only when called from Dispose(), not from the
        /// finalizer, then lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set only from the constructor argument.
        /// </summary>
        internal bool UsedForDefaultValues { get; set; }
        #region Text and Font
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Category("Appearance"),
        Description("The text that is displayed on the button."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true),
        SettingsBindable(true),
        Bindable(true),
        DefaultValue(null)]
        public override string Text
        {
            // Never returns null, even though _text may be null. DrawText checks this property for
            // emptiness and then draws _text itself.
            get { return _text ?? string.Empty; }
            set
            {
                // There is no equality check, so every assignment repaints and raises TextChanged,
                // even when the value is the same.
                _text = value;
                Invalidate();
                OnTextChanged(new EventArgs());
            }
        }
        /// <summary>
        /// Hides Control.TextChanged. OnTextChanged below raises only this event and does not call
        /// the base method, so handlers added through a Control-typed reference are not raised by
        /// this path.
        /// </summary>
        [Browsable(true)]
        public new event EventHandler TextChanged;
        protected override void OnTextChanged(EventArgs e)
        {
            this.TextChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Lazily created on first read and wired to propertyChanged, so edits to its members
        /// repaint the button. The setter stores the instance and repaints.
        /// </summary>
        [Description("Text suplimentar ce poate aparea pe buton."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        RefreshProperties(RefreshProperties.All),
        AmbientValue(null)]
        public TextCustom TextCustom
        {
            get
            {
                if (_textCustom == null)
                {
                    _textCustom = new TextCustom();
                    _textCustom.PropertyChanged += new EventHandler(propertyChanged);
                }
                return _textCustom;
            }
            set
            {
                _textCustom = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The designer calls ShouldSerializeX methods to decide whether to write a property into
        /// generated code. Reading TextCustom here creates the instance if it does not exist yet.
        /// </summary>
        public bool ShouldSerializeTextCustom()
        {
            return TextCustom.ShouldSerializeInstance();
        }

        /// <summary>
        /// ShouldSerializeFont and ResetFont compare with and restore DEFAULT_VALUES.DEFAULT_FONT.
        /// The constructor assigns DEFAULT_VALUES.DEFAULT_FONT_BUTTON.
        /// </summary>
        [Category("Appearance"),
        DefaultValue(typeof(Font), "Arial, 8pt, style=Regular"),
        Description("The font with which the text is drawn.")]
        public new Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
            }
        }
        public bool ShouldSerializeFont()
        {
            return (Font != DEFAULT_VALUES.DEFAULT_FONT);
        }

        public new void ResetFont()
        {
            Font = DEFAULT_VALUES.DEFAULT_FONT;
        }
        #endregion
        /// <summary>
        /// After the first read, _foreColor holds a copy, so later changes to DefaultForeColor no
        /// longer reach ForeColor. Assigning Color.Empty clears the field, and the next read copies
        /// the default again.
        /// </summary>
        [AmbientValue(typeof(Color), "Empty"), Category("Appearance"), Description("The color with which the text is drawn.")]
        public override Color ForeColor
        {
            get
            {
                if (_foreColor == Color.Empty)
                {
                    _foreColor = Functions.Copy(DefaultForeColor);
                }
                return _foreColor;
            }
            set
            {
                if (_foreColor != value)
                {
                    _foreColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Compares the current color with the default. Reading ForeColor here fills the lazy field
        /// as a side effect.
        /// </summary>
        public bool ShouldSerializeForeColor()
        {
            return ForeColor != DefaultForeColor;
        }

        /// <summary>
        /// Hidden from the property grid and from serialization. It only supplies the value that
        /// ForeColor starts from.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public Color DefaultForeColor
        {
            get
            {
                if (_defaultForeColor == Color.Empty)
                {
                    return DEFAULT_VALUES.DefaultButtonLook.ForeColor;
                }
                else return _defaultForeColor;
            }
            set
            {
                _defaultForeColor = value;
            }
        }
        /// <summary>
        /// Changing the alignment rebuilds both _tf and _sf, so both the TextRenderer path and the
        /// GDI+ path follow it.
        /// </summary>
        [Description("The alignment of the button text that is displayed on the control."), Category("Appearance"),
        DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                _tf = Functions.GetTextFormatFlagsCustom(_textAlign, UseMnemonic);
                _sf = Functions.GetStringFormatAlignment(_textAlign, UseMnemonic, TextDirection, true);
                Invalidate();
            }
        }
        /// <summary>
        /// Only _sf is rebuilt, because direction is applied only through the GDI+ StringFormat
        /// paths.
        /// </summary>
        [Description("The direction of text that is displayed on the control."), Category("Appearance"),
        DefaultValue(typeof(TextDirection), "Horizontal")]
        public TextDirection TextDirection
        {
            get { return _textDirection; }
            set
            {
                _textDirection = value;
                _sf = Functions.GetStringFormatAlignment(_textAlign, UseMnemonic, TextDirection, true);
                Invalidate();
            }
        }
        /// <summary>
        /// In GetTextRectangle, only ImageBeforeText moves the text. The other relations leave the
        /// text rectangle as it is.
        /// </summary>
        [DefaultValue(TextImageRelation.TextAboveImage)]
        public TextImageRelation TextImageRelation
        {
            get { return _textImageRelation; }
            set
            {
                _textImageRelation = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Rebuilds _tf, which the TextRenderer path uses, then repaints.
        /// </summary>
        [Description("Enable use of mnemonics in text drawing."), Category("Appearance"),
        DefaultValue(true)]
        public bool UseMnemonic
        {
            get { return _useMenmonic; }
            set
            {
                _useMenmonic = value;
                _tf = Functions.GetTextFormatFlagsCustom(_textAlign, UseMnemonic);
                Invalidate();
            }
        }
        #region SVGImage
        /// <summary>
        /// The getter removes the handler before adding it. A delegate built from the same method
        /// and target compares equal, so the removal drops any earlier copy, and the instance never
        /// holds two handlers that repaint twice. Assigning null leaves the field empty, so the
        /// next read makes a fresh copy of DefaultSVGImage.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual SVGImageButton SVGImage
        {
            get
            {
                if (_svgImage == null)
                {
                    _svgImage = Functions.Copy(DefaultSVGImage);
                    _svgImage.PropertyChanged -= new EventHandler(_svgImage_PropertyChanged);
                    _svgImage.PropertyChanged += new EventHandler(_svgImage_PropertyChanged);
                }
                return _svgImage;
            }
            set
            {
                // Detaches this control from the instance being replaced, so that instance stops
                // repainting this button.
                if (_svgImage != null)
                {
                    _svgImage.PropertyChanged -= new EventHandler(_svgImage_PropertyChanged);
                }
                _svgImage = value;
                if (_svgImage != null && Functions.IsNullOrEmpty(_svgImage.SVGPath))
                {
                    Image = null;
                    _svgImage.PropertyChanged -= new EventHandler(_svgImage_PropertyChanged);
                    _svgImage.PropertyChanged += new EventHandler(_svgImage_PropertyChanged);
                }
                Invalidate();
            }
        }
        void _svgImage_PropertyChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// The designer handler is detached before the comparison and reattached after it. However
        /// often the designer asks, at most one _svgImage_DesignerPropertyChanged stays attached.
        /// </summary>
        public bool ShouldSerializeSVGImage()
        {
            if (_svgImage != null)
            {
                _svgImage.PropertyChanged -= new EventHandler(_svgImage_DesignerPropertyChanged);
            }
            bool rezult = (_svgImage != DefaultSVGImage);
            if (_svgImage != null)
            {
                _svgImage.PropertyChanged += new EventHandler(_svgImage_DesignerPropertyChanged);
            }
            return rezult;
        }
        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// SVGImage is cleared first, so the Image setter sees a freshly copied default. The Image
        /// setter ignores writes while an SVG path is set, so _image is cleared only when that
        /// fresh copy has no path.
        /// </summary>
        public void ResetSVGImage()
        {
            SVGImage = null;
            Image = null;
        }

        /// <summary>
        /// Lazily creates a new SVGImageButton the first time it is needed. SVGImage copies from it
        /// and ShouldSerializeSVGImage compares against it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        private SVGImageButton DefaultSVGImage
        {
            get
            {
                if (_defaultSVGImage == null)
                {
                    _defaultSVGImage = new SVGImageButton();
                }
                return _defaultSVGImage;
            }
            set
            {
                _defaultSVGImage = value;
            }
        }
        #endregion
        #region Image
        /// <summary>
        /// While SVGImage has a path, every read renders the SVG through GetImage, using the fill
        /// color from GetSVGImageFillColor. Otherwise the stored bitmap is returned.
        /// </summary>
        [Description("The image displayed on the button."), Category("Image")]
        public virtual Image Image
        {
            get
            {
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    return SVGImage.GetImage(0, 0, GetSVGImageFillColor());
                }
                else return _image;
            }
            set
            {
                // While an SVG path is set, bitmap writes are ignored, so the SVG stays the only
                // image source.
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    return;
                }

                // An animated image such as a GIF is unregistered from ImageAnimator before it is
                // replaced. Otherwise the old image would keep calling AnimateGIFS and repainting
                // this control.
                if (_image != null && ImageAnimator.CanAnimate(_image))
                {
                    ImageAnimator.StopAnimate(_image, AnimateGIFS);
                }

                _image = value;

                // Registers a new animated image. AnimateGIFS then repaints on each frame change,
                // and DrawImage calls UpdateFrames to advance the frame.
                if (_image != null && ImageAnimator.CanAnimate(_image))
                {
                    ImageAnimator.Animate(_image, AnimateGIFS);
                }

                Invalidate();
            }
        }
        /// <summary>
        /// Only a bitmap that is actually set is written by the designer. An SVG-derived image is
        /// never serialized through this property.
        /// </summary>
        private bool ShouldSerializeImage()
        {
            return Functions.IsNullOrEmpty(SVGImage.SVGPath) && _image != null;
        }
        private Image DefaultImage()
        {
            return null;
        }
        private void ResetImage()
        {
            Image = null;
        }
        private void AnimateGIFS(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Transparent means no color key. Any other color is passed to ImageAttributes.SetColorKey
        /// in DrawImage, so pixels of exactly that color are drawn see-through.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent"),
        Description("Culoarea transparenta pentru imagine")]
        public Color ImageTransparentColor
        {
            get { return _imageTransparentColor; }
            set
            {
                _imageTransparentColor = value;
                Invalidate();
            }
        }
        [Description("The alignment of the image in relation to the button."), Category("Image"),
        DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment ImageAlign
        {
            get { return mImageAlign; }
            set
            {
                mImageAlign = value;
                Invalidate();
            }
        }
        /// <summary>
        /// With an SVG path, reads and writes go to SVGImage.ImageSize. In that case the setter
        /// returns without calling Invalidate.
        /// </summary>
        [Description("The size of the image to be displayed on the button. This property defaults to 24x24."), Category("Image"),
        DefaultValue(typeof(Size), "24, 24")]
        public Size ImageSize
        {
            get
            {
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    return SVGImage.ImageSize;
                }
                return _imageSize;
            }
            set
            {
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    SVGImage.ImageSize = value;
                    return;
                }

                _imageSize = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Kept in its own field, not in the inherited BackgroundImage. Its presence lowers the
        /// hover and pressed alpha from 240 to 150, and it switches text to the glow path unless
        /// the layout is Center. The layout itself comes from the inherited BackgroundImageLayout.
        /// </summary>
        [Description("The background image for the button, this image is drawn over the base color of the button."), Category("Appearance"),
        DefaultValue(null)]
        public Image BackgroundImage
        {
            get { return _backGroundImage; }
            set
            {
                _backGroundImage = value;
                Invalidate();
            }
        }
        #endregion
        #region Look and Feel Property
        /// <summary>
        /// The getter makes a lazy copy of DefaultLookAndFeel and sets its Button to this control.
        /// The setter repaints only when a different instance is assigned.
        /// </summary>
        [RefreshProperties(RefreshProperties.All),
        Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        AmbientValue(null)]
        public virtual LookAndFeel LookAndFeel
        {
            get
            {
                if (_lookAndFeel == null)
                {
                    _lookAndFeel = Functions.Copy(DefaultLookAndFeel);
                    _lookAndFeel.Button = this;
                }
                return _lookAndFeel;
            }
            set
            {
                if (_lookAndFeel != value)
                {
                    _lookAndFeel = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Tells the designer to serialize whenever the field is not the default instance.
        /// </summary>
        public bool ShouldSerializeLookAndFeel()
        {
            return (_lookAndFeel != DefaultLookAndFeel);
        }

        /// <summary>
        /// Virtual, so derived buttons can supply a different default look.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public virtual LookAndFeel DefaultLookAndFeel
        {
            get
            {
                if (_defaultLookAndFeel == null)
                {
                    return DEFAULT_VALUES.DefaultButtonLook.LookAndFeel;
                }
                else return _defaultLookAndFeel;
            }
            set
            {
                _defaultLookAndFeel = value;
            }
        }
        #endregion

        /// <summary>
        /// Lazily created on first read and wired to propertyChanged, in the same way as
        /// TextCustom.
        /// </summary>
        [Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        AmbientValue(null)]
        public TextGlow TextGlow
        {
            get
            {
                if (_textGlow == null)
                {
                    _textGlow = new TextGlow();
                    _textGlow.PropertyChanged += new EventHandler(propertyChanged);
                }
                return _textGlow;
            }
            set
            {
                _textGlow = value;
                Invalidate();
            }
        }
        public bool ShouldSerializeTextGlow()
        {
            return TextGlow.ShouldSerializeInstance();
        }

        #region Hidden Properties

        /// <summary>
        /// Hides Padding so that a change repaints the button, since the text and image positions
        /// depend on it.
        /// </summary>
        public new Padding Padding
        {
            get { return base.Padding; }
            set
            {
                base.Padding = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Padding.All returns -1 when the sides differ. For example, Padding(2, 2, 2, 4) is always
        /// serialized, and only a uniform 2 is treated as the default.
        /// </summary>
        public bool ShouldSerializePadding()
        {
            return !(Padding.All == 2);
        }
        public void ResetPadding()
        {
            Padding = new Padding(2);
        }


        /// <summary>
        /// Hides Margin. Its default of 1 is handled by ResetMargin and ShouldSerializeMargin.
        /// </summary>
        public new Padding Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
                base.Margin = value;
            }
        }
        protected new void ResetMargin()
        {
            base.Margin = new Padding(1);
        }
        protected new bool ShouldSerializeMargin()
        {
            return !(Margin.All == 1);
        }


        /// <summary>
        /// The scroll-related properties below are read-only, hidden from the property grid and
        /// never serialized, so designer code cannot set them.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(Size), "0,0")]
        public new Size AutoScrollMargin
        {
            get
            {
                return base.AutoScrollMargin;
            }
        }
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(Size), "0,0")]
        public new Size AutoScrollMinSize
        {
            get
            {
                return base.AutoScrollMinSize;
            }
        }
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(bool), "false")]
        public new bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
        }

        /// <summary>
        /// Only code in this assembly can change the background color. The constructor sets it to
        /// Transparent, which the SupportsTransparentBackColor style permits.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(Color), "Transparent")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            internal set
            {
                base.BackColor = value;
            }
        }
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(BorderStyle), "None")]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
        }
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(typeof(ImeMode), "NoControl")]
        public new ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
        }
        #endregion

        /// <summary>
        /// Reads LookAndFeel first, which also creates this class's lazy copy. For the listed
        /// subclasses it returns their own LookAndFeel member, which may hide this one. All drawing
        /// code goes through this method, so a new subclass with its own look needs a branch here.
        /// </summary>
        public LookAndFeel GetLookAndFeel()
        {
            LookAndFeel lookAndFeel = LookAndFeel;
            if (this is VistaButton)
            {
                return lookAndFeel;
            }
            else if (this is CheckBoxes.VistaCheckBox)
            {
                return (this as CheckBoxes.VistaCheckBox).LookAndFeel;
            }
            else if (this is TabButton)
            {
                return (this as TabButton).LookAndFeel;
            }
            else if (this is RadioButtons.VistaRadioButton)
            {
                return (this as RadioButtons.VistaRadioButton).LookAndFeel;
            }
            return lookAndFeel;
        }
        #region ButtonColors

        /// <summary>
        /// cornerRadius is passed as the arc's bounding width and height. For a 75x26 rectangle
        /// with radius 6, the size first shrinks to 74x25 so the right and bottom edges stay
        /// inside. The arcs then sit at x 0 and 68 and at y 0 and 19. The caller receives a new
        /// path.
        /// </summary>
        protected virtual GraphicsPath GetButtonRect(RectangleF r)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();

            ILookAndFeel lookAndFeel = GetLookAndFeel();

            if (lookAndFeel.CornerRadius <= 0)
            {
                gp.AddRectangle(r);
            }
            else
            {
                r.Width -= 1.0f; r.Height -= 1.0f;
                int cornerRadius = lookAndFeel.CornerRadius;
                gp.AddArc(r.Left, r.Top, cornerRadius, cornerRadius, 180, 90);
                gp.AddArc(r.Right - cornerRadius, r.Top, cornerRadius, cornerRadius, 270, 90);
                gp.AddArc(r.Right - cornerRadius, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 0, 90);
                gp.AddArc(r.Left, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 90, 90);
            }

            gp.CloseFigure();
            return gp;
        }
        /// <summary>
        /// Returns disabledColor whenever the control is disabled, whatever baseColor is.
        /// </summary>
        internal virtual Color GetBaseColor(Color baseColor, Color disabledColor)
        {
            if (!Enabled)
            {
                return disabledColor;
            }

            return baseColor;
        }
        /// <summary>
        /// The pressed darkening by ControlPaint.Dark at 0.2 is applied after the enabled choice,
        /// so a disabled color is darkened too while the state is Pressed.
        /// </summary>
        internal virtual Color GetButtonColor(Color buttonColor, Color disabledColor)
        {
            Color baseColor = Enabled ? buttonColor : disabledColor;
            if (mButtonState == State.Pressed)
            {
                baseColor = ControlPaint.Dark(baseColor, 0.2f);
            }
            return baseColor;
        }
        /// <summary>
        /// Color.FromArgb(alpha, c) keeps c's RGB and replaces its alpha. Example: with no
        /// background image, a custom ButtonColor and the default HoverColor, the result is
        /// ButtonColor at alpha 150. With the default ButtonColor, it is HoverColor at alpha 240.
        /// </summary>
        protected virtual Color GetHoverColor()
        {
            int alpha = BackgroundImage != null ? 150 : (240);
            if (LookAndFeel.ButtonColor != DEFAULT_VALUES.DefaultButtonLook.LookAndFeel.ButtonColor)
            {
                if (LookAndFeel.HoverColor != DEFAULT_VALUES.DefaultButtonLook.LookAndFeel.HoverColor)
                    return Color.FromArgb(alpha, LookAndFeel.HoverColor);
                else return Color.FromArgb(150, LookAndFeel.ButtonColor);
            }
            else return Color.FromArgb(alpha, LookAndFeel.HoverColor);
        }
        /// <summary>
        /// Maps the paint phase and the pressed state to an opacity. For example, a pressed button
        /// in DrawingBackground gets 204 and an unpressed one gets 127. Any unlisted phase gets
        /// 255.
        /// </summary>
        internal virtual int GetAlpha()
        {
            switch (this.paintState)
            {
                case PaintState.None:
                    return 255;
                case PaintState.DrawingBackground:
                    return mButtonState == State.Pressed ? 204 : 127;
                case PaintState.DrawingHighLight:
                    return mButtonState == State.Pressed ? 60 : 200;
                case PaintState.DrawingGlow:
                    return 255;
                case PaintState.DrawingHover:
                    return 127;
            }
            return 255;
        }
        internal virtual Color GetForeColor()
        {
            return ForeColor;
        }
        internal virtual Color GetTextCustomForeColor()
        {
            return TextCustom.ForeColor;
        }
        /// <summary>
        /// No fill override here, so the SVG is rendered without a fill color. Derived buttons can
        /// supply one.
        /// </summary>
        internal virtual Color? GetSVGImageFillColor()
        {
            return null;
        }

        /// <summary>
        /// Example for 75x26 with a border, a 24-wide image before the text and Padding 2: Offset
        /// and Inflate give 2,2,73,24. The image step gives x 25 and width 49. Padding gives
        /// 27,4,45,20.
        /// </summary>
        [Browsable(false)]
        internal Rectangle GetTextRectangle
        {
            get
            {
                Rectangle textRect = ClientRectangle;

                ILookAndFeel lookAndFeel = GetLookAndFeel();

                if (lookAndFeel.DrawBorder == EDrawBorder.True && lookAndFeel.BorderStyle != BorderStyles.None)
                {
                    textRect.Offset(1, 1);
                    textRect.Inflate(-1, -1);
                }

                // Reading Image here may render the SVG only to test it for null.
                if (Image != null)
                {
                    switch (TextImageRelation)
                    {
                        case TextImageRelation.ImageBeforeText:
                            {
                                textRect.Offset(ImageSize.Width - 1, 0);
                                textRect.Width = textRect.Width - ImageSize.Width;
                            }
                            break;
                    }
                }
                textRect.Offset(Padding.Left, Padding.Top);
                textRect.Width -= (Padding.Left + Padding.Right);
                textRect.Height -= (Padding.Top + Padding.Bottom);

                return textRect;
            }
        }
        #endregion

        #region DrawingMethods
        /// <summary>
        /// A Flat button in the None state paints nothing, so the parent shows through the
        /// transparent BackColor. This test uses mButtonState before DrawPressed is applied, so a
        /// flat button at None stays blank even when DrawPressed returns true.
        /// </summary>
        protected virtual void DrawBackground(Graphics g)
        {
            ILookAndFeel lookAndFeel = GetLookAndFeel();

            if (lookAndFeel.ButtonStyle == Style.Flat && mButtonState == State.None)
            {
                return;
            }

            Rectangle rect = ClientRectangle;

            var mState = mButtonState;
            // Derived buttons can override DrawPressed to keep the pressed look without a mouse
            // press.
            if (DrawPressed())
            {
                mState = State.Pressed;
            }

            switch (mState)
            {
                default: return;
                case State.None:
                    {
                        // In the None state the solid face is painted first and the background
                        // image over it. In the Hover and Pressed states the image goes first and
                        // a translucent fill covers it.
                        if (lookAndFeel.DrawButtonColor)
                        {
                            var dColor = GetButtonColor(lookAndFeel.ButtonColor, SystemColors.Control);
                            using (SolidBrush brush = new SolidBrush(dColor))
                            {
                                g.FillRectangle(brush, rect);
                            }
                        }

                        DrawBackgroundImage(g, !Enabled);
                    }
                    break;
                case State.Hover:
                    {
                        DrawBackgroundImage(g, !Enabled);

                        var hoverColor = GetHoverColor();
                        if (hoverColor != Color.Empty)
                        {
                            using (SolidBrush brush = new SolidBrush(hoverColor))
                            {
                                g.FillRectangle(brush, rect);
                            }
                        }
                    }
                    break;
                case State.Pressed:
                    {
                        DrawBackgroundImage(g, !Enabled);

                        var pressedColor = GetButtonColor(lookAndFeel.ButtonColor, SystemColors.Control);
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(Transparency, pressedColor)))
                        {
                            g.FillRectangle(brush, rect);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 150 over a background image so more of it shows through, 240 otherwise. These are the
        /// same values GetHoverColor uses.
        /// </summary>
        public int Transparency
        {
            get
            {
                return BackgroundImage != null ? 150 : (240);
            }
        }
        public virtual bool DrawPressed()
        {
            return false;
        }
        /// <summary>
        /// An unfocused button without a border draws nothing. A Flat button in None draws nothing
        /// even when focused. A focused button with a border uses a 3-pixel pen; every other case
        /// uses 1 pixel.
        /// </summary>
        protected virtual void DrawButtonBorder(Graphics g)
        {
            ILookAndFeel lookAndFeel = GetLookAndFeel();
            if (!Focused)
            {
                if (lookAndFeel.DrawBorder == EDrawBorder.False || lookAndFeel.BorderStyle == BorderStyles.None)
                {
                    return;
                }
            }

            if (lookAndFeel.ButtonStyle == Style.Flat && mButtonState == State.None)
            {
                return;
            }

            int penSize = 1;
            Color penColor = lookAndFeel.BorderColor;

            if (Focused && lookAndFeel.DrawBorder == EDrawBorder.True && lookAndFeel.BorderStyle != BorderStyles.None)
            {
                penSize = 3;
            }

            Rectangle rect = ClientRectangle;
            using (Pen pen = new Pen(penColor, penSize))
            {
                // A focused button without a border still gets a 1-pixel outline of the button
                // path. The size is reduced by one so the right and bottom strokes fall inside the
                // client area.
                if (Focused)
                {
                    if (lookAndFeel.DrawBorder == EDrawBorder.False || lookAndFeel.BorderStyle == BorderStyles.None)
                    {
                        rect.Width -= 1;
                        rect.Height -= 1;
                        g.DrawPath(pen, GetButtonRect(rect));
                        return;
                    }
                }

                if (lookAndFeel.BorderStyle == BorderStyles.All)
                {
                    // When the radius is above zero, GetButtonRect already subtracts one from the
                    // size, so the reduction is applied here only for square corners.
                    if (lookAndFeel.CornerRadius == 0)
                    {
                        rect.Width -= 1;
                        rect.Height -= 1;
                    }
                    g.DrawPath(pen, GetButtonRect(rect));
                }
                else
                {
                    // BorderStyles is tested as flags, so any mix of sides can be drawn. The line
                    // ends use Width and Height as coordinates, which works because
                    // ClientRectangle starts at 0,0.
                    if (lookAndFeel.BorderStyle.HasFlag(BorderStyles.Left))
                    {
                        g.DrawLine(pen, rect.X, rect.Y, rect.X, rect.Height);
                    }
                    if (lookAndFeel.BorderStyle.HasFlag(BorderStyles.Right))
                    {
                        g.DrawLine(pen, rect.Width - 1, rect.Y, rect.Width - 1, rect.Height);
                    }
                    if (lookAndFeel.BorderStyle.HasFlag(BorderStyles.Top))
                    {
                        g.DrawLine(pen, rect.X, rect.Y, rect.Width, rect.Y);
                    }
                    if (lookAndFeel.BorderStyle.HasFlag(BorderStyles.Bottom))
                    {
                        g.DrawLine(pen, rect.X, rect.Height - 1, rect.Width, rect.Height - 1);
                    }
                }
            }
        }
        /// <summary>
        /// SourceCopy writes image pixels, including their alpha, over the destination instead of
        /// blending. The original mode is restored before returning. When a border is drawn, the
        /// target moves in by one pixel so the image does not cover it.
        /// </summary>
        protected virtual void DrawBackgroundImage(Graphics g, bool drawDisabled)
        {
            if (BackgroundImage == null)
            {
                return;
            }

            ILookAndFeel lookAndFeel = GetLookAndFeel();

            CompositingMode origCompositingMode = g.CompositingMode;
            g.CompositingMode = CompositingMode.SourceCopy;

            Rectangle rect = ClientRectangle;
            if (lookAndFeel.DrawBorder == EDrawBorder.True && lookAndFeel.BorderStyle != BorderStyles.None)
            {
                rect.X++;
                rect.Y++;
                rect.Width -= 1;
                rect.Height -= 1;
            }

            switch (BackgroundImageLayout)
            {
                case ImageLayout.Center:
                    {
                        // We don't use e.ClipRectangle because we need for Center drawing and
                        // it assume that the VisibleClipRect is the same as ClientRectangle
                        RectangleF visibleClipArea = g.VisibleClipBounds;
                        // Converts the image size to device pixels from its own resolution. For
                        // example, a 48-pixel image at 96 dpi drawn on a 96 dpi surface stays 48.
                        // In a 75-wide clip it starts at 13.5, and the disabled path truncates
                        // that to 13.
                        float imageWidth = (g.DpiX * BackgroundImage.Width / BackgroundImage.HorizontalResolution);
                        float imageHeight = (g.DpiY * BackgroundImage.Height / BackgroundImage.VerticalResolution);

                        if (drawDisabled)
                        {
                            ControlPaint.DrawImageDisabled(g, BackgroundImage,
                                             (int)(visibleClipArea.Width - imageWidth) / 2,
                                             (int)(visibleClipArea.Height - imageHeight) / 2, lookAndFeel.ButtonColor);
                        }
                        else
                        {
                            g.DrawImage(BackgroundImage, (visibleClipArea.Width - imageWidth) / 2,
                                        (visibleClipArea.Height - imageHeight) / 2);
                        }
                        break;
                    }
                case ImageLayout.Zoom:
                case ImageLayout.Stretch:
                    {
                        // Example: a 74x25 target and a 100x50 image give scale min(0.74, 0.5) =
                        // 0.5, so the image is 50x25 placed at 13,1.
                        if (BackgroundImageLayout == ImageLayout.Zoom)
                        {
                            // Zoom keeps the image's proportions: it is scaled to fit the rect and centred in it.
                            float scale = Math.Min((float)rect.Width / BackgroundImage.Width, (float)rect.Height / BackgroundImage.Height);
                            Size size = new Size((int)(BackgroundImage.Width * scale), (int)(BackgroundImage.Height * scale));
                            rect = new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
                        }

                        if (drawDisabled)
                        {
                            // The disabled drawing needs an already scaled bitmap. The temporary
                            // copy is disposed right after use.
                            using (Bitmap image = new Bitmap(BackgroundImage, rect.Size))
                            {
                                ControlPaint.DrawImageDisabled(g, image, rect.Left, rect.Top, lookAndFeel.ButtonColor);
                            }
                        }
                        else
                        {
                            g.DrawImage(BackgroundImage, rect);
                        }
                        break;
                    }
                case ImageLayout.None:
                case ImageLayout.Tile:
                    {
                        // The texture brush starts at the graphics origin. Tile repeats the image
                        // across the whole target, while None limits the fill to the image's own
                        // bounds at 0,0.
                        using (TextureBrush textBrush = new TextureBrush(BackgroundImage))
                        {
                            if (BackgroundImageLayout == ImageLayout.Tile)
                            {
                                textBrush.WrapMode = WrapMode.Tile;
                            }
                            else
                            {
                                // None draws the image once at the corner; the rest keeps what lies under it.
                                textBrush.WrapMode = WrapMode.Clamp;
                                rect.Intersect(new Rectangle(Point.Empty, BackgroundImage.Size));
                            }

                            g.FillRectangle(textBrush, rect);
                        }
                        break;
                    }
            }
            g.CompositingMode = origCompositingMode;
        }
        /// <summary>
        /// Draws only when the hover effect is enabled and the state is exactly Hover. It fills the
        /// inside of the border with the full HoverColor and then repaints any background image
        /// over that fill.
        /// </summary>
        protected virtual void DrawHover(Graphics g)
        {
            ILookAndFeel lookAndFeel = GetLookAndFeel();
            if (!lookAndFeel.DrawHoverEffect)
            {
                return;
            }
            if (mButtonState == State.Pressed)
            {
                return;
            }
            if (mButtonState != State.Hover)
            {
                return;
            }

            Rectangle r = ClientRectangle;
            if (lookAndFeel.DrawBorder == EDrawBorder.True && lookAndFeel.BorderStyle != BorderStyles.None)
            {
                r.Inflate(-1, -1);
            }
            using (SolidBrush brush = new SolidBrush(lookAndFeel.HoverColor))
            {
                g.FillRectangle(brush, r);
            }
            if (BackgroundImage != null)
            {
                DrawBackgroundImage(g, !Enabled);
            }
        }
        /// <summary>
        /// Empty or null text draws nothing. Disabled text reads Parent.BackColor, so it needs a
        /// parent. Over a background image that is not centred, the text always takes the glow path
        /// with ForeColor, not GetForeColor. Otherwise TextGlow.UseTextGlow chooses between
        /// TextRenderer with _tf and the glow path with _sf.
        /// </summary>
        protected virtual void DrawText(Graphics g)
        {
            if (Functions.IsNullOrEmpty(Text))
            {
                return;
            }

            Rectangle textRect = GetTextRectangle;
            if (!Enabled)
            {
                ControlPaint.DrawStringDisabled(g, _text, Font, Parent.BackColor, textRect, _sf);
                return;
            }
            if (BackgroundImage != null && BackgroundImageLayout != ImageLayout.Center)
            {
                Functions.DrawTextWithGlow(g, _text, Font, textRect, ForeColor, TextGlow.OutLineColor, TextGlow.OutLinePenWidth, _sf);
                return;
            }

            Color foreColor = GetForeColor();

            if (!TextGlow.UseTextGlow)
            {
                TextRenderer.DrawText(g, _text, Font, textRect, foreColor, _tf);
            }
            else
            {
                Functions.DrawTextWithGlow(g, _text, Font, textRect, foreColor, TextGlow.OutLineColor, TextGlow.OutLinePenWidth, _sf);
            }
        }
        /// <summary>
        /// Uses TextCustom's own font and formats inside the same text rectangle. It is painted
        /// before DrawText, so the main text lands on top. Over a non-centred background image the
        /// glow pen width is fixed at 2 rather than taken from TextGlow.
        /// </summary>
        protected virtual void DrawTextCustom(Graphics g)
        {
            if (Functions.IsNullOrEmpty(TextCustom.Text))
            {
                return;
            }

            if (!Enabled)
            {
                StringFormat disabledFormat = new StringFormat();
                disabledFormat = Functions.GetStringFormatAlignment(TextCustom.TextAlign, resizeEnable: false, textDirection: ControlLibrary2015.Buttons.TextDirection.Horizontal, false);

                ControlPaint.DrawStringDisabled(g, TextCustom.Text, TextCustom.Font, Parent.BackColor, GetTextRectangle, disabledFormat);
                return;
            }

            Color foreColor = GetTextCustomForeColor();

            if (BackgroundImage != null && BackgroundImageLayout != ImageLayout.Center)
            {
                Functions.DrawTextWithGlow(g, TextCustom.Text, TextCustom.Font, GetTextRectangle, foreColor, TextGlow.OutLineColor, 2, TextCustom._sf);
                return;
            }
            TextRenderer.DrawText(g, TextCustom.Text, TextCustom.Font, GetTextRectangle, foreColor, TextCustom._tf);
        }
        /// <summary>
        /// The image is read once into a local, because each read of Image may render the SVG. The
        /// local _imageSize hides the field of the same name. Animated images are advanced to their
        /// current frame before drawing.
        /// </summary>
        protected virtual void DrawImage(Graphics g)
        {
            Image image = Image;
            Size _imageSize = ImageSize;
            if (image == null)
            {
                return;
            }

            if (ImageAnimator.CanAnimate(image))
            {
                ImageAnimator.UpdateFrames(image);
            }

            ILookAndFeel lookAndFeel = GetLookAndFeel();

            Rectangle imageRectangle = new Rectangle(0, 0, _imageSize.Width, _imageSize.Height);

            // When a border is drawn, the image keeps 2 extra pixels away from the edges it is
            // aligned to.
            int rightOffset = 0;
            if (lookAndFeel.DrawBorder == EDrawBorder.True && lookAndFeel.BorderStyle != BorderStyles.None)
            {
                rightOffset = 2;
            }

            // Example for MiddleRight at 75x26 with a 24x24 image, Padding 2 and a border: x = 75
            // - 24 - 2 - 2 - 1 = 46 and y = 13 - 12 = 1. Centre cases use integer division.
            switch (ImageAlign)
            {
                case ContentAlignment.TopLeft:
                    imageRectangle.X = Padding.Left + rightOffset;
                    imageRectangle.Y = Padding.Top + rightOffset;
                    break;
                case ContentAlignment.TopCenter:
                    imageRectangle.X = Width / 2 - _imageSize.Width / 2;
                    imageRectangle.Y = (Padding.Top + rightOffset);
                    break;
                case ContentAlignment.TopRight:
                    imageRectangle.X = Width - _imageSize.Width - Padding.Right - rightOffset - 1;
                    imageRectangle.Y = (Padding.Top + rightOffset);
                    break;
                case ContentAlignment.MiddleLeft:
                    imageRectangle.X = Padding.Left + rightOffset;
                    imageRectangle.Y = Height / 2 - _imageSize.Height / 2;
                    break;
                case ContentAlignment.MiddleCenter:
                    imageRectangle.X = Width / 2 - _imageSize.Width / 2;
                    imageRectangle.Y = Height / 2 - _imageSize.Height / 2;
                    break;
                case ContentAlignment.MiddleRight:
                    imageRectangle.X = Width - _imageSize.Width - Padding.Right - rightOffset - 1;
                    imageRectangle.Y = Height / 2 - _imageSize.Height / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    imageRectangle.X = Padding.Left + rightOffset;
                    imageRectangle.Y = Height - _imageSize.Height - Padding.Bottom - rightOffset - 1;
                    break;
                case ContentAlignment.BottomCenter:
                    imageRectangle.X = Width / 2 - _imageSize.Width / 2;
                    imageRectangle.Y = Height - _imageSize.Height - Padding.Bottom - rightOffset - 1;
                    break;
                case ContentAlignment.BottomRight:
                    imageRectangle.X = Width - _imageSize.Width - Padding.Right - rightOffset - 1;
                    imageRectangle.Y = Height - _imageSize.Height - Padding.Bottom - rightOffset - 1;
                    break;
            }


            ImageAttributes imageRender = new ImageAttributes();
            if (ImageTransparentColor != Color.Transparent)
            {
                imageRender.SetColorKey(ImageTransparentColor, ImageTransparentColor);
            }

            // Check boxes ignore Enabled here. An unchecked one is greyed only when
            // DrawUnCheckedImageDisabled is set. Other buttons are greyed when disabled, by first
            // scaling a copy to ImageSize.
            if (this is CheckBoxes.VistaCheckBox)
            {
                CheckBoxes.VistaCheckBox chk = this as CheckBoxes.VistaCheckBox;
                if (chk.Checked || !chk.LookAndFeel.DrawUnCheckedImageDisabled)
                {
                    g.DrawImage(image, imageRectangle,
                        0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageRender);
                }
                else
                {
                    using (Bitmap newImg = new Bitmap(image, new Size(_imageSize.Width, _imageSize.Height)))
                    {
                        ControlPaint.DrawImageDisabled(g, newImg, imageRectangle.Left, imageRectangle.Top, LookAndFeel.ButtonColor);
                    }
                }
            }
            else
            {
                if (Enabled)
                {
                    g.DrawImage(image, imageRectangle,
                        0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageRender);
                }
                else
                {
                    using (Bitmap newImg = new Bitmap(image, new Size(_imageSize.Width, _imageSize.Height)))
                    {
                        ControlPaint.DrawImageDisabled(g, newImg, imageRectangle.Left, imageRectangle.Top, lookAndFeel.ButtonColor);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The layer order sets what covers what: face, border, image, extra text, then the main
        /// text on top. Bilinear interpolation applies to every scaled image drawn afterwards.
        /// </summary>
        void VistaButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.Bilinear;
            DrawBackground(e.Graphics);
            DrawButtonBorder(e.Graphics);
            DrawImage(e.Graphics);
            DrawTextCustom(e.Graphics);
            DrawText(e.Graphics);
        }

        /// <summary>
        /// Clips the control to the button path so rounded corners show the parent. With a border,
        /// the rectangle is first widened by one on every side, so 0,0,75,26 becomes -1,-1,77,28.
        /// </summary>
        internal void SetRegion()
        {
            ILookAndFeel lookAndFeel = GetLookAndFeel();
            Rectangle rect = ClientRectangle;
            if (lookAndFeel.DrawBorder == EDrawBorder.True)
            {
                rect.X -= 1;
                rect.Y -= 1;
                rect.Width += 2;
                rect.Height += 2;
            }
            using (GraphicsPath path = GetButtonRect(rect))
            {
                Region = new Region(path);
            }
        }

        /// <summary>
        /// The Region is rebuilt only here, so it follows size changes.
        /// </summary>
        void VistaButton_Resize(object sender, EventArgs e)
        {
            SetRegion();
        }

        /// <summary>
        /// Focus changes the border width, so gaining or losing focus repaints the button.
        /// </summary>
        void VistaButtonBase_GotFocus(object sender, EventArgs e)
        {
            Invalidate();
        }
        void VistaButtonBase_LostFocus(object sender, EventArgs e)
        {
            Invalidate();
        }


        /// <summary>
        /// Uses the real cursor position and ignores the enter if it lies outside the client area.
        /// The state becomes Hover either way, but the repaint happens only when the look draws
        /// hover effects.
        /// </summary>
        void VistaButton_MouseEnter(object sender, EventArgs e)
        {
            Point pt = PointToClient(Cursor.Position);
            if (!ClientRectangle.Contains(pt))
            {
                return;
            }
            mButtonState = State.Hover;

            if (((ILookAndFeel)GetLookAndFeel()).DrawHoverEffect)
            {
                Invalidate();
            }
        }


        /// <summary>
        /// Always resets to None. A press dragged off the button loses its Pressed state here.
        /// </summary>
        void VistaButton_MouseLeave(object sender, EventArgs e)
        {
            ILookAndFeel lookAndFeel = GetLookAndFeel();
            mButtonState = State.None;
            if (lookAndFeel.DrawHoverEffect)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// With PreventFocus, the base call is skipped, so MouseDown subscribers are not notified.
        /// Any left button, real or synthesised by VistaButton_KeyDown, sets Pressed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!((ILookAndFeel)GetLookAndFeel()).PreventFocus)
            {
                base.OnMouseDown(e);
            }

            if (e.Button == MouseButtons.Left)
            {
                mButtonState = State.Pressed;
                Invalidate();
            }
        }
        /// <summary>
        /// Select(bool, bool) is also the path that tab navigation and Control.Select use, so with
        /// PreventFocus those never focus this button either.
        /// </summary>
        protected override void Select(bool directed, bool forward)
        {
            // Mono selects a clicked control before OnMouseDown; with PreventFocus the focus
            // stays where it is.
            if (!((ILookAndFeel)GetLookAndFeel()).PreventFocus)
            {
                base.Select(directed, forward);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A disposed control only runs the base handler and keeps no state.
            if (IsDisposed)
            {
                base.OnMouseUp(e);
                return;
            }

            if (!((ILookAndFeel)GetLookAndFeel()).PreventFocus)
            {
                base.OnMouseUp(e);
            }

            if (e.Button == MouseButtons.Left)
            {
                // The real cursor position is checked, not e.Location. After a keyboard release
                // the state returns to Hover if the pointer happens to be over the button, and to
                // None otherwise.
                Point pt = PointToClient(Cursor.Position);
                mButtonState = ClientRectangle.Contains(pt) ? State.Hover : State.None;

                Invalidate();

                // Only a keyboard release clicks here, and the flag is cleared afterwards, so the
                // next mouse release does not click again.
                if (calledbykey)
                {
                    PerformClick();
                    calledbykey = false;
                }
            }
        }

        /// <summary>
        /// Space or Return simulates a left press at 0,0 through OnMouseDown, which gives the same
        /// Pressed look and the same focus rules as a mouse press.
        /// </summary>
        void VistaButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);
                OnMouseDown(args);
            }
        }

        /// <summary>
        /// A release counts only while Pressed. If the pointer left in between, MouseLeave reset
        /// the state and the key release does nothing. Example: Space down gives Pressed, and Space
        /// up sets calledbykey, calls OnMouseUp, and that calls PerformClick.
        /// </summary>
        void VistaButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (mButtonState != State.Pressed)
            {
                return;
            }

            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);
                calledbykey = true;
                OnMouseUp(args);
            }
        }

        /// <summary>
        /// IsMnemonic matches the character after an ampersand in Text. For example, with
        /// "&amp;Save", pressing Alt+S clicks the button and then focuses it if TabStop is set.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            if (IsMnemonic(charCode, Text))
            {
                PerformClick();
                if (TabStop)
                {
                    Focus();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Plain EventArgs and left-button mouse args raise Click. Other buttons are dropped.
        /// Setting a modal form's DialogResult to anything but None closes that form.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!(e is MouseEventArgs) || (((MouseEventArgs)e).Button == MouseButtons.Left))
            {
                base.OnClick(e);
                if (DialogResult != DialogResult.None && ParentForm != null)
                {
                    ParentForm.DialogResult = DialogResult;
                }
            }
        }

        #region IButtonControl realization

        /// <summary>
        /// Stores the flag the form passes when it makes this button its default or stops doing so.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            this.isDefault = value;
        }

        /// <summary>
        /// Only None through No are accepted. For example, (DialogResult)8 throws
        /// InvalidEnumArgumentException and leaves the stored value unchanged.
        /// </summary>
        [DefaultValue(typeof(DialogResult), "None")]
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            set
            {
                if (value < DialogResult.None || value > DialogResult.No)
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(DialogResult));
                }
                _dialogResult = value;
            }
        }
        /// <summary>
        /// Does nothing unless CanSelect is true. It synthesises a left-button click at the current
        /// screen mouse position, so the click passes OnClick's button filter.
        /// </summary>
        public void PerformClick()// from IButtonControl
        {
            if (CanSelect)
            {
                OnClick(new MouseEventArgs(MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y, 0));
                try
                {
                    // With PreventFocus, focus goes back to the form's active control after the
                    // click. Any exception thrown while refocusing is caught and ignored, so the
                    // caller never sees it.
                    if (FindForm() != null)
                    {
                        Control control = FindForm().ActiveControl;
                        if (((ILookAndFeel)GetLookAndFeel()).PreventFocus)
                        {
                            if (control != null)
                            {
                                control.Focus();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
