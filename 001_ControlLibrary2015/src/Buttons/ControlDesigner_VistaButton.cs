using System.Windows.Forms.Design;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Design-time support for the Vista buttons.
    /// </summary>
    public class ControlDesigner_VistaButton : ControlDesigner
    {
    }
}
