using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.Forms
{

    /// <summary>
    /// Form Base
    /// </summary>
    public class Form_Base : Form
    {
        private IContainer components;

        public Form_Base()
        {
            InitializeComponent();
            // Clone gives this form its own Font, so disposing or changing it leaves the shared
            // default untouched.
            Font = (Font)DEFAULT_VALUES.DEFAULT_FONT.Clone();
        }

        /// <summary>
        /// Font par défaut pour l’ensemble des controls qui seront insérés sur le form
        /// </summary>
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

        /// <summary>
        /// S'occupe de changer le mdiclient lié au form si il est un container MDI
        /// Pour avoir de bonnes perfs il faut activer le style ManaualPaint runtime
        /// car VS ne l’autorise pas au design
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The MdiClient styles, colour and image are reapplied each time the handle is
            // created.
            if (IsHandleCreated)
            {
                InitializeMdiContainer();
            }
        }

        /// <summary>
        /// Surcharge Double Buffering
        /// </summary>
        [DefaultValue(false)]
        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set
            {
                base.DoubleBuffered = value;
                // Reapply the styles so the MdiClient follows the new double-buffering value.
                InitializeMdiContainer();
            }
        }

        /// <summary>
        /// SDI Or MDI ?
        /// </summary>
        [DefaultValue(false)]
        public new bool IsMdiContainer
        {
            get
            {
                return base.IsMdiContainer;
            }
            set
            {
                base.IsMdiContainer = value;
                // When this turns MDI on, the MdiClient is styled at once. When it turns MDI off,
                // InitializeMdiContainer returns without doing anything.
                InitializeMdiContainer();
            }
        }

        /// <summary>
        /// Background image
        /// </summary>
        [DefaultValue(null)]
        public new Image BackgroundImage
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

        #region MdiClient
        /// <summary>
        /// Si le form est mdi alors on va effectuer un cast sur
        /// l’objet de type MdiClient sinon rien afin d’écraser la valeur par défaut
        /// </summary>
        private void InitializeMdiContainer()
        {
            if (!IsMdiContainer) return;

            try
            {
                foreach (var item in Controls.OfType<MdiClient>())
                {
                    _mdiClient = item;
                    // The MdiClient covers the whole client area. Without this it would paint its
                    // own default colour instead of the form's.
                    item.BackColor = BackColor;
                    Type mdiCientType = typeof(MdiClient);
                    // Pour avoir de bonnes perfs il faut activer le style ManualPaint runtime, VS ne l’autorise pas au design
                    BindingFlags methodFlags = BindingFlags.Instance | BindingFlags.NonPublic;
                    // SetStyle is protected on Control, so it is reached through reflection. The
                    // four paint styles are switched on or off together, following DoubleBuffered.
                    MethodInfo setStyleMethod = mdiCientType.GetMethod("SetStyle", methodFlags);
                    object[] @params = new object[] { ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, DoubleBuffered };
                    setStyleMethod.Invoke(item, @params);

                    item.BackgroundImage = base.BackgroundImage;
                    item.BackgroundImageLayout = BackgroundImageLayout;
                }
            }
            catch 
            {
                // Do nothing
            }
        }
        #endregion

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // This works even when a child control has focus, because InitializeComponent sets
            // KeyPreview.
            if (_closeOnEscape && e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private bool _closeOnEscape = true;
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
        private MdiClient _mdiClient;

        public new void Update()
        {
            // This hides Control.Update, so it reapplies styles instead of forcing a repaint.
            // Calls made through a Control reference still reach the base Update.
            UpdateStyles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 261);
            KeyPreview = true;
            Name = "Form_Base";
            ResumeLayout(false);
        }
    }
}
