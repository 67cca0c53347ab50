using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.PopupControl
{
    /// <summary>
    /// A drop-down window hosting one control, shown under another control. The content keeps
    /// the popup's size; with Resizable the bottom-right corner resizes it.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class Popup : ToolStripDropDown
    {
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int HTTRANSPARENT = -1;
        private const int GRIP_SIZE = 16;
        private const int ANIMATION_DURATION = 150;
        private const int SW_HIDE = 0;

        private static readonly bool _isMono = Type.GetType("Mono.Runtime") != null;

        private Control _content;
        private ToolStripControlHost _host;
        private bool _cancelByDefault;

        public bool Resizable { get; set; }

        public bool FocusOnOpen { get; set; }

        public PopupAnimations ShowingAnimation { get; set; }

        public Popup(Control content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            _content = content;
            _host = new ToolStripControlHost(content);
            _host.AutoSize = false;
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            AutoSize = false;
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            Size = content.Size;
            Items.Add(_host);
        }

        /// <summary>
        /// Shows the popup under the control, or above it when there is no room below.
        /// </summary>
        public void Show(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            Point location = control.PointToScreen(new Point(0, control.Height));
            Rectangle screen = Screen.FromControl(control).WorkingArea;
            if (location.Y + Height > screen.Bottom)
            {
                location.Y -= Height + control.Height;
            }
            Show(control, control.PointToClient(location));
        }

        /// <summary>
        /// As on .NET, with AutoClose off a close for any reason but CloseCalled starts cancelled
        /// and the Closing handlers decide. Mono would keep the popup open whatever they decide.
        /// </summary>
        public new void Close(ToolStripDropDownCloseReason reason)
        {
            if (!_isMono || AutoClose || reason == ToolStripDropDownCloseReason.CloseCalled)
            {
                base.Close(reason);
                return;
            }
            AutoClose = true;
            _cancelByDefault = true;
            try
            {
                base.Close(reason);
            }
            finally
            {
                _cancelByDefault = false;
                AutoClose = false;
            }
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_cancelByDefault)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Resizing from the bottom-right corner. Called from the popup's and the content's
        /// WndProc; true means the message was handled and must not be processed further.
        /// </summary>
        public bool ProcessResizing(ref Message m)
        {
            if (!Resizable || !IsHandleCreated)
            {
                return false;
            }
            if (m.Msg == WindowsApiFunctions.WM_NCHITTEST)
            {
                int lParam = unchecked((int)m.LParam.ToInt64());
                Point p = PointToClient(new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF)));
                if (p.X < ClientSize.Width - GRIP_SIZE || p.Y < ClientSize.Height - GRIP_SIZE)
                {
                    return false;
                }
                // A child lets the hit test through to the popup, which answers with the corner.
                m.Result = (IntPtr)(m.HWnd == Handle ? WindowsApiFunctions.HTBOTTOMRIGHT : HTTRANSPARENT);
                return true;
            }
            if (m.Msg == WM_GETMINMAXINFO && m.HWnd == Handle && m.LParam != IntPtr.Zero)
            {
                MINMAXINFO info = (MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(MINMAXINFO));
                if (!MinimumSize.IsEmpty)
                {
                    info.ptMinTrackSize = new Point(MinimumSize.Width, MinimumSize.Height);
                }
                if (!MaximumSize.IsEmpty)
                {
                    info.ptMaxTrackSize = new Point(MaximumSize.Width, MaximumSize.Height);
                }
                Marshal.StructureToPtr(info, m.LParam, false);
                return true;
            }
            return false;
        }

        protected override void WndProc(ref Message m)
        {
            if (!ProcessResizing(ref m))
            {
                base.WndProc(ref m);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (_host != null)
            {
                _host.Size = ClientSize;
                // Mono's host sizes the content before its own bounds change, so it centres it wrongly.
                _content.Bounds = _host.Bounds;
            }
            base.OnSizeChanged(e);
        }

        protected override void OnOpened(EventArgs e)
        {
            if (_isMono)
            {
                // Mono sends every key to a shown drop-down; here they stay with the focused control.
                typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, false, null);
            }
            if (FocusOnOpen)
            {
                _content.Focus();
            }
            base.OnOpened(e);
        }

        /// <summary>
        /// The animation needs user32!AnimateWindow, so it runs on Windows only; elsewhere the
        /// popup just appears.
        /// </summary>
        protected override void SetVisibleCore(bool visible)
        {
            bool animate = visible && !Visible && ShowingAnimation != PopupAnimations.None
                && Environment.OSVersion.Platform == PlatformID.Win32NT;
            base.SetVisibleCore(visible);
            if (animate)
            {
                // Hidden again before anything is painted, then slid in.
                ShowWindow(Handle, SW_HIDE);
                AnimateWindow(Handle, ANIMATION_DURATION, (int)ShowingAnimation);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public Point ptReserved;
            public Point ptMaxSize;
            public Point ptMaxPosition;
            public Point ptMinTrackSize;
            public Point ptMaxTrackSize;
        }

        [DllImport("user32.dll")]
        private static extern bool AnimateWindow(IntPtr hWnd, int dwTime, int dwFlags);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
