/*
 * A lighter radio variant of VistaButton: when Checked becomes true, every other
 * VistaRadioButtonEx with the same parent is set unchecked and CheckChanged is raised. The setter
 * does not repaint or suspend layout.
 */
using ControlLibrary2015.Buttons;
using System;
using System.Linq;
using System.ComponentModel;

namespace ControlLibrary2015.RadioButtons
{
    public class VistaRadioButtonEx : VistaButton
    {
        #region PROPERTIES
        private bool _checked;
        [DefaultValue(false)]
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    UncheckAllOtherRadioButtons();
                    OnCheckedChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region EVENTS
        public event EventHandler CheckChanged;
        public virtual void OnCheckedChanged(EventArgs e)
        {
            // Clears siblings again when checked, so a direct call to this public method also
            // keeps a single selection; after the setter, the siblings are already unchecked.
            if (Checked) UncheckAllOtherRadioButtons();
            CheckChanged?.Invoke(this, e);
        }
        #endregion

        #region METHODS
        //Hace que se deschidan todos los RadioButton-uri despues de cada click
        private void UncheckAllOtherRadioButtons()
        {
            if (!_checked) return;
            if (Parent == null) return;

            // Each sibling set to false raises its own CheckChanged through its setter.
            foreach (var radio in Parent.Controls.OfType<VistaRadioButtonEx>())
                if (radio != this) radio.Checked = false;
        }
        #endregion
    }
}
