using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using ControlLibrary2015.Common.DeepClone;

namespace ControlLibrary2015.Buttons.Classes
{
    /// <summary>
    /// Colours and border of one VistaButtonBase. A new instance holds the library look; a button
    /// works on a copy of its DefaultLookAndFeel, and only values that differ from that default
    /// are serialized.
    /// </summary>
    [TypeConverter(typeof(LookAndFeelConverter))]
    public class LookAndFeel : ILookAndFeel
    {
        /// <summary>
        /// A new instance starts from these values. Only values that differ from the owner's
        /// default are stored, so changing one here changes every button that left it unset.
        /// </summary>
        private Color _buttonColor = SystemColors.Control;
        private Color _hoverColor = SystemColors.GradientActiveCaption;
        private Color _borderColor = SystemColors.ControlDark;
        private BorderStyles _borderStyle = BorderStyles.All;
        private EDrawBorder _drawBorder = EDrawBorder.True;
        private int _cornerRadius = 6;
        private Style _buttonStyle = Style.Default;
        private bool _drawButtonColor = true;
        private bool _drawHoverEffect = true;
        private bool _preventFocus = false;

        /// <summary>
        /// The owner may be null or set later through Button; until it is set, property changes
        /// repaint nothing.
        /// </summary>
        public LookAndFeel(VistaButtonBase button)
        {
            Button = button;
        }

        /// <summary>
        /// The owning button. A copy does not take it over: the button that copies a look sets
        /// itself here.
        /// </summary>
        [IgnoreClone]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal VistaButtonBase Button { get; set; }

        /// <summary>
        /// The look the owner falls back to; checkable buttons hide DefaultLookAndFeel with their
        /// own, so it is read through ILookAndFeelCheckableButton for them.
        /// </summary>
        private LookAndFeel OwnerDefault
        {
            get
            {
                // With no owner there is no default to compare with, so every ShouldSerialize
                // below returns false and every Reset leaves the value as it is.
                if (Button == null) return null;
                // DefaultLookAndFeel is hidden, not overridden, so which member is read depends on
                // the static type. Reading it through VistaButtonBase would return the base
                // default.
                CheckBoxes.ILookAndFeelCheckableButton checkable = Button as CheckBoxes.ILookAndFeelCheckableButton;
                return checkable != null ? checkable.DefaultLookAndFeel : Button.DefaultLookAndFeel;
            }
        }

        private void Repaint()
        {
            Button?.Invalidate();
        }

        #region Colors
        [Category("Appearance"), Description("Culoarea butonului.")]
        public Color ButtonColor
        {
            get { return _buttonColor; }
            set
            {
                _buttonColor = value;
                Repaint();
            }
        }
        /// <summary>
        /// The designer finds ShouldSerializeX and ResetX by name. Renaming a property without
        /// renaming its pair stops default tracking for it.
        /// </summary>
        public bool ShouldSerializeButtonColor()
        {
            LookAndFeel def = OwnerDefault;
            // Color equality also compares name and known-colour state. SystemColors.Control and a
            // Color.FromArgb with the same ARGB are unequal, so that value is still serialized.
            return def != null && ButtonColor != def.ButtonColor;
        }
        public void ResetButtonColor()
        {
            LookAndFeel def = OwnerDefault;
            // This goes through the setter, so the button repaints. The value copied is the
            // owner's default, not the field initialiser.
            if (def != null) ButtonColor = def.ButtonColor;
        }

        [Category("Appearance"), Description("Culoarea butonului cand mouse-ul este deasupra lui.")]
        public Color HoverColor
        {
            get { return _hoverColor; }
            set
            {
                _hoverColor = value;
                Repaint();
            }
        }
        public bool ShouldSerializeHoverColor()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && HoverColor != def.HoverColor;
        }
        public void ResetHoverColor()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) HoverColor = def.HoverColor;
        }

        [Category("Appearance"), Description("Culoarea chenarului.")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Repaint();
            }
        }
        public bool ShouldSerializeBorderColor()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && BorderColor != def.BorderColor;
        }
        public void ResetBorderColor()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) BorderColor = def.BorderColor;
        }
        #endregion

        #region Border
        [Category("Appearance"), Description("Laturile pe care se deseneaza chenarul."),
        Editor(typeof(Buttons.DESIGN.UITypeEditor_BorderStyle), typeof(UITypeEditor))]
        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Repaint();
            }
        }
        public bool ShouldSerializeBorderStyle()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && BorderStyle != def.BorderStyle;
        }
        public void ResetBorderStyle()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) BorderStyle = def.BorderStyle;
        }

        [Category("Appearance"), Description("Deseneaza chenarul.")]
        public EDrawBorder DrawBorder
        {
            get { return _drawBorder; }
            set
            {
                _drawBorder = value;
                Repaint();
            }
        }
        public bool ShouldSerializeDrawBorder()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && DrawBorder != def.DrawBorder;
        }
        public void ResetDrawBorder()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) DrawBorder = def.DrawBorder;
        }

        /// <summary>
        /// Used as the diameter of the corner arcs; 0 or less gives square corners.
        /// </summary>
        [Category("Appearance"), Description("Rotunjirea colturilor.")]
        public int CornerRadius
        {
            // The setter does not clamp, so negative values are stored and serialized as given.
            get { return _cornerRadius; }
            set
            {
                _cornerRadius = value;
                Repaint();
            }
        }
        public bool ShouldSerializeCornerRadius()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && CornerRadius != def.CornerRadius;
        }
        public void ResetCornerRadius()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) CornerRadius = def.CornerRadius;
        }
        #endregion

        #region Behaviour
        [Category("Appearance")]
        public Style ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                _buttonStyle = value;
                Repaint();
            }
        }
        public bool ShouldSerializeButtonStyle()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && ButtonStyle != def.ButtonStyle;
        }
        public void ResetButtonStyle()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) ButtonStyle = def.ButtonStyle;
        }

        [Category("Appearance"), Description("Umple butonul cu ButtonColor.")]
        public bool DrawButtonColor
        {
            get { return _drawButtonColor; }
            set
            {
                _drawButtonColor = value;
                Repaint();
            }
        }
        public bool ShouldSerializeDrawButtonColor()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && DrawButtonColor != def.DrawButtonColor;
        }
        public void ResetDrawButtonColor()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) DrawButtonColor = def.DrawButtonColor;
        }

        [Category("Appearance"), Description("Coloreaza butonul cu HoverColor cand mouse-ul este deasupra lui.")]
        public bool DrawHoverEffect
        {
            get { return _drawHoverEffect; }
            set
            {
                _drawHoverEffect = value;
                Repaint();
            }
        }
        public bool ShouldSerializeDrawHoverEffect()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && DrawHoverEffect != def.DrawHoverEffect;
        }
        public void ResetDrawHoverEffect()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) DrawHoverEffect = def.DrawHoverEffect;
        }

        /// <summary>
        /// The button does not take the focus: mouse down/up are not passed on and, after a click,
        /// the focus goes back to the form's active control.
        /// </summary>
        [Category("Behavior"), Description("Butonul nu primeste focus.")]
        public bool PreventFocus
        {
            get { return _preventFocus; }
            // Unlike the other setters this does not repaint, since the flag changes focus
            // handling, not drawing.
            set { _preventFocus = value; }
        }
        public bool ShouldSerializePreventFocus()
        {
            LookAndFeel def = OwnerDefault;
            return def != null && PreventFocus != def.PreventFocus;
        }
        public void ResetPreventFocus()
        {
            LookAndFeel def = OwnerDefault;
            if (def != null) PreventFocus = def.PreventFocus;
        }
        #endregion
    }
}
