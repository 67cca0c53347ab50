using System.Drawing;

namespace ControlLibrary2015.CheckBoxes.Classes
{
    /// <summary>
    /// What a checkable button's look adds to the button look.
    /// </summary>
    public interface ILookAndFeelCheckBox
    {
        Color CheckColor { get; }
        Color ForeColorWhenChecked { get; }
        bool DrawUnCheckedImageDisabled { get; }
    }
}
