using ControlLibrary2015.WindowsApi;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ControlLibrary2015.Forms
{
    public partial class Form_BaseEx : Form
    {

        private MdiClient _mdiClient;
        private SVG.SVGImage _svgIcon;
        bool isLeftWinDown = false;
        private bool _closeOnEscape = true;
        private bool _showCloseButton = true;
        private bool _titleBarVisible = true;
        private Padding _originalPadding = new Padding(1);
        bool hasStyles = true;

        public Form_BaseEx()
        {

            InitializeComponent();
            // Each form gets its own copy of the default font instead of sharing one Font
            // instance.
            Font = (Font)DESIGN.DEFAULT_VALUES.DEFAULT_FONT.Clone();
            SetStyle(ControlStyles.ResizeRedraw, true);

            SVGIcon.FillColor = Color.DimGray;

        }

        [DefaultValue(typeof(Font), "Arial, 8pt, style=Regular")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsHandleCreated) { InitializeMdiContainer(); }
            // This is captured after the handle exists, so a restore returns to the padding in
            // effect at that moment.
            _originalPadding = Padding;
        }

        [DefaultValue(false)]
        public bool DoubleBuffered
        {
            get
            {
                return base.DoubleBuffered;
            }
            set
            {
                base.DoubleBuffered = value;
                InitializeMdiContainer();
            }
        }

        [DefaultValue(false)]
        public bool IsMdiContainer
        {
            get
            {
                return base.IsMdiContainer;
            }
            set
            {
                base.IsMdiContainer = value;
                InitializeMdiContainer();
            }
        }

        [DefaultValue(null)]
        public Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
                InitializeMdiContainer();
                if (IsMdiContainer)
                {
                    try
                    {
                        _mdiClient.BackgroundImage = BackgroundImage;
                        _mdiClient.BackgroundImageLayout = BackgroundImageLayout;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// MdiClient exists only while IsMdiContainer is true. That is why every setter that
        /// affects it calls back here.
        /// </summary>
        private void InitializeMdiContainer()
        {
            if (!IsMdiContainer) { return; }

            try
            {
                foreach (var mdiClient in Controls.OfType<MdiClient>())
                {
                    _mdiClient = mdiClient;
                    WindowsApiFunctions.ShowHideMdiClientBorder(mdiClient, false);
                    mdiClient.BackColor = this.BackColor;

                    // SetStyle on MdiClient is not public, so reflection is used to match its
                    // double buffering to the form's. Any failure is ignored and the client keeps
                    // its defaults.
                    var type = typeof(System.Windows.Forms.MdiClient);
                    var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    var methodInfo = type.GetMethod("SetStyle", flags);
                    var methodArguments = new object[] {
                        ControlStyles.UserPaint |
                        ControlStyles.ResizeRedraw |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.OptimizedDoubleBuffer, DoubleBuffered};
                    _ = methodInfo.Invoke(mdiClient, methodArguments);

                    mdiClient.BackgroundImage = BackgroundImage;
                    mdiClient.BackgroundImageLayout = BackgroundImageLayout;

                }
            }
            catch
            {

            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.LWin)
            {
                isLeftWinDown = true;
            }


        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.LWin)
            {
                isLeftWinDown = false;
            }

            // Escape closes only when no modifier is held. KeyEventArgs has no Windows-key flag,
            // so the left Windows key is tracked by hand. KeyPreview lets the form see keys while
            // a child has focus.
            if (CloseOnEscape && e.Alt == false && e.Shift == false &&
                e.Control == false && isLeftWinDown == false && e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [AmbientValue(true)]
        public bool CloseOnEscape
        {
            get
            {
                return _closeOnEscape;
            }
            set
            {
                _closeOnEscape = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var parameter = base.CreateParams;
                // Clearing WS_CAPTION removes the native caption, so panel_Title is the only title
                // bar. Without this, a system caption would appear above the custom one.
                parameter.Style &= ~0xC00000; //No title bar
                // There is no native frame, so the window is created at exactly the client size.
                parameter.Height = ClientSize.Height;
                parameter.Width = ClientSize.Width;
                parameter.ClassStyle |= 0x00020000; // CS_DROPSHADOW
                return parameter;
            }
        }



        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The 1 px silver border is drawn only in Normal state. The default Padding of 1 keeps
            // docked children off that border.
            base.OnPaintBackground(e);
            if (!DesignMode)
            {
                PaintBorder(e.Graphics, e.ClipRectangle);
            }

        }

        private void PaintBorder(Graphics g, Rectangle borderRect)
        {
            switch (WindowState)
            {
                case FormWindowState.Normal:
                    {
                        System.Windows.Forms.ControlPaint.DrawBorder(g, borderRect, Color.Silver, ButtonBorderStyle.Solid);
                    }
                    break;
            }
        }


        protected override void WndProc(ref Message m)
        {
            // The base call runs first so that m.Result holds the default hit test. Only points
            // the system reports as HTCLIENT are remapped below.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x0005: // WM_SIZE
                    {
                        // Padding is zeroed only when the form is maximized or minimized.
                        // Restoring it is left to ChangeMaximizeState.
                        if (WindowState == FormWindowState.Normal) { return; }
                        this.Padding = new Padding(0);
                        break;
                    }
                case WindowsApiFunctions.WM_NCHITTEST:
                    {
                        // Only the form's own uncovered surface reaches here; child controls
                        // answer their own hit tests. Modal dialogs are left as they are, so they
                        // cannot be dragged or resized this way.
                        if (Modal == false && (int)m.Result == WindowsApiFunctions.HTCLIENT)
                        {
                            // LParam packs screen X and Y as signed 16-bit halves, so negative
                            // coordinates on a monitor left of the primary one survive.
                            Point screenPoint = new Point(m.LParam.ToInt32());
                            Point clientPoint = PointToClient(screenPoint);
                            // A 20 px band along each edge becomes a resize zone, and the rest
                            // becomes a caption for dragging. Example: with Size.Width 520, X 505
                            // is not below 500, so it gives HTRIGHT or a right corner.
                            if (clientPoint.Y <= 20)
                            {
                                if (clientPoint.X <= 20)
                                    m.Result = (IntPtr)WindowsApiFunctions.HTTOPLEFT;
                                else
                                    if (clientPoint.X < (Size.Width - 20))
                                    m.Result = (IntPtr)WindowsApiFunctions.HTTOP;
                                else
                                    m.Result = (IntPtr)WindowsApiFunctions.HTTOPRIGHT;
                            }
                            else
                                if (clientPoint.Y <= (Size.Height - 20))
                            {
                                if (clientPoint.X <= 20)
                                    m.Result = (IntPtr)WindowsApiFunctions.HTLEFT;
                                else
                                    if (clientPoint.X < (Size.Width - 20))
                                    m.Result = (IntPtr)WindowsApiFunctions.HTCAPTION;
                                else
                                    m.Result = (IntPtr)WindowsApiFunctions.HTRIGHT;
                            }
                            else
                            {
                                if (clientPoint.X <= 20)
                                    m.Result = (IntPtr)WindowsApiFunctions.HTBOTTOMLEFT;
                                else
                                    if (clientPoint.X < (Size.Width - 20))
                                    m.Result = (IntPtr)WindowsApiFunctions.HTBOTTOM;
                                else
                                    m.Result = (IntPtr)WindowsApiFunctions.HTBOTTOMRIGHT;
                            }
                        }
                        break;
                    }
            }
        }

        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
            btn_Close.SVGImage.FillColor = Color.White;
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
            btn_Close.SVGImage.FillColor = Color.Gray;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch
            {

            }
        }

        private void btn_Maximize_Click(object sender, EventArgs e)
        {
            ChangeMaximizeState();
        }

        public void ChangeMaximizeState()
        {
            try
            {

                // When MaximizeBox is false, the button and a double-click on the title both do
                // nothing.
                if (!MaximizeBox)
                    return;

                if (WindowState == FormWindowState.Maximized)
                {
                    Padding = _originalPadding;
                    WindowState = FormWindowState.Normal;
                    btn_Maximize.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.window_maximize.svg";

                }
                else
                {
                    Padding = new Padding(0);
                    // Maximizing a borderless form would otherwise cover the taskbar. The size is
                    // capped to the primary screen's working area.
                    MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;

                    WindowState = FormWindowState.Maximized;
                    btn_Maximize.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.window_restore.svg";
                }
            }
            catch
            {

            }
        }


        private void lbl_Title_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ChangeMaximizeState();
        }

        private void btn_Minimize_Click(object sender, EventArgs e)
        {
            try
            {
                FindForm().WindowState = FormWindowState.Minimized;
            }
            catch
            {

            }
        }

        private void lbl_Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the mouse capture and posting a caption click hands the drag to the
                // system's move loop. btn_Icon shares this handler.
                WindowsApiFunctions.ReleaseCapture();
                WindowsApiFunctions.SendMessage(FindForm().Handle, WindowsApiFunctions.WM_NCLBUTTONDOWN, WindowsApiFunctions.HT_CAPTION, 0);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SVG.SVGImage SVGIcon
        {
            get
            {
                // The icon is created on first access at 24x24. The handler is removed before it
                // is added, so it is never attached twice.
                if (_svgIcon == null)
                {
                    _svgIcon = new SVG.SVGImage();
                    _svgIcon.ImageSize = new Size(24, 24);
                    _svgIcon.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    _svgIcon.PropertyChanged += _svgImage_DesignerPropertyChanged;
                }
                return _svgIcon;
            }
            set
            {
                _svgIcon = value;
            }
        }

        public bool ShouldSerializeSVGIcon()
        {
            // The handler is detached around the comparison so it cannot fire while
            // ShouldSerialize is being evaluated.
            if (_svgIcon != null) { _svgIcon.PropertyChanged -= _svgImage_DesignerPropertyChanged; }
            var result = _svgIcon != new SVG.SVGImage();
            if (_svgIcon != null) { _svgIcon.PropertyChanged += _svgImage_DesignerPropertyChanged; }
            return result;
        }

        public void ResetSVGIcon()
        {
            SVGIcon = null;
        }

        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            btn_Icon.Image = null;
            try
            {
                if (!Functions.IsNullOrEmpty(SVGIcon.SVGPath))
                {
                    // The handler is detached so that resetting ImageSize does not re-enter this
                    // method.
                    _svgIcon.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    _svgIcon.ImageSize = new Size(24, 24);
                    _svgIcon.PropertyChanged += _svgImage_DesignerPropertyChanged;
                    // The window icon and the title-bar icon are taken from the same rendered
                    // image. On any failure both are cleared and the icon is hidden.
                    var handle = ((Bitmap)_svgIcon.GetImage(0, 0)).GetHicon();
                    Icon = System.Drawing.Icon.FromHandle(handle);
                    btn_Icon.Image = _svgIcon.GetImage(0, 0);
                }
            }
            catch
            {
                btn_Icon.Image = null;
            }

            btn_Icon.Visible = btn_Icon.Image != null;
            // The native icon is shown only while a rendered image exists.
            ShowIcon = btn_Icon.Image != null;
            Invalidate();
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                lbl_Title.Text = value;
            }
        }

        public new bool MaximizeBox
        {
            get
            {
                return base.MaximizeBox;
            }
            set
            {
                base.MaximizeBox = value;
                // The title-bar button follows MaximizeBox so the button and the setting never
                // disagree.
                btn_Maximize.Visible = base.MaximizeBox;
            }
        }

        public new bool MinimizeBox
        {
            get
            {
                return base.MinimizeBox;
            }
            set
            {
                base.MinimizeBox = value;
                btn_Minimize.Visible = base.MinimizeBox;
            }
        }

        [DefaultValue(true)]
        public bool ShowCloseButton
        {
            get
            {
                return _showCloseButton;
            }
            set
            {
                _showCloseButton = value;
                btn_Close.Visible = _showCloseButton;
            }
        }


        [DefaultValue(true)]
        public bool TitleBarVisible
        {
            get
            {
                return _titleBarVisible;
            }
            set
            {
                _titleBarVisible = value;
                panel_Title.Visible = _titleBarVisible;
            }
        }

        public int TitleBarHeight
        {
            get
            {
                // A hidden title bar takes up no height.
                if (!TitleBarVisible) return 0;
                return panel_Title.Height;
            }
        }
    }
}
