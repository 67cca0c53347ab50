using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.Buttons.Classes
{
    /// <summary>
    /// A second caption drawn in a corner of a button or under a menu item's text (the "!" over
    /// the "1" of a keyboard key). Font and ForeColor fall back to the settable defaults while
    /// unset.
    /// </summary>
    [TypeConverter(typeof(TextCustomConverter))]
    public class TextCustom
    {
        private string _text;
        private Font _font;
        private Color _foreColor = Color.Empty;
        private ContentAlignment _textAlign = ContentAlignment.TopLeft;
        private Font _defaultFont;
        private Color _defaultForeColor = Color.Empty;

        /// <summary>
        /// Layout for the GDI+ (glow, disabled) and GDI drawing paths; rebuilt when TextAlign
        /// changes. The text is drawn as it is, '&' included.
        /// </summary>
        internal StringFormat _sf;
        internal TextFormatFlags _tf;

        internal event EventHandler PropertyChanged;

        public TextCustom()
        {
            SetFormats();
        }

        private void SetFormats()
        {
            _sf = Functions.GetStringFormatAlignment(_textAlign, false, TextDirection.Horizontal, false);
            _tf = Functions.GetTextFormatFlagsCustom(_textAlign, false);
        }

        private void OnPropertyChanged()
        {
            PropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        [Description("Textul suplimentar."), DefaultValue(null)]
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged();
            }
        }

        public Font Font
        {
            get { return _font ?? DefaultFont; }
            set
            {
                _font = value;
                OnPropertyChanged();
            }
        }
        public bool ShouldSerializeFont()
        {
            return _font != null && !_font.Equals(DefaultFont);
        }
        public void ResetFont()
        {
            Font = null;
        }

        public Color ForeColor
        {
            get { return _foreColor == Color.Empty ? DefaultForeColor : _foreColor; }
            set
            {
                _foreColor = value;
                OnPropertyChanged();
            }
        }
        public bool ShouldSerializeForeColor()
        {
            return _foreColor != Color.Empty && _foreColor != DefaultForeColor;
        }
        public void ResetForeColor()
        {
            ForeColor = Color.Empty;
        }

        [DefaultValue(typeof(ContentAlignment), "TopLeft")]
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                SetFormats();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The font used while Font is unset; the library font unless the owner sets another.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font DefaultFont
        {
            get { return _defaultFont ?? DEFAULT_VALUES.DEFAULT_FONT; }
            set { _defaultFont = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DefaultForeColor
        {
            get { return _defaultForeColor == Color.Empty ? SystemColors.ControlText : _defaultForeColor; }
            set { _defaultForeColor = value; }
        }

        /// <summary>
        /// True when any property differs from its default, so the owner serializes this object.
        /// </summary>
        public bool ShouldSerializeInstance()
        {
            return !Functions.IsNullOrEmpty(Text) || ShouldSerializeFont() || ShouldSerializeForeColor() || TextAlign != ContentAlignment.TopLeft;
        }
    }
}
