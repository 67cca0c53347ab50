using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    /// <summary>
    /// Listens to a combo box's window. When PositionDropDown is set, the combo's native list is
    /// moved to DropDownLocation (screen coordinates) each time it is drawn.
    /// </summary>
    public class DropDownPosition : NativeWindow
    {
        private const int WM_CTLCOLORLISTBOX = 0x0134;

        public bool PositionDropDown { get; set; }

        public Point DropDownLocation { get; set; }

        protected override void WndProc(ref Message m)
        {
            // The list asks the combo for its colours before drawing; LParam is the list's handle.
            // The list is moved only when it is not there yet, so the move does not repeat.
            if (m.Msg == WM_CTLCOLORLISTBOX && PositionDropDown)
            {
                WindowsApiFunctions.Rect rect;
                if (WindowsApiFunctions.GetWindowRect(m.LParam, out rect) && (rect.Left != DropDownLocation.X || rect.Top != DropDownLocation.Y))
                {
                    WindowsApiFunctions.MoveWindow(m.LParam, DropDownLocation.X, DropDownLocation.Y, rect.Right - rect.Left, rect.Bottom - rect.Top, true);
                }
            }

            base.WndProc(ref m);
        }
    }
}
