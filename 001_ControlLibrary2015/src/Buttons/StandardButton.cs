/*
 * A Windows Forms button that COM clients can reach through late-bound dispatch and that hooks its
 * own TextChanged event.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ControlLibrary2015;
using ControlLibrary2015.Buttons.Classes;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.Buttons
{
    [ClassInterface(ClassInterfaceType.AutoDispatch), ComVisible(true), PermissionSet(SecurityAction.Demand, Unrestricted = true)]
    [Designer(typeof(ButtonDesigner))]
    [DefaultEvent("Click1")]
    public partial class StandardButton : Button
    {
        /// <summary>
        /// Each call adds another subscription, so calling it twice runs the handler twice per text
        /// change.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StandardButton
            // 
            this.TextChanged += new System.EventHandler(this.StandardButton_TextChanged);
            this.ResumeLayout(false);
        }
    }
}
