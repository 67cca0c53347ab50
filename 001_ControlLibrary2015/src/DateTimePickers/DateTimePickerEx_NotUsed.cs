/*
 * Gives the standard date picker a nullable Value. Null, or any date not later than
 * MinimumDateTime, is stored in the base control as MinimumDateTime and read back as null. While
 * the base value sits at that minimum, OnValueChanged swaps in a format of bare separators so the
 * box looks empty. OnKeyPress restores the real format before typing is handled.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace ControlLibrary2015.DateTimePickers
{

    [ToolboxItem(false)]
    [Description("O incercare de a adauga null la valorile DateTimePicker")]
    public class DateTimePickerEx_NotUsed : DateTimePicker
    {
        private string _customFormat = "dd.MM.yyyy";
        private DateTime? _value;

        public DateTimePickerEx_NotUsed()
        {
            MinDate = MinimumDateTime;
            Format = DateTimePickerFormat.Custom;
            _customFormat = "dd.MM.yyyy";
        }

        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(null)]
        [Description("Nullable DateTime value")]
        public new DateTime? Value
        {
            get
            {
                // DateTime.MinValue, and anything up to MinimumDateTime, reads as null, so the
                // sentinel written by the setter never comes out.
                if (!_value.HasValue || _value.Value == DateTime.MinValue || _value.Value <= MinimumDateTime)
                {
                    return null;
                }
                return _value;
            }
            set
            {
                _value = value;
                // When this changes the base value, OnValueChanged overwrites _value with it.
                // Setting null therefore leaves MinimumDateTime in _value, which the getter maps
                // back to null.
                if (value.HasValue && value.Value > MinimumDateTime)
                {
                    base.Value = value.Value;
                }
                else
                {
                    base.Value = MinimumDateTime;
                }
            }
        }

        [DefaultValue("dd.MM.yyyy")]
        public new string CustomFormat
        {
            get
            {
                return _customFormat;
            }
            set
            {
                _customFormat = value;
                base.CustomFormat = value;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            _value = base.Value;
            base.OnValueChanged(eventargs);
            if (base.Value <= MinimumDateTime)
            {
                base.CustomFormat = "  .  .    ";
            }
            else
            {
                base.CustomFormat = _customFormat;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.CustomFormat = _customFormat;
            base.OnKeyPress(e);
        }
    }


}
