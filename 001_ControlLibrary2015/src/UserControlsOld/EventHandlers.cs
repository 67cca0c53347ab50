/*
 * Delegates for the older controls; CustomMessageBoxEventHandler has a message-box-style signature
 * and returns whatever DialogResult its handler gives back.
 */
using System.Windows.Forms;

namespace ControlLibrary2015.UserControlsOld {

    /// <summary>
    /// Arguments left out default to an empty caption, an OK button and Button3 as the default
    /// button.
    /// </summary>
    public delegate DialogResult CustomMessageBoxEventHandler(IWin32Window owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button3);
    public delegate void ButtonClickEventHandler(ButtonClickEventArgs e);
    public delegate void CustomDeleteMessageEventHandler(ButtonClickEventArgs e);
    public delegate void SaveDataEventHandler(SaveDataEventArgs e);
    public delegate void ValidatingRowEventHandler(ButtonClickEventArgs e);
}
