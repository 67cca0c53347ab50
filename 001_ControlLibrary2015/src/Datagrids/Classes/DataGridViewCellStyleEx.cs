/*
 * Extends the grid cell style so that padding and font carry their own starting values and tell
 * the designer whether they changed. The constructor sets padding to 0,1,0,1 and builds a font
 * from DefaultFont, and it keeps each value in a local field as well as in the base style.
 * DefaultFont is created lazily from DEFAULT_VALUES.DEFAULT_FONT. It is the baseline that
 * ShouldSerializeFont measures against.
 */
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Extensions.Font;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    public class DataGridViewCellStyleEx : DataGridViewCellStyle
    {
        private Font _font = null;
        private Font _defaultFont = null;
        /// <summary>
        /// Starting value matches the DefaultValue attribute on Padding and the check in
        /// ShouldSerializePadding; change all three together.
        /// </summary>
        private Padding _padding = new Padding(0, 1, 0, 1);

        public DataGridViewCellStyleEx()
        {
            Padding = new Padding(0, 1, 0, 1);
            base.SelectionForeColor = Color.Black;
            // The font comes from Functions.CloneFields, given DefaultFont and a new Arial 8 font,
            // and the result is cast to Font.
            this.Font = (Font)Functions.CloneFields(DefaultFont, new Font("Arial", 8.0f));
            base.Font = this.Font;
        }

        [DefaultValue(typeof(Padding), "0; 1; 0; 1")]
        public new Padding Padding
        {
            get { return _padding; }
            set
            {
                _padding = value;
                base.Padding = value;
            }
        }
        /// <summary>
        /// Se verifica daca in proprietatea Padding se pastreaza valorile initiale
        /// </summary>
        public bool ShouldSerializePadding()
        {
            // Padding's constructor takes left, top, right, bottom, so only exactly (0,1,0,1)
            // counts as unchanged; for example, Padding(0,2,0,1) has Top 2 and is serialized.
            return !(Padding.Bottom == 1 && Padding.Top == 1 && Padding.Left == 0 && Padding.Right == 0);
        }

        [AmbientValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new Font Font
        {
            get
            {
                // Setting Font to null makes the next read rebuild it from DefaultFont, but
                // base.Font keeps the null that the setter passed to it.
                if (this._font == null)
                {
                    _font = (Font)Functions.CloneFields(DefaultFont, new Font("Arial", 8.0f));
                }
                return _font;
            }
            set
            {
                _font = value;
                base.Font = value;
            }
        }

        public bool ShouldSerializeFont()
        {
            // Reading Font here may create it lazily, so the check always compares two non-null
            // fonts unless DefaultFont was set to null.
            return !ControlLibrary2015.Extensions.Font.FontExtensions.FontEquals(this.Font, this.DefaultFont);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font DefaultFont
        {
            get
            {
                // Font.Clone gives this style its own Font object, separate from the shared
                // DEFAULT_VALUES font; assigning DefaultFont changes only the comparison baseline,
                // never Font.
                if (_defaultFont == null)
                {
                    _defaultFont = (Font)DEFAULT_VALUES.DEFAULT_FONT.Clone();
                }
                return _defaultFont;
            }
            set
            {
                _defaultFont = value;
            }
        }
    }
}
