using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.CheckBoxes.Classes;
using DEFAULT_VALUES = ControlLibrary2015.DESIGN.DEFAULT_VALUES;

namespace ControlLibrary2015.CheckBoxes
{
    /// <summary>
    /// Button that toggles Checked on each click and is drawn pressed, in CheckColor, while
    /// checked. Unlike VistaRadioButton it leaves its siblings alone.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultEvent("CheckedChanged")]
    public class VistaCheckBox : VistaButtonBase, ILookAndFeelCheckableButton
    {
        private bool _checked;
        private LookAndFeelCheckBox _lookAndFeel;
        private LookAndFeelCheckBox _defaultLookAndFeel;

        /// <summary>
        /// Must not read LookAndFeel: DEFAULT_VALUES.DefaultCheckBoxLook sets UsedForDefaultValues
        /// only after this returns, and a lazy copy made here would build the template again.
        /// </summary>
        public VistaCheckBox() : base(false)
        {
        }

        #region PROPERTIES
        [Bindable(true)]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SettingsBindable(true)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    Invalidate();
                    OnCheckedChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region EVENTS
        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }
        #endregion

        #region LOOK AND FEEL
        /// <summary>
        /// Created lazily: the template gets a fresh look, other boxes a copy of
        /// DefaultLookAndFeel bound to this box.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public new virtual LookAndFeelCheckBox LookAndFeel
        {
            get
            {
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
        public new bool ShouldSerializeLookAndFeel()
        {
            return _lookAndFeel != DefaultLookAndFeel;
        }

        /// <summary>
        /// The template is its own default.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new virtual LookAndFeelCheckBox DefaultLookAndFeel
        {
            get
            {
                if (_defaultLookAndFeel != null)
                    return _defaultLookAndFeel;
                if (UsedForDefaultValues)
                    return LookAndFeel;
                return DEFAULT_VALUES.DefaultCheckBoxLook.LookAndFeel;
            }
            set { _defaultLookAndFeel = value; }
        }
        #endregion

        #region OVERRIDE
        public override bool DrawPressed()
        {
            return Checked;
        }
        /// <summary>
        /// Same rule as VistaRadioButton: a non-default CheckColor wins, a custom button colour is
        /// darkened by 20%.
        /// </summary>
        internal override Color GetButtonColor(Color buttonColor, Color disabledColor)
        {
            return base.GetButtonColor(Checked ? RadioButtons.VistaRadioButton.CheckedButtonColor(LookAndFeel.CheckColor, buttonColor) : buttonColor, disabledColor);
        }
        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            // The SVG is rendered again in the colour of the new state.
            if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                SVGImage.Reset();
            base.OnClick(e);
        }
        internal override Color GetForeColor()
        {
            if (Checked)
                return LookAndFeel.ForeColorWhenChecked;
            return base.GetForeColor();
        }
        internal override Color GetTextCustomForeColor()
        {
            if (Checked)
                return LookAndFeel.ForeColorWhenChecked;
            return base.GetTextCustomForeColor();
        }
        protected override Color GetHoverColor()
        {
            return RadioButtons.VistaRadioButton.HoverColor(LookAndFeel, BackgroundImage != null ? 150 : 240);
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
