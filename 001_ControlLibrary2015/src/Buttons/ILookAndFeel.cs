using System.Drawing;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// What the button painting code reads from a look and feel.
    /// </summary>
    public interface ILookAndFeel
    {
        int CornerRadius { get; }
        EDrawBorder DrawBorder { get; }
        BorderStyles BorderStyle { get; }
        Style ButtonStyle { get; }
        bool DrawButtonColor { get; }
        Color ButtonColor { get; }
        Color BorderColor { get; }
        Color HoverColor { get; }
        bool DrawHoverEffect { get; }
        bool PreventFocus { get; }
    }
}
