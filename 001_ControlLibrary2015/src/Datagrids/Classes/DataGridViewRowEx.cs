/*
 * Extends the grid row with a default height of 22 and a lazily built default cell style whose
 * starting values are padding 0,1,0,1, ControlText selection text and a clone of the library
 * default font. Each ShouldSerialize method compares the current values with these starting ones.
 * ShouldSerializeInstance combines that check with the row's other base properties, so it reports
 * whether the row differs in any way from a fresh one.
 */
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace ControlLibrary2015.Datagrids.Classes
{
    public class DataGridViewRowEx : DataGridViewRow
    {
        private DataGridViewCellStyle _defaultCellStyle;
        private DataGridViewCellStyle _defaultDefaultCellStyle;

        public DataGridViewRowEx()
        {
            // The value set here must match DefaultValue(22) and the check in
            // ShouldSerializeInstance, or the designer will write out heights that are unchanged.
            Height = 22;
        }

        [DefaultValue(22)]
        public new int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public override DataGridViewCellStyle DefaultCellStyle
        {
            get
            {
                if (_defaultCellStyle == null)
                {
                    // On first read the style is built from DefaultDefaultCellStyle through
                    // Functions.CloneFields, which is given a fresh DataGridViewCellStyle.
                    _defaultCellStyle = (DataGridViewCellStyle)Functions.CloneFields(DefaultDefaultCellStyle, new DataGridViewCellStyle());
                    // The base holds the same instance, so edits made through this getter reach it.
                    base.DefaultCellStyle = _defaultCellStyle;
                }
                return _defaultCellStyle;
            }
            set
            {
                _defaultCellStyle = value;
                // Unlike the getter, the setter stores value locally but hands the base the result
                // of CloneFields, not value itself.
                base.DefaultCellStyle = (DataGridViewCellStyle)Functions.CloneFields(value, new DataGridViewCellStyle());
            }
        }

        public bool ShouldSerializeDefaultCellStyle()
        {
            // Uses DataGridViewCellStyle.Equals, which compares style properties, so a style
            // rebuilt with the same values still counts as unchanged.
            var result = !DefaultCellStyle.Equals(DefaultDefaultCellStyle);

            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DataGridViewCellStyle DefaultDefaultCellStyle
        {
            get
            {
                // Built once and then reused as the baseline for both the lazy DefaultCellStyle
                // and ShouldSerializeDefaultCellStyle.
                if (this._defaultDefaultCellStyle == null)
                {
                    this._defaultDefaultCellStyle = new DataGridViewCellStyle();
                    this._defaultDefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
                    this._defaultDefaultCellStyle.Padding = new Padding(0, 1, 0, 1);
                    this._defaultDefaultCellStyle.Font = (Font)DEFAULT_VALUES.DEFAULT_FONT.Clone();
                }
                return this._defaultDefaultCellStyle;
            }
            set
            {
                _defaultDefaultCellStyle = value;
            }
        }

        public bool ShouldSerializeInstance()
        {
            // True as soon as any one property leaves its fresh-row value. For example, Height 24
            // or ErrorText "x" alone is enough, even when the cell style is unchanged.
            return Height != 22 ||
                   ShouldSerializeDefaultCellStyle() ||
                   this.ReadOnly ||
                   Resizable != DataGridViewTriState.NotSet ||
                   ContextMenuStrip != null ||
                   DividerHeight != 0 ||
                   ErrorText != "";
        }
    }
}
