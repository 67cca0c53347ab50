/*
 * A Vista-style button that behaves as a radio button. Clicking it checks it, and checking it
 * unchecks every other VistaRadioButton with the same parent, each of which raises its own
 * CheckedChanged. While checked it draws pressed, with the checked button colour, alpha 50, and
 * ForeColorWhenChecked for text and SVG fill. LookAndFeel is created on first read from
 * DefaultLookAndFeel, which falls back to the shared check box look in DEFAULT_VALUES.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.CheckBoxes;
using System.Linq;
using System.Windows.Forms;
using ControlLibrary2015.DESIGN;
using DEFAULT_VALUES = ControlLibrary2015.DESIGN.DEFAULT_VALUES;
using ControlLibrary2015.CheckBoxes.Classes;

namespace ControlLibrary2015.RadioButtons
{
    [ToolboxItem(true)]
    public class VistaRadioButton : VistaButtonBase, ILookAndFeelCheckableButton
    {
        /// <summary>
        /// usedForDefaultValues is passed on to the base and decides how LookAndFeel is first
        /// created.
        /// </summary>
        public VistaRadioButton(bool usedForDefaultValues = false) : base(usedForDefaultValues)
        {
        }
        public VistaRadioButton() : base(false)
        {
        }

        #region PROPERTIES
        private bool _checked;
        [Bindable(true)]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SettingsBindable(true)]
        public bool Checked
        {
            get => _checked;
            // Assigning the current value does nothing. On a change the control repaints, and the
            // siblings are unchecked and the event raised inside the parent's
            // SuspendLayout/ResumeLayout, so handlers already see only one checked button.
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    Invalidate();
                    Parent?.SuspendLayout();
                    UncheckAllOtherRadioButtons();
                    OnCheckedChanged(EventArgs.Empty);
                    Parent?.ResumeLayout();
                }
            }
        }
        public Appearance Appearance { get; set; }

        #endregion

        #region EVENTS
        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }
        #endregion

        #region OVERRIDE
        public override bool DrawPressed()
        {
            return Checked;
        }
        internal override Color GetButtonColor(Color buttonColor, Color disabledColor)
        {
            return base.GetButtonColor(Checked ? CheckedButtonColor(LookAndFeel.CheckColor, buttonColor) : buttonColor, disabledColor);
        }
        /// <summary>The colour a checked button is drawn in (also VistaCheckBox's rule).</summary>
        internal static Color CheckedButtonColor(Color checkColor, Color buttonColor)
        {
            if (checkColor != Color.Empty)
            {
                if (checkColor != DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel.CheckColor)
                    return checkColor;
                else if (buttonColor != DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel.ButtonColor)
                    return ControlPaint.Dark(buttonColor, 0.2f);
                else
                    return checkColor;
            }
            else
                return ControlPaint.Dark(buttonColor, 0.2f);
        }
        internal override int GetAlpha()
        {
            // Checked buttons always use alpha 50; unchecked ones keep the base value.
            return !_checked ? base.GetAlpha() : 50;
        }
        protected override void OnClick(EventArgs e)
        {
            // Clicking an already checked button leaves it checked. base.OnClick runs last, so
            // Click handlers see the new state.
            Checked = true;
            if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                SVGImage.Reset();
            base.OnClick(e);
        }
        #endregion

        #region METHODS
        //Hace que se deschidan todos los RadioButton-uri despues de cada click
        private void UncheckAllOtherRadioButtons()
        {
            if (!_checked) return;
            if (Parent == null) return;

            // Only direct siblings that are VistaRadioButton (or derived) are affected. Setting a
            // sibling to false goes through its setter, where its own unchecking returns at once,
            // so the calls do not recurse.
            foreach (var radio in Parent.Controls.OfType<VistaRadioButton>())
            {
                if (radio == this) continue;
                if (radio.Checked)
                {
                    radio.Checked = false;
                    radio.SVGImage.Reset();
                }
            }
        }

        #endregion

        #region LOOK AND FEEL
        #region LOOK AND FEEL
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public virtual LookAndFeelCheckBox LookAndFeel
        {
            get
            {
                // For a control used to hold default values, a new look is bound to it. Otherwise
                // the object returned by DefaultLookAndFeel.Copy() is used, with its Button
                // pointed at this control.
                if (_lookAndFeel == null)
                {
                    if (UsedForDefaultValues)
                        _lookAndFeel = new LookAndFeelCheckBox(this);
                    else
                    {
                        _lookAndFeel = DefaultLookAndFeel.Copy();
                        _lookAndFeel.Button = this;
                    }
                }
                return _lookAndFeel;
            }
            set { _lookAndFeel = value; }
        }
        private LookAndFeelCheckBox _lookAndFeel;
        public bool ShouldSerializeLookAndFeel()
        {
            // Compares references, so the designer serializes the look unless the field holds the
            // default instance itself.
            return _lookAndFeel != DefaultLookAndFeel;
        }
        #endregion

        #region DEFAULT LOOK AND FEEL
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual LookAndFeelCheckBox DefaultLookAndFeel
        {
            get
            {
                // Without an assigned default, the look shared through
                // DEFAULT_VALUES.DefaultCheckBoxLook is returned.
                if (_defaultLookAndFeel == null)
                    return DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel;
                else
                    return _defaultLookAndFeel;
            }
            set { _defaultLookAndFeel = value; }
        }
        private LookAndFeelCheckBox _defaultLookAndFeel;
        #endregion
        #endregion

        #region LISTENER
        internal override Color GetForeColor()
        {
            if (Checked)
                return LookAndFeel.ForeColorWhenChecked;
            else
                return base.GetForeColor();
        }
        internal override Color GetTextCustomForeColor()
        {
            if (Checked)
                return LookAndFeel.ForeColorWhenChecked;
            else
                return base.GetTextCustomForeColor();
        }
        protected override Color GetHoverColor()
        {
            // A background image lowers the hover alpha to 150; otherwise it is 240.
            return HoverColor(LookAndFeel, BackgroundImage != null ? 150 : 240);
        }
        /// <summary>The hover colour of a checkable button (also VistaCheckBox's rule).</summary>
        internal static Color HoverColor(LookAndFeelCheckBox lookAndFeel, int alpha)
        {
            // A custom button colour with a custom hover colour uses the hover colour. A custom
            // button colour with the default hover uses the button colour. The default button
            // colour uses the hover colour. All of these apply the given alpha.
            if (lookAndFeel.ButtonColor != DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel.ButtonColor)
            {
                if (lookAndFeel.HoverColor != DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel.HoverColor)
                    return Color.FromArgb(alpha, lookAndFeel.HoverColor);
                else
                    return Color.FromArgb(alpha, lookAndFeel.ButtonColor);
            }
            else
                return Color.FromArgb(alpha, lookAndFeel.HoverColor);
        }
        internal override Color? GetSVGImageFillColor()
        {
            if (Checked)
                return LookAndFeel.ForeColorWhenChecked;
            return base.GetSVGImageFillColor();
        }
        #endregion
    }
}
