/*
 * Holds a grid's row-hover settings: a flag, a colour, and whether the selected row is also
 * highlighted. It also tells the designer which of them differ from their defaults. The defaults
 * come from the constructor's arguments, so the ShouldSerialize methods compare against values
 * chosen by the owner rather than fixed constants. Equality compares the three effective values,
 * and ToString gives the colour name, or (none), for display in a property grid.
 */
using ControlLibrary2015.DESIGN;
using System.ComponentModel;
using System.Drawing;

namespace ControlLibrary2015.Datagrids.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<HoverEffect>))]
    public class HoverEffect
    {
        /// <summary>
        /// Defaults captured by the constructor; the parameterless constructor leaves them at false
        /// and White.
        /// </summary>
        private bool _defaultShowHoverEffect;
        private Color _defaultHoverColor = Color.White;

        private bool _showHoverEffect;
        private bool _hoverSelectedRow;
        /// <summary>
        /// Empty marks the colour as unset: while the stored colour equals it, HoverColor falls
        /// back to the default.
        /// </summary>
        private Color _ambientHoverColor = Color.Empty;
        private Color _hoverColor = Color.White;

        public HoverEffect()
        {
        }
        public HoverEffect(Color hoverColor, bool showHoverEffect = true)
        {
            _defaultHoverColor = hoverColor;
            _defaultShowHoverEffect = showHoverEffect;

            HoverColor = hoverColor;
            ShowHoverEffect = showHoverEffect;
        }
        [AmbientValue(null)]
        [Description("Daca are valoarea True atunci cand se trece cu mouse-ul peste grid se afiseaza un efect de hover peste fiecare rand!")]
        public bool ShowHoverEffect
        {
            get
            {
                return _showHoverEffect;
            }

            set
            {
                if (_showHoverEffect != value)
                {
                    _showHoverEffect = value;
                }
            }
        }
        public bool ShouldSerializeShowHoverEffect()
        {
            // The flag is serialized only when it differs from the constructor's default.
            return !(_showHoverEffect == _defaultShowHoverEffect);
        }
        [DefaultValue(false)]
        [Description("Daca are valoarea True atunci se face hover si peste randul selectat!")]
        public bool HoverSelectedRow
        {
            get
            {
                return _hoverSelectedRow;
            }

            set
            {
                _hoverSelectedRow = value;
            }
        }
        [AmbientValue(null)]
        public Color HoverColor
        {
            get
            {
                // With the parameterless constructor this returns White; after ResetHoverColor
                // stores Empty, it returns the default colour again.
                return _hoverColor == _ambientHoverColor ? _defaultHoverColor : _hoverColor;
            }

            set
            {
                _hoverColor = value;
            }
        }
        public void ResetHoverColor()
        {
            HoverColor = Color.Empty;
        }
        public bool ShouldSerializeHoverColor()
        {
            // Example: with a default of Red, setting Red or resetting to Empty both skip
            // serialization, while setting Blue is written.
            return _hoverColor != _ambientHoverColor && _hoverColor != _defaultHoverColor;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HoverEffect);
        }
        private bool Equals(HoverEffect other)
        {
            //Mandatory param check 
            if (other == null)
                return false;
            //Self call check 
            if (ReferenceEquals(this, other))
                return true;
            // HoverColor is read through the getter, so an unset colour and one equal to the
            // default compare as the same.
            return HoverColor == other.HoverColor && ShowHoverEffect == other.ShowHoverEffect && HoverSelectedRow == other.HoverSelectedRow;
        }
        public static bool operator ==(HoverEffect hoverEffect1, HoverEffect hoverEffect2)
        {
            // Checking references first also covers the case where both sides are null.
            if (object.ReferenceEquals(hoverEffect1, hoverEffect2))
            {
                return true;
            }
            if (((object)hoverEffect1 == null) || ((object)hoverEffect2 == null))
            {
                return false;
            }
            return hoverEffect1.Equals(hoverEffect2);
        }
        public static bool operator !=(HoverEffect hoverEffect1, HoverEffect hoverEffect2)
        {
            return !(hoverEffect1 == hoverEffect2);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override string ToString()
        {
            // Name of the effective colour, for example White when the colour is unset and the
            // parameterless constructor was used.
            if (ShowHoverEffect)
            {
                return HoverColor.Name;
            }
            else
            {
                return "(none)";
            }
        }
    }
}
