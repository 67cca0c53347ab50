/*
 * Holds a pair of colors with designer support and change notifications that a listener can
 * cancel. Setting a color raises PropertyChanging first, and a handler may cancel the change. If
 * it goes ahead, PropertyChanged is raised. A stored Color.Empty means "use the default", so the
 * getters then return the default colors set by the constructors. The ShouldSerialize and Reset
 * methods use the same rule, so the designer saves only colors that differ from their defaults.
 */
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace ControlLibrary2015.Datagrids.Classes
{
    [Editor(typeof(UITypeEditor_SelectionColor), typeof(UITypeEditor))]
    [TypeConverter(typeof(GenericTypeConverter<SelectionColor>))]
    public class SelectionColor : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters raise "Color1" or
        /// "Color2" without passing it.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// With no subscribers the change is allowed. Otherwise it is refused when any handler sets
        /// Cancel on the shared arguments.
        /// </summary>
        protected virtual bool OnPropertyChanging(string propertyName)
        {
            var handler = PropertyChanging;
            if (handler != null)
            {
                PropertyChangingCancelEventArgs e = new PropertyChangingCancelEventArgs(propertyName);
                handler(this, e);
                return !e.Cancel;
            }
            return true;
        }

        /// <summary>
        /// Returned by the getters while the stored color is Empty; the constructors set them to
        /// the colors passed in.
        /// </summary>
        public Color defaultAmbientColorValue1 = Color.White;
        public Color defaultAmbientColorValue2 = Color.White;
        /// <summary>
        /// The sentinel compared against the stored colors; it stays Color.Empty here, so an empty
        /// stored color selects the default.
        /// </summary>
        private Color ambientColorValue1 = Color.Empty;
        private Color ambientColorValue2 = Color.Empty;

        public SelectionColor()
        {
        }

        /// <summary>
        /// With new SelectionColor(Color.Red), both defaults and both colors become Red. Red is
        /// returned again after a reset.
        /// </summary>
        public SelectionColor(Color color)
        {
            this.defaultAmbientColorValue1 = color;
            this.defaultAmbientColorValue2 = color;

            this.Color1 = color;
            this.Color2 = color;
        }

        public SelectionColor(Color color1, Color color2)
        {
            this.defaultAmbientColorValue1 = color1;
            this.defaultAmbientColorValue2 = color2;

            this.Color1 = color1;
            this.Color2 = color2;
        }

        private Color _color1 = Color.Empty;

        [AmbientValue(typeof(Color), "Empty")]
        public Color Color1
        {
            // Returns defaultAmbientColorValue1 while the stored color is Empty.
            get
            {
                if (_color1 == ambientColorValue1)
                    return defaultAmbientColorValue1;
                else
                    return _color1;
            }
            set
            {
                // Setting the value already stored raises no events.
                if (_color1 != value)
                {
                    if (!OnPropertyChanging("Color1"))
                        return;
                    _color1 = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Stores Empty, so the getter falls back to the default color rather than reporting Empty.
        /// </summary>
        public void ResetColor1()
        {
            Color1 = Color.Empty;
        }

        /// <summary>
        /// False when the stored color is Empty or equals the default. Only a color that differs
        /// from both is written by the designer.
        /// </summary>
        public bool ShouldSerializeColor1()
        {
            if (_color1 == ambientColorValue1)
                return false;
            return _color1 != this.defaultAmbientColorValue1;
        }

        private Color _color2 = Color.Empty;

        [AmbientValue(typeof(Color), "Empty")]
        public Color Color2
        {
            // Returns defaultAmbientColorValue2 while the stored color is Empty.
            get
            {
                if (_color2 == ambientColorValue2)
                    return this.defaultAmbientColorValue2;
                else
                    return _color2;
            }
            set
            {
                // Setting the value already stored raises no events.
                if (_color2 != value)
                {
                    if (!OnPropertyChanging("Color2"))
                        return;
                    _color2 = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public void ResetColor2()
        {
            Color2 = Color.Empty;
        }

        public bool ShouldSerializeColor2()
        {
            if (_color2 == ambientColorValue2)
                return false;
            return _color2 != this.defaultAmbientColorValue2;
        }

        /// <summary>
        /// Gives one color name when both effective colors match, otherwise both joined by a
        /// semicolon, such as "Red;Blue".
        /// </summary>
        public override string ToString()
        {
            string culoare = this.Color1.Name;
            if (Color2 != Color1)
                culoare = culoare + ";" + Color2.Name;

            return culoare;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SelectionColor);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two instances are equal when their effective colors, with defaults applied, match.
        /// </summary>
        public bool Equals(SelectionColor other)
        {
            if ((object)other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            return Color1 == other.Color1 && Color2 == other.Color2;
        }

        /// <summary>
        /// Two nulls are equal, and a single null is unequal. Object casts are used so the
        /// comparison does not call this operator again.
        /// </summary>
        public static bool operator ==(SelectionColor selectionColor1, SelectionColor selectionColor2)
        {
            if (((object)selectionColor1) == null)
            {
                if ((object)selectionColor2 == null)
                    return true;
                else
                    return false;
            }

            if ((object)selectionColor1 == (object)selectionColor2)
                return true;

            return selectionColor1.Equals(selectionColor2);
        }

        public static bool operator !=(SelectionColor selectionColor1, SelectionColor selectionColor2)
        {
            return !(selectionColor1 == selectionColor2);
        }
    }
}
