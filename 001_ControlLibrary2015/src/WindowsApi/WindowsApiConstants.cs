using System;
using System.Runtime.InteropServices;

namespace ControlLibrary2015.WindowsApi
{
    /// <summary>
    /// Win32 message and flag values.
    /// </summary>
    public static class WindowsApiConstants
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_MOUSEACTIVATE = 0x0021;
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int MA_NOACTIVATE = 3;
        public const int HT_CAPTION = 2;

        public const int EM_GETRECT = 0x00B2;
        public const int EM_SETRECT = 0x00B3;
        public const int EM_GETLINECOUNT = 0x00BA;
        public const int EM_SETMARGINS = 0x00D3;
        public const int EC_RIGHTMARGIN = 0x0002;

        // keybd_event flags; 0 means the key is pressed.
        public const int KEYEVENTF_KEYDOWN = 0x0000;
        public const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        public const int KEYEVENTF_KEYUP = 0x0002;
    }

    public static class WindowsApiNotifications
    {
        /// <summary>
        /// lParam of WM_NCCALCSIZE when wParam is TRUE; rect0 is the proposed client area.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NCCALCSIZE_PARAMS
        {
            public WindowsApiFunctions.Rect rect0, rect1, rect2;
            public IntPtr lppos;
        }
    }

    /// <summary>
    /// Messages used by the combo boxes.
    /// </summary>
    public static class Values
    {
        public const int WM_PAINT = WindowsApiConstants.WM_PAINT;
        public const int WM_LBUTTONDOWN = WindowsApiConstants.WM_LBUTTONDOWN;
        public const int WM_LBUTTONDBLCLK = WindowsApiConstants.WM_LBUTTONDBLCLK;
        public const int CB_SETITEMHEIGHT = 0x0153;
    }

    /// <summary>
    /// The same values as <see cref="Values"/>.
    /// </summary>
    public static class Constants
    {
        public const int WM_PAINT = Values.WM_PAINT;
        public const int WM_LBUTTONDOWN = Values.WM_LBUTTONDOWN;
        public const int WM_LBUTTONDBLCLK = Values.WM_LBUTTONDBLCLK;
        public const int CB_SETITEMHEIGHT = Values.CB_SETITEMHEIGHT;
    }
}
