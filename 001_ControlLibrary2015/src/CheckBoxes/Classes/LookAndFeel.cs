/*
 * Adds a CheckColor colour and a DrawUnCheckedImageDisabled flag, true by default, to the button
 * look-and-feel settings it inherits, for use with check boxes. The class attribute gives the
 * designer the library's generic type converter for this type.
 */
using System.ComponentModel;
using System.Drawing;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Buttons.Classes;


namespace ControlLibrary2015.CheckBoxes.Classes
{
    [TypeConverter(typeof(DESIGN.GenericTypeConverter<LookAndFeel>))]
    public class LookAndFeel : ControlLibrary2015.Buttons.Classes.LookAndFeel
    {
        private Color _checkColor = Color.Empty;
        private bool _drawUncheckedImageDisabled = true;

        public LookAndFeel(VistaButtonBase button) : base(button) { }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         AmbientValue(null)]
        public Color CheckColor
        {
            get { return _checkColor; }
            set { _checkColor = value; }
        }

        /// <summary>
        /// The designer writes CheckColor unless it equals SystemColors.Control, so the initial
        /// Color.Empty value is also written.
        /// </summary>
        public bool ShouldSerializeCheckColor()
        {
            return CheckColor != SystemColors.Control;
        }

        [DefaultValue(true)]
        public bool DrawUnCheckedImageDisabled
        {
            get { return _drawUncheckedImageDisabled; }
            set { _drawUncheckedImageDisabled = value; }
        }
    }
}
