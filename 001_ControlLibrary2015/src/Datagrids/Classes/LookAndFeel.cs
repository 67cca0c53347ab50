/*
 * Holds the grid's drawing options: background, current row and current cell colours, hover
 * effect, focus frame, extra grid lines, frozen first row and border colour. Each colour uses
 * Color.Empty to mean "not set". On first read an unset colour copies its Default counterpart,
 * which itself falls back to DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel when its own field
 * is Empty. The ShouldSerialize methods compare current values with those defaults. Changes to
 * DrawColor, DrawAdditionalGridLines and BorderColor refresh the owning grid, but only in design
 * mode. Equality is defined over the eight visible options.
 */
using ControlLibrary2015.Common.DeepClone;
using ControlLibrary2015.DESIGN;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<LookAndFeel>))]
    public class LookAndFeel
    {
        private HoverEffect _hoverEffect;
        private HoverEffect _defaultHoverEffect;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [IgnoreClone]
        internal DataGridViewEx DataGridView { get; set; }

        /// <summary>
        /// Because Empty is the "unset" sentinel, Color.Empty itself can never be stored as a real
        /// colour; assigning it just makes the next read copy the default again.
        /// </summary>
        private Color _drawColor = Color.Empty;
        private Color _defaultDrawColor = Color.Empty;
        private Color _currentRowColor = Color.Empty;
        private Color _defaultCurrentRowColor = Color.Empty;
        private Color _currentCellColor = Color.Empty;
        private Color _defaultCurrentCellColor = Color.Empty;
        private bool _drawAdditionalGridLines = true;
        /// <summary>
        /// Silver is the starting border colour, and ShouldSerializeBorderColor and
        /// ResetBorderColor use the same value.
        /// </summary>
        private Color _borderColor = Color.Silver;

        public LookAndFeel()
        {
        }

        [AmbientValue(typeof(Color), "Empty")]
        [Description("Culoarea de fundal pentru randurile si celulele NEselectate")]
        public Color DrawColor
        {
            get
            {
                // The first read fixes the value: if DefaultDrawColor is set to White before
                // DrawColor is read, DrawColor returns White, and later changes to
                // DefaultDrawColor no longer affect it.
                if (_drawColor == Color.Empty)
                {
                    _drawColor = Functions.Copy<Color>(DefaultDrawColor);
                }
                return _drawColor;
            }
            set
            {
                if (_drawColor != value)
                {
                    // A repaint happens only on a real change, so assigning the current colour
                    // again does not refresh the grid.
                    _drawColor = value;
                    RepaintDesignMode();
                }
            }
        }

        public bool ShouldSerializeDrawColor()
        {
            // Reading DrawColor fills the field from the default first, so an untouched instance
            // returns false here. If DefaultDrawColor is changed after that first read, the two
            // values differ and the colour is then serialized.
            return DrawColor != DefaultDrawColor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color DefaultDrawColor
        {
            get
            {
                // An explicitly set default wins; otherwise the shared library look supplies the
                // value at the moment of each read.
                return _defaultDrawColor == Color.Empty ? DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel.DrawColor : _defaultDrawColor;
            }
            set
            {
                _defaultDrawColor = value;
            }
        }

        void RepaintDesignMode()
        {
            // At run time this does nothing, and a null DataGridView is skipped by the
            // null-conditional call.
            if (Functions.DesignMode)
            {
                DataGridView?.Refresh();
            }
        }

        [AmbientValue(typeof(Color), "Empty")]
        [Description("Culoarea de fundal pentru randurile selectate")]
        public Color CurrentRowColor
        {
            get
            {
                if (_currentRowColor == Color.Empty)
                {
                    _currentRowColor = Functions.Copy<Color>(DefaultCurrentRowColor);
                }
                return _currentRowColor;
            }
            set
            {
                // Unlike DrawColor, changing this colour or CurrentCellColor does not call
                // RepaintDesignMode.
                if (_currentRowColor != value)
                {
                    _currentRowColor = value;
                }
            }
        }

        public bool ShouldSerializeCurrentRowColor()
        {
            return CurrentRowColor != DefaultCurrentRowColor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color DefaultCurrentRowColor
        {
            get
            {
                // Same fallback rule as DefaultDrawColor, taking the value from the shared look's
                // current row colour.
                return _defaultCurrentRowColor == Color.Empty ? DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel.CurrentRowColor : _defaultCurrentRowColor;
            }
            set
            {
                _defaultCurrentRowColor = value;
            }
        }

        [AmbientValue(typeof(Color), "Empty")]
        [Description("Culoarea de fundal pentru celulele selectate")]
        public Color CurrentCellColor
        {
            get
            {
                if (_currentCellColor == Color.Empty)
                {
                    _currentCellColor = Functions.Copy<Color>(DefaultCurrentCellColor);
                }
                return _currentCellColor;
            }
            set
            {
                if (_currentCellColor != value)
                {
                    _currentCellColor = value;
                }
            }
        }

        public bool ShouldSerializeCurrentCellColor()
        {
            return CurrentCellColor != DefaultCurrentCellColor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color DefaultCurrentCellColor
        {
            get
            {
                // Same fallback rule as DefaultDrawColor, taking the value from the shared look's
                // current cell colour.
                return _defaultCurrentCellColor == Color.Empty ? DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel.CurrentCellColor : _defaultCurrentCellColor;
            }
            set
            {
                _defaultCurrentCellColor = value;
            }
        }

        /// <summary>
        /// DrawFocus and FreezeFirstRow are plain auto-properties, so changing them neither
        /// repaints nor goes through a default lookup.
        /// </summary>
        [DefaultValue(false)]
        [Description("Se deseneaza sau nu un chenar in jurul randului/celulei selectat/e!")]
        public bool DrawFocus
        {
            get;
            set;
        }

        [DefaultValue(true)]
        [Description("Se deseneaza randuri suplimentare pentru a arata ca un sheet de Excel.")]
        public bool DrawAdditionalGridLines
        {
            get
            {
                return _drawAdditionalGridLines;
            }
            set
            {
                if (_drawAdditionalGridLines != value)
                {
                    _drawAdditionalGridLines = value;
                    RepaintDesignMode();
                }
            }
        }

        [DefaultValue(false)]
        [Description("Este folosita in general pentru combobox-uri pentru a mentine pe pozitie prima linie in orice ordine de sortare")]
        public bool FreezeFirstRow
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public HoverEffect HoverEffect
        {
            get
            {
                // An unset hover effect is filled once with Functions.Copy of DefaultHoverEffect,
                // and later reads return that same stored object.
                return _hoverEffect == null ? _hoverEffect = Functions.Copy<HoverEffect>(DefaultHoverEffect) : _hoverEffect;
            }
            set
            {
                _hoverEffect = value;
            }
        }

        public bool ShouldSerializeHoverEffect()
        {
            // The result depends on how HoverEffect defines !=, since the stored effect was
            // produced by Functions.Copy rather than being the default object itself.
            return this.HoverEffect != this.DefaultHoverEffect;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public HoverEffect DefaultHoverEffect
        {
            get
            {
                return _defaultHoverEffect == null ? DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel.HoverEffect : _defaultHoverEffect;
            }
            set
            {
                _defaultHoverEffect = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                // Unlike DrawColor, this repaints on every assignment, even one that repeats the
                // current colour.
                RepaintDesignMode();
            }
        }

        public bool ShouldSerializeBorderColor()
        {
            // Paired with ResetBorderColor, so the designer offers a reset and omits Silver from
            // generated code.
            return BorderColor != Color.Silver;
        }

        public void ResetBorderColor()
        {
            BorderColor = Color.Silver;
        }

        public override string ToString()
        {
            return "Look and feel";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LookAndFeel);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool Equals(LookAndFeel other)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // All eight options are compared through their getters, so unset colours are filled
            // from their defaults before the comparison. DataGridView and the Default properties
            // are not part of equality.
            return CurrentRowColor == other.CurrentRowColor &&
                   DrawColor == other.DrawColor &&
                   CurrentCellColor == other.CurrentCellColor &&
                   HoverEffect == other.HoverEffect &&
                   DrawFocus == other.DrawFocus &&
                   DrawAdditionalGridLines == other.DrawAdditionalGridLines &&
                   FreezeFirstRow == other.FreezeFirstRow &&
                   BorderColor == other.BorderColor;
        }

        public static bool operator ==(LookAndFeel lookAndFeel1, LookAndFeel lookAndFeel2)
        {
            // The reference check first makes null == null true. The next check makes a comparison
            // with exactly one null false before Equals is called.
            if (object.ReferenceEquals(lookAndFeel1, lookAndFeel2))
            {
                return true;
            }
            if (object.ReferenceEquals(lookAndFeel1, null) ||
                 object.ReferenceEquals(lookAndFeel2, null))
                return false;

            return lookAndFeel1.Equals(lookAndFeel2);
        }

        public static bool operator !=(LookAndFeel lookAndFeel1, LookAndFeel lookAndFeel2)
        {
            return !(lookAndFeel1 == lookAndFeel2);
        }
    }
}
