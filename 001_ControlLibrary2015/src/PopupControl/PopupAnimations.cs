using System;

namespace ControlLibrary2015.PopupControl
{
    /// <summary>
    /// How a Popup appears. The values are the AnimateWindow flags they stand for.
    /// </summary>
    [Flags]
    public enum PopupAnimations
    {
        None = 0,
        TopToBottom = 0x4,
        Slide = 0x40000
    }
}
