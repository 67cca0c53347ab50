/*
 * A designer for user controls. After base initialization, it enables design mode on each direct
 * child control under that child's Name, so the children can be selected and edited on the design
 * surface; grandchildren are not included.
 */
namespace ControlLibrary2015.UserControls.DESIGN
{
    using ControlLibrary2015.Buttons;
    using ControlLibrary2015.ComboBoxes;
    using ControlLibrary2015.DESIGN;
    using ControlLibrary2015.Properties;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Design.Behavior;

    public class DesignTimeSuport_ControlDesigner : ParentControlDesigner_Base
    {
        public DesignTimeSuport_ControlDesigner() : base() { }
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            foreach(Control c in Control.Controls)
            {
                EnableDesignMode(c, c.Name);
            }
        }
    }
}
