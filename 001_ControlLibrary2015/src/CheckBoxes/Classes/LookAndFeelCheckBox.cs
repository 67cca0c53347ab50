/*
 * Look-and-feel settings for a checkable button that resolve unset colors through the button's own
 * default look-and-feel. Each color is stored as Color.Empty until set, and its getter then falls
 * back to that default. The ShouldSerialize and Reset methods follow the designer pattern, so only
 * colors that differ from the defaults are persisted. Setting a color through its property
 * repaints the owning button.
 */
using System.ComponentModel;
using System.Drawing;
using ControlLibrary2015.Buttons.Classes;
using ControlLibrary2015.Common.DeepClone;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.CheckBoxes.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<LookAndFeelCheckBox>))]
    public class LookAndFeelCheckBox : LookAndFeel, ILookAndFeelCheckBox
    {
        private Color _checkColor = Color.Empty;
        [IgnoreClone]
        internal bool UsedForDefaultValues { get; set; }
        public Color CheckColor
        {
            get
            {
                if (UsedForDefaultValues) return _checkColor;
                // Button must implement ILookAndFeelCheckableButton; otherwise the as cast yields
                // null and reading the default throws.
                if (_checkColor == Color.Empty) return (Button as ILookAndFeelCheckableButton).DefaultLookAndFeel.CheckColor;
                else return _checkColor;
            }
            set
            {
                _checkColor = value;
                Button.Invalidate();
            }
        }
        public bool ShouldSerializeCheckColor()
        {
            if (UsedForDefaultValues) return false;

            return this.CheckColor != Color.Empty && this.CheckColor != (Button as ILookAndFeelCheckableButton).DefaultLookAndFeel.CheckColor;
        }
        public void ResetCheckColor()
        {
            CheckColor = Color.Empty;
        }

        private Color _foreColorWhenChecked = Color.Empty;
        public Color ForeColorWhenChecked
        {
            get
            {
                if (UsedForDefaultValues) return _foreColorWhenChecked;
                if (_foreColorWhenChecked == Color.Empty)
                {
                    // Resolution order is the own value, then the default look-and-feel's value,
                    // then the button's ForeColor when that default is also Empty.
                    if ((Button as ILookAndFeelCheckableButton).DefaultLookAndFeel.ForeColorWhenChecked == Color.Empty) return Button.ForeColor;
                    return (Button as ILookAndFeelCheckableButton).DefaultLookAndFeel.ForeColorWhenChecked;
                }
                else return _foreColorWhenChecked;
            }
            set
            {
                _foreColorWhenChecked = value;
                Button.Invalidate();
            }
        }
        public bool ShouldSerializeForeColorWhenChecked()
        {
            if (UsedForDefaultValues) return false;
            return this.ForeColorWhenChecked != Color.Empty && this.ForeColorWhenChecked != (Button as ILookAndFeelCheckableButton).DefaultLookAndFeel.ForeColorWhenChecked && ForeColorWhenChecked != Button.ForeColor;
        }
        public void ResetForeColorWhenChecked()
        {
            // Clears the field directly instead of going through the setter, so no Invalidate call
            // is made here.
            _foreColorWhenChecked = Color.Empty;
        }


        private bool _drawUncheckedImageDisabled = true;
        [DefaultValue(true)]
        public bool DrawUnCheckedImageDisabled
        {
            get { return _drawUncheckedImageDisabled; }
            set { _drawUncheckedImageDisabled = value; }
        }
        public LookAndFeelCheckBox(Buttons.VistaButtonBase button) : base(button) { }
    }
}
