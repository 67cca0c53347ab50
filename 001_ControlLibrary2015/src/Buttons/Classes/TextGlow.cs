using System;
using System.ComponentModel;
using System.Drawing;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.Buttons.Classes
{
    /// <summary>
    /// Outline drawn around a button's text. It is always used over a stretched or tiled
    /// background image, otherwise only when UseTextGlow is set.
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter<TextGlow>))]
    public class TextGlow
    {
        private bool _useTextGlow = false;
        private Color _outLineColor = Color.White;
        private float _outLinePenWidth = 2F;

        internal event EventHandler PropertyChanged;

        private void OnPropertyChanged()
        {
            PropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        [DefaultValue(false), Description("Deseneaza textul cu contur.")]
        public bool UseTextGlow
        {
            get { return _useTextGlow; }
            set
            {
                _useTextGlow = value;
                OnPropertyChanged();
            }
        }

        [DefaultValue(typeof(Color), "White"), Description("Culoarea conturului.")]
        public Color OutLineColor
        {
            get { return _outLineColor; }
            set
            {
                _outLineColor = value;
                OnPropertyChanged();
            }
        }

        [DefaultValue(2F), Description("Grosimea conturului.")]
        public float OutLinePenWidth
        {
            get { return _outLinePenWidth; }
            set
            {
                _outLinePenWidth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when any property differs from its default, so the owner serializes this object.
        /// </summary>
        public bool ShouldSerializeInstance()
        {
            return UseTextGlow || OutLineColor != Color.White || OutLinePenWidth != 2F;
        }
    }
}
