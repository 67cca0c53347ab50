/*
 * Wraps the Win32 calls the control library needs in public static methods. Each method checks
 * IsWindows first and calls its P/Invoke import only on Windows NT. On any other platform it
 * returns a neutral value (zero, false or IntPtr.Zero) or rebuilds the answer from WinForms
 * objects: control bounds, Application.OpenForms, the focused control and Control.IsKeyLocked. Off
 * Windows, keybd_event records Shift, Ctrl, Alt and Caps Lock presses in static fields, and
 * GetKeyState and KeyChar read them back. MoveWithMouse uses the static moving flag to avoid
 * starting a second drag loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ControlLibrary2015.WindowsApi
{
    /// <summary>
    /// Win32 calls. Off Windows (Mono) user32, uxtheme and kernel32 are missing, so each wrapper
    /// then returns the neutral value or a managed equivalent without calling native code.
    /// </summary>
    public static class WindowsApiFunctions
    {
        /// <summary>
        /// Evaluated once, when the class is initialized. Only PlatformID.Win32NT counts as
        /// Windows, so every other platform value takes the managed fallbacks and never loads the
        /// native libraries.
        /// </summary>
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        #region Constants
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCLBUTTONDOWN = WindowsApiConstants.WM_NCLBUTTONDOWN;
        public const int HT_CAPTION = WindowsApiConstants.HT_CAPTION;
        public const int EM_SETMARGINS = WindowsApiConstants.EM_SETMARGINS;
        public const int EC_LEFTMARGIN = 0x0001;

        /// <summary>
        /// Hit-test codes a WM_NCHITTEST handler can return. The codes from HTLEFT through
        /// HTBOTTOMRIGHT make Windows treat the point as a border or corner and resize the window,
        /// and HTCAPTION makes it drag the window.
        /// </summary>
        public const int HTCLIENT = 1;
        public const int HTCAPTION = 2;
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// Index passed to Get/SetWindowLong to reach the extended window styles;
        /// ShowHideMdiClientBorder toggles the WS_EX_CLIENTEDGE bit there.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_CLIENTEDGE = 0x00000200;
        // SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_FRAMECHANGED | SWP_NOOWNERZORDER
        private const uint SWP_FRAMECHANGED_ONLY = 0x0237;
        // RDW_INVALIDATE | RDW_UPDATENOW | RDW_FRAME
        private const uint RDW_FRAME_NOW = 0x0501;
        /// <summary>
        /// Modifier and Caps Lock keys that keybd_event only records off Windows instead of
        /// delivering them to a control.
        /// </summary>
        private const byte VK_SHIFT = 0x10, VK_CONTROL = 0x11, VK_MENU = 0x12, VK_CAPITAL = 0x14;
        #endregion

        /// <summary>
        /// Win32 RECT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            /// <summary>
            /// The fields must stay in this order because sequential layout marshals them by
            /// position into the native RECT (left, top, right, bottom).
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Right and Bottom are exclusive edges, so Left 10 and Right 110 give a Width of 100.
            /// </summary>
            public int Width => Right - Left;
            public int Height => Bottom - Top;

            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }
        }

        public enum SymbolicLink
        {
            File = 0,
            Directory = 1
        }

        /// <summary>
        /// EnumWindows keeps enumerating while the callback returns true and stops at the first
        /// false.
        /// </summary>
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        #region Native
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Passes the struct by reference, so lParam carries its address and the window can read or
        /// fill the RECT in place.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rectangle lParam);
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr NativeGetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool NativeGetWindowRect(IntPtr hWnd, out Rect lpRect);
        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        private static extern bool NativeGetClientRect(IntPtr hWnd, out Rect lpRect);
        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr NativeGetActiveWindow();
        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        private static extern IntPtr NativeSetActiveWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool NativeReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        private static extern short NativeGetKeyState(int nVirtKey);
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        private static extern void NativeKeybdEvent(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr NativeWindowFromPoint(Point point);
        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", CharSet = CharSet.Unicode)]
        private static extern int NativeSetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int NativeGetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int NativeSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern bool NativeMoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("user32.dll", EntryPoint = "GetParent")]
        private static extern IntPtr NativeGetParent(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern bool NativeHideCaret(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
        [DllImport("user32.dll", EntryPoint = "RedrawWindow")]
        private static extern bool NativeRedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);
        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool NativeEnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint NativeGetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool NativeIsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "GetWindowTextLength", CharSet = CharSet.Unicode)]
        private static extern int NativeGetWindowTextLength(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        private static extern int NativeGetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        /// <summary>
        /// The native function returns a one-byte BOOLEAN, hence the I1 marshaling of the return
        /// value.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateSymbolicLink", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool NativeCreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, int dwFlags);
        /// <summary>
        /// POSIX symlink takes the target first and the link path second, which is the reverse of
        /// CreateSymbolicLink.
        /// </summary>
        [DllImport("libc", EntryPoint = "symlink", SetLastError = true)]
        private static extern int LibcSymlink(string target, string linkPath);
        #endregion

        /// <summary>
        /// Off Windows a caption press (WM_NCLBUTTONDOWN, HT_CAPTION) moves the form with the mouse
        /// until the button is released, as the system move loop does.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            // On Windows the int arguments are widened to IntPtr.
            if (IsWindows) return NativeSendMessage(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam);
            // Off Windows only the caption-press message has an effect. Control.FromHandle gives
            // null for a handle that is not a control of this process, and the as-cast gives null
            // for a control that is not a Form; MoveWithMouse then returns at once.
            if (msg == WM_NCLBUTTONDOWN && wParam == HT_CAPTION) MoveWithMouse(Control.FromHandle(hWnd) as Form);
            return IntPtr.Zero;
        }

        /// <summary>
        /// Set while a drag loop runs. Application.DoEvents inside the loop can dispatch another
        /// caption press, and this flag keeps that press from starting a nested loop.
        /// </summary>
        private static bool moving;

        private static void MoveWithMouse(Form form)
        {
            if (form == null || moving) return;
            moving = true;
            // The cursor and form positions are taken once, so each step places the form at its
            // start location plus the total cursor movement and no error builds up. Example:
            // cursor at (100,50) and form at (200,120), then cursor at (130,45), gives a form
            // location of (230,115).
            Point start = Cursor.Position, location = form.Location;
            // Control.MouseButtons must equal Left exactly, so the loop ends when the left button
            // is released, when a second button is also pressed, or when the form is disposed.
            while (Control.MouseButtons == MouseButtons.Left && !form.IsDisposed)
            {
                form.Location = location + new Size(Cursor.Position.X - start.X, Cursor.Position.Y - start.Y);
                // DoEvents keeps painting and input running while the loop holds the UI thread.
                // The 10 ms sleep limits the loop to roughly a hundred position updates per
                // second.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            moving = false;
        }

        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (!IsWindows) return 0;
            // ToInt64 followed by the int cast keeps only the low 32 bits of the LRESULT on a
            // 64-bit process.
            return (int)NativeSendMessage(hWnd, msg, wParam, lParam).ToInt64();
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rectangle lParam)
        {
            if (!IsWindows) return IntPtr.Zero;
            return NativeSendMessage(hWnd, msg, wParam, ref lParam);
        }

        /// <summary>
        /// Off Windows lParam is left as the caller passed it and IntPtr.Zero is returned.
        /// </summary>
        public static IntPtr SendMessageRefRect(IntPtr hWnd, int msg, int wParam, ref Rect lParam)
        {
            if (!IsWindows) return IntPtr.Zero;
            return NativeSendMessage(hWnd, msg, (IntPtr)wParam, ref lParam);
        }

        /// <summary>
        /// IntPtr.Zero off Windows, where no window DC can be drawn on.
        /// </summary>
        public static IntPtr GetWindowDC(IntPtr hWnd)
        {
            if (!IsWindows) return IntPtr.Zero;
            return NativeGetWindowDC(hWnd);
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            // Win32 ReleaseDC returns 0 when the DC was not released, so off Windows this reports
            // "nothing released", which matches the IntPtr.Zero from GetWindowDC.
            if (!IsWindows) return 0;
            return NativeReleaseDC(hWnd, hDC);
        }

        /// <summary>
        /// Screen rectangle of the window. Off Windows it comes from the control that owns the handle.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, out Rect lpRect)
        {
            if (IsWindows) return NativeGetWindowRect(hWnd, out lpRect);
            // An out parameter must be assigned on every path. A handle that is not a control of
            // this process therefore yields false with an all-zero rectangle.
            lpRect = new Rect();
            Control control = Control.FromHandle(hWnd);
            if (control == null) return false;
            // A control without a parent, such as a top-level form, already has its Bounds in
            // screen coordinates. A child's Bounds are in its parent's client coordinates and are
            // converted with parent.RectangleToScreen. Example: a 50x30 child at (10,20) whose
            // parent's client origin is at screen (300,200) gives the rectangle 310, 220, 360,
            // 250.
            Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            lpRect = new Rect { Left = bounds.Left, Top = bounds.Top, Right = bounds.Right, Bottom = bounds.Bottom };
            return true;
        }

        public static bool GetClientRect(IntPtr hWnd, out Rect lpRect)
        {
            if (IsWindows) return NativeGetClientRect(hWnd, out lpRect);
            lpRect = new Rect();
            Control control = Control.FromHandle(hWnd);
            if (control == null) return false;
            // As in Win32, the client rectangle always starts at (0,0), so only Right and Bottom
            // are set, from ClientSize.
            lpRect.Right = control.ClientSize.Width;
            lpRect.Bottom = control.ClientSize.Height;
            return true;
        }

        public static IntPtr GetActiveWindow()
        {
            // Form.ActiveForm is null when no form of this application is active, and the
            // null-conditional then gives IntPtr.Zero.
            if (!IsWindows) return Form.ActiveForm?.Handle ?? IntPtr.Zero;
            return NativeGetActiveWindow();
        }

        public static IntPtr SetActiveWindow(IntPtr hWnd)
        {
            // Nothing is activated off Windows. IntPtr.Zero is also what Win32 returns when there
            // was no previously active window or the call failed.
            if (!IsWindows) return IntPtr.Zero;
            return NativeSetActiveWindow(hWnd);
        }

        public static bool ReleaseCapture()
        {
            // Reports success without changing any mouse capture.
            if (!IsWindows) return true;
            return NativeReleaseCapture();
        }

        // Off Windows: Caps Lock presses sent through keybd_event, and the modifiers it holds down.
        private static bool capsToggled, shiftDown, ctrlDown, altDown;

        /// <summary>
        /// Off Windows only the lock keys are known: 1 when the lock is on, else 0.
        /// </summary>
        public static short GetKeyState(int nVirtKey)
        {
            if (IsWindows) return NativeGetKeyState(nVirtKey);
            switch (nVirtKey)
            {
                // capsToggled flips with each simulated Caps press without touching the real lock,
                // so the two are combined by inequality. With the real lock off, one simulated
                // press gives 1 and a second press gives 0; with the real lock on, the results are
                // reversed.
                case VK_CAPITAL: return (short)(Control.IsKeyLocked(Keys.CapsLock) != capsToggled ? 1 : 0);
                case 0x90: return (short)(Control.IsKeyLocked(Keys.NumLock) ? 1 : 0);
                case 0x91: return (short)(Control.IsKeyLocked(Keys.Scroll) ? 1 : 0);
                // Shift, Ctrl and Alt give 0 here even while keybd_event holds them, because the
                // native pressed bit is not rebuilt. KeyChar reads shiftDown directly instead.
                default: return 0;
            }
        }

        /// <summary>
        /// Off Windows the key goes to the focused control of this application as WM_KEYDOWN and
        /// WM_CHAR (Mono's SendKeys needs an active window, which a keyboard that must not take
        /// focus cannot be), with the Shift, Ctrl and Alt keys held through earlier calls.
        /// </summary>
        public static void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo)
        {
            if (IsWindows)
            {
                NativeKeybdEvent(bVk, bScan, (uint)dwFlags, (UIntPtr)(uint)dwExtraInfo);
                return;
            }
            // Only the KEYEVENTF_KEYUP bit decides between release and press; any other flag bits
            // are ignored off Windows.
            bool down = (dwFlags & WindowsApiConstants.KEYEVENTF_KEYUP) == 0;
            switch (bVk)
            {
                // The modifiers only update their held state and send nothing. Caps toggles only
                // on the press, so a press and release pair flips it once. Num Lock is dropped
                // entirely.
                case VK_SHIFT: shiftDown = down; return;
                case VK_CONTROL: ctrlDown = down; return;
                case VK_MENU: altDown = down; return;
                case VK_CAPITAL: if (down) capsToggled = !capsToggled; return;
                case 0x90: return; // Num Lock
            }
            // A release of an ordinary key sends nothing, since only WM_KEYDOWN and WM_CHAR are
            // delivered.
            if (!down) return;
            Control focused = null;
            // For each form, the loop walks down through the child that ContainsFocus until it
            // reaches a control whose Focused is true. When several children report ContainsFocus,
            // the last one in Controls wins. Once a control is found, the for condition ends the
            // walks for the remaining forms at once. A chain that ends without a Focused control
            // yields nothing for that form.
            foreach (Form form in Application.OpenForms)
            {
                for (Control control = form; control != null && focused == null; )
                {
                    if (control.Focused) focused = control;
                    Control next = null;
                    foreach (Control child in control.Controls) if (child.ContainsFocus) next = child;
                    control = next;
                }
            }
            // No focused control in this application means the key is dropped.
            if (focused == null) return;
            Message message = Message.Create(focused.Handle, 0x0100, (IntPtr)bVk, IntPtr.Zero); // WM_KEYDOWN
            // WindowTarget.OnMessage hands the message straight to the control's window procedure,
            // bypassing the message queue. This is why delivery does not depend on the form being
            // active.
            focused.WindowTarget.OnMessage(ref message);
            char keyChar = KeyChar(bVk);
            // Keys without a character, such as arrows, Tab and Esc, get only WM_KEYDOWN. Any key
            // pressed while Ctrl or Alt is held also gets only WM_KEYDOWN, so Ctrl with 0x43
            // reaches KeyDown handlers but types no 'C'.
            if (keyChar == '\0' || ctrlDown || altDown) return;
            message = Message.Create(focused.Handle, 0x0102, (IntPtr)keyChar, IntPtr.Zero); // WM_CHAR
            focused.WindowTarget.OnMessage(ref message);
        }

        /// <summary>
        /// The character a key in <see cref="WindowsApiVirtualKeyboardCodes.keys"/> types, or '\0'.
        /// </summary>
        private static char KeyChar(byte vk)
        {
            // Letters are upper case when exactly one of Caps Lock and Shift is active. Example:
            // with Caps on and Shift held, 0x41 gives 'a'.
            if (vk >= 0x41 && vk <= 0x5A)
                return (GetKeyState(VK_CAPITAL) == 1) != shiftDown ? (char)vk : char.ToLower((char)vk);
            // For digits, space and backspace the virtual-key code equals the character code, so
            // it is returned unchanged and Shift has no effect on them.
            if ((vk >= 0x30 && vk <= 0x39) || vk == 0x20 || vk == 0x08) return (char)vk;
            switch (vk)
            {
                case 0xBC: return ',';
                // Shift turns this key into '_', which matches the table's "_" entry for the same
                // code. Comma and period do not change with Shift.
                case 0xBD: return shiftDown ? '_' : '-';
                case 0xBE: return '.';
                default: return '\0';
            }
        }

        /// <summary>
        /// Off Windows: the deepest visible control under the point among this application's forms.
        /// </summary>
        public static IntPtr WindowFromPoint(Point point)
        {
            // Off Windows the forms are checked from the last entry in Application.OpenForms back
            // to the first, and the first visible form whose Bounds contain the screen point wins.
            // Window z-order is not consulted.
            if (IsWindows) return NativeWindowFromPoint(point);
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form.Visible && form.Bounds.Contains(point))
                {
                    Control control = form;
                    Control child;
                    // Each GetChildAtPoint call takes the point in the current control's client
                    // coordinates and skips invisible children, so the descent stops at a control
                    // with no visible child under the point. Disabled controls can still be
                    // returned.
                    while ((child = control.GetChildAtPoint(control.PointToClient(point), GetChildAtPointSkip.Invisible)) != null)
                    {
                        control = child;
                    }
                    return control.Handle;
                }
            }
            // No visible form contains the point.
            return IntPtr.Zero;
        }

        public static int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList)
        {
            if (!IsWindows) return 0;
            return NativeSetWindowTheme(hWnd, pszSubAppName, pszSubIdList);
        }

        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            if (!IsWindows) return 0;
            return NativeGetWindowLong(hWnd, nIndex);
        }

        public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
        {
            if (!IsWindows) return 0;
            return NativeSetWindowLong(hWnd, nIndex, dwNewLong);
        }

        public static bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint)
        {
            // Off Windows the window is not moved, and false is the same value Win32 uses for
            // failure.
            if (!IsWindows) return false;
            return NativeMoveWindow(hWnd, x, y, nWidth, nHeight, bRepaint);
        }

        public static IntPtr GetParent(IntPtr hWnd)
        {
            // Off Windows the result is the parent control's handle, or IntPtr.Zero for a control
            // without a parent or a handle that is not a control of this process.
            if (!IsWindows) return Control.FromHandle(hWnd)?.Parent?.Handle ?? IntPtr.Zero;
            return NativeGetParent(hWnd);
        }

        /// <summary>
        /// False off Windows, where the text box has no native caret.
        /// </summary>
        public static bool HideCaret(IntPtr hWnd)
        {
            if (!IsWindows) return false;
            return NativeHideCaret(hWnd);
        }

        /// <summary>
        /// Creates a symbolic link to a file or folder; off Windows through libc symlink.
        /// Marshal.GetLastWin32Error gives the reason of a failure.
        /// </summary>
        public static bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, SymbolicLink dwFlags)
        {
            // The arguments are swapped to match symlink(target, linkPath), and 0 means success.
            // The file or directory kind is ignored because a POSIX link does not distinguish the
            // two.
            if (!IsWindows) return LibcSymlink(lpTargetFileName, lpSymlinkFileName) == 0;
            // The enum values 0 and 1 are passed as the native flags; 1 marks a directory link.
            return NativeCreateSymbolicLink(lpSymlinkFileName, lpTargetFileName, (int)dwFlags);
        }

        /// <summary>
        /// Visible top-level windows of the process, topmost first, whose title contains windowTitle
        /// (any title when it is empty). Off Windows: the visible forms of this application.
        /// </summary>
        public static List<IntPtr> GetWindowHandles(string processName, string windowTitle)
        {
            List<IntPtr> handles = new List<IntPtr>();
            if (!IsWindows)
            {
                // Off Windows only the current process can match, by an exact, case-sensitive name
                // comparison; any other processName gives an empty list.
                if (processName == Process.GetCurrentProcess().ProcessName)
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // string.Contains is an ordinal, case-sensitive match on the form's title.
                        if (form.Visible && (string.IsNullOrEmpty(windowTitle) || form.Text.Contains(windowTitle)))
                        {
                            handles.Add(form.Handle);
                        }
                    }
                }
                return handles;
            }
            // EnumWindows calls the callback synchronously on this thread, so it can add to
            // handles without locking.
            EnumWindowsProc callback = (hWnd, lParam) =>
            {
                if (NativeIsWindowVisible(hWnd))
                {
                    NativeGetWindowThreadProcessId(hWnd, out uint processId);
                    // The capacity is the title length plus one, because GetWindowText counts the
                    // terminating null in nMaxCount. A 5-character title needs 6.
                    StringBuilder title = new StringBuilder(NativeGetWindowTextLength(hWnd) + 1);
                    NativeGetWindowText(hWnd, title, title.Capacity);
                    try
                    {
                        // GetProcessById throws ArgumentException when no process with that id is
                        // running, and that window is then left out.
                        if (Process.GetProcessById((int)processId).ProcessName == processName
                            && (string.IsNullOrEmpty(windowTitle) || title.ToString().Contains(windowTitle)))
                        {
                            handles.Add(hWnd);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // The process has ended meanwhile.
                    }
                }
                // Returning true for every window keeps the enumeration going through all
                // top-level windows.
                return true;
            };
            NativeEnumWindows(callback, IntPtr.Zero);
            // Keeps the delegate reachable until EnumWindows returns, so the garbage collector
            // cannot reclaim it while native code still calls through its function pointer.
            GC.KeepAlive(callback);
            return handles;
        }

        /// <summary>
        /// Repaints the non-client area, so WM_NCPAINT draws the border again. Off Windows the control
        /// is only invalidated and false is returned.
        /// </summary>
        public static bool RedrawBorder(IntPtr hWnd)
        {
            if (!IsWindows)
            {
                // Invalidate only schedules a client-area repaint; nothing draws the non-client
                // area off Windows. A handle that is not a control of this process is ignored.
                Control.FromHandle(hWnd)?.Invalidate();
                return false;
            }
            return NativeRedrawWindow(hWnd, IntPtr.Zero, IntPtr.Zero, RDW_FRAME_NOW);
        }

        /// <summary>
        /// Shows or removes the sunken 3D border of the MDI client area. Nothing off Windows.
        /// </summary>
        public static void ShowHideMdiClientBorder(MdiClient mdiClient, bool show)
        {
            // Off Windows the method returns before mdiClient is touched, so a null mdiClient only
            // throws on Windows.
            if (!IsWindows) return;
            int style = NativeGetWindowLong(mdiClient.Handle, GWL_EXSTYLE);
            // Only the client-edge bit changes, and all other extended styles keep their values:
            // OR sets 0x200 and AND NOT clears it.
            style = show ? style | WS_EX_CLIENTEDGE : style & ~WS_EX_CLIENTEDGE;
            NativeSetWindowLong(mdiClient.Handle, GWL_EXSTYLE, style);
            // Windows caches a window's frame. SWP_FRAMECHANGED makes it recalculate the frame so
            // the border appears or disappears now; without it the change would not show until a
            // later resize or frame change.
            NativeSetWindowPos(mdiClient.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_FRAMECHANGED_ONLY);
        }
    }
}
