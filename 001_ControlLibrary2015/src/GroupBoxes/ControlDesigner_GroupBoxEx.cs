using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.GroupBoxes
{
    /// <summary>
    /// A parent designer, so controls can be dropped into the group box at design time.
    /// </summary>
    public class ControlDesigner_GroupBoxEx : ParentControlDesigner_Base
    {
    }
}
