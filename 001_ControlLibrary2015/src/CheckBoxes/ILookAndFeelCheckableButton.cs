using ControlLibrary2015.CheckBoxes.Classes;

namespace ControlLibrary2015.CheckBoxes
{
    /// <summary>
    /// A checkable button (check box, radio, tab button) whose look falls back to this default.
    /// </summary>
    public interface ILookAndFeelCheckableButton
    {
        LookAndFeelCheckBox DefaultLookAndFeel { get; }
    }
}
