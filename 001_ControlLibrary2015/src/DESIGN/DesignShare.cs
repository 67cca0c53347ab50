using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.DESIGN
{
    /// <summary>
    /// Helpers shared by the designers.
    /// </summary>
    public static class DesignShare
    {
        /// <summary>
        /// Names a control just dropped on a design surface prefix + N + suffix, with the first N
        /// from 1 that no component of the container uses yet. Without a site it does nothing.
        /// </summary>
        public static void SetControlName(Control control, string prefix, string suffix)
        {
            if (control == null || control.Site == null || control.Site.Container == null)
            {
                return;
            }

            ComponentCollection components = control.Site.Container.Components;
            int i = 1;
            while (components[prefix + i + suffix] != null)
            {
                i++;
            }
            control.Site.Name = prefix + i + suffix;
        }
    }
}
