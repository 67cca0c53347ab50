/*
 * A fill-docked, auto-scrolling panel that makes up one tab page. Once a TabButton is linked, the
 * page's caption is the button's text, and enabling or disabling the page passes to that button.
 * The owning tab control is found two parents up, and the page's index is its position among the
 * container's pages.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    [Designer(typeof(TabPagePanelDesigner))]
    public class TabPagePanel : Panel
    {
        /// <summary>
        /// Holds the caption only while no button is linked.
        /// </summary>
        private string _tabText = "";

        public TabPagePanel() {
            InitializeComponent();
            this.AutoScroll = true;
        }

        public TabPagePanel(string tabPageText) {
            InitializeComponent();
            this.AutoScroll = true;
            this.TabText = tabPageText;
        }

        /// <summary>
        /// Sets only the page's side of the link; the button's TabPage is not set here.
        /// </summary>
        public TabPagePanel(TabButton tabButton) {
            InitializeComponent();
            this.TabButton = tabButton;
            this.AutoScroll = true;
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.Dock = DockStyle.Fill;
            AutoScroll = true;
            this.ResumeLayout(false);
        }

        [Browsable(false)]
        public TabButton TabButton {
            get;
            // Set by TabButton's TabPage setter, which keeps both ends of the link pointing at
            // each other.
            internal set;
        }

        public void SelectTab() {
            this.TabButton?.SelectTab();
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string TabText {
            get
            {
                if (this.TabButton != null) {
                    return this.TabButton.Text;
                }
                return this._tabText;
            }
            set
            {
                this._tabText = value;
                if (this.TabButton != null) {
                    this.TabButton.Text = value;
                }
            }
        }

        protected override void OnEnabledChanged(System.EventArgs e) {
            base.OnEnabledChanged(e);
            if (this.TabButton != null) {
                // A disabled page disables its button, and SelectTab then returns early for it.
                this.TabButton.Enabled = this.Enabled;
            }
        }

        /// <summary>
        /// True matches what every constructor sets, so the designer writes the value only when it
        /// is turned off.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoScroll {
            get {
                return base.AutoScroll;
            }
            set {
                base.AutoScroll = value;
            }
        }

        [Browsable(false)]
        public TabControlCustom TabControl {
            get {
                try {
                    // The page's parent is the container and the container's parent is the tab
                    // control; any other nesting, or a missing parent, gives null.
                    return (TabControlCustom)this.Parent.Parent;
                } catch {
                    return null;
                }
            }
        }

        public int Index {
            get {
                // This is only meaningful while the page sits in a tab control's container.
                return this.TabControl.TabContainer.Controls.IndexOf(this);
            }
        }
    }
}
