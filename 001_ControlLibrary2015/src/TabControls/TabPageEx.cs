/*
 * Wraps a tab page that can host a Form and keep per-tab display settings. When a hosted form
 * closes, the page undoes any merge of that form's main menu into the host's main menu and takes
 * itself out of its parent TabControl. The form's close handlers are attached in the Form
 * constructor and moved by the TabForm setter, so exactly one hosted form reaches the page at a
 * time. Text changes are copied to an attached TabButton, and TabForeColor changes repaint the
 * parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.TabControls
{
    [Designer(typeof(ScrollableControlDesigner))]
    public class TabPageEx : TabPage
    {
        private Form _tabForm;
        private bool closable;

        /// <summary>
        /// Optional button that mirrors this page's caption; while it is null, text changes stay on
        /// the page only.
        /// </summary>
        internal CustomUserControl.TabButton TabButton { get; set; }

        public TabPageEx()
        { Cursor = Cursors.Arrow; }

        public TabPageEx(string tabPageName)
        {
            Cursor = Cursors.Arrow;
            Text = tabPageName;
            _tabForm = null;
        }

        /// <summary>
        /// The caption is copied from the form once here; later changes to the form's Text do not
        /// reach the page.
        /// </summary>
        public TabPageEx(Form tabForm)
        {
            Cursor = Cursors.Arrow;
            _tabForm = tabForm;
            // The form's handlers are attached here so the page can react when its hosted form
            // closes; the TabForm setter moves both to a new form.
            _tabForm.FormClosing += _tabForm_FormClosing;
            _tabForm.FormClosed += _tabForm_FormClosed;
            Text = tabForm.Text;
        }

        void _tabForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        void _tabForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A hosted form that closes itself takes its menu items and its page with it.
            TabControl tabControl = Parent as TabControl;
            if (tabControl == null) return;
            // The merge is reverted only when the host and the hosted form each have a main menu
            // and the two menus are different objects.
            MenuStrip hostMenu = tabControl.FindForm()?.MainMenuStrip;
            if (hostMenu != null && _tabForm.MainMenuStrip != null && hostMenu != _tabForm.MainMenuStrip)
                ToolStripManager.RevertMerge(hostMenu, _tabForm.MainMenuStrip);
            tabControl.TabPages.Remove(this);
        }

        /// <summary>
        /// The override carries only the DefaultValue attribute, which matches the Arrow cursor set
        /// by every constructor, so the designer does not write Arrow out as a changed value.
        /// </summary>
        [DefaultValue(typeof(Cursor), "Arrow")]
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Keeps the TabButton's caption in step with the page's Text.
            if (TabButton != null)
            {
                TabButton.Text = Text;
            }
        }

        #region Proprietatile mele

        #region public bool Enabled
        private bool _enabled = true;
        [Category("Proprietatile mele"), Browsable(true), DefaultValue(true)]
        public bool Enabled
        {
            get { return _enabled; }
            // The value lives in this page's own field rather than the control's base enabled
            // state, and EnabledChanged is raised on every set, even when the value is unchanged.
            set
            {
                _enabled = value;
                OnEnabledChanged(new EventArgs());
            }
        }
        #endregion

        #region public bool Closable
        [Category("Proprietatile mele"), DefaultValue(false)]
        public bool Closable
        {
            get { return closable; }
            set { closable = value; }
        }
        #endregion

        #region public Color TabForeColor
        private Color _tabForeColor = SystemColors.ControlText;
        [Category("Proprietatile mele")]
        [DefaultValue(typeof(Color), "ControlText")]
        public Color TabForeColor
        {
            get
            {
                return _tabForeColor;
            }
            // Invalidating the parent makes it repaint, so the new tab color shows at once.
            set
            {
                _tabForeColor = value;
                if (Parent != null)
                {
                    ((TabControl)Parent).Invalidate();
                }

            }

        }
        #endregion

        #region public Form TabForm
        [Browsable(false), DefaultValue(null)]
        public Form TabForm
        {
            get { return _tabForm; }
            set
            {
                // Null is accepted for both the old and the new form, so the setter can attach a
                // form, swap it for another, or detach it.
                if (_tabForm != null)
                {
                    _tabForm.FormClosing -= _tabForm_FormClosing;
                    _tabForm.FormClosed -= _tabForm_FormClosed;
                }
                // The old form's handlers are removed first so a replaced form no longer reaches
                // this page.
                _tabForm = value;
                if (_tabForm != null)
                {
                    _tabForm.FormClosing += _tabForm_FormClosing;
                    _tabForm.FormClosed += _tabForm_FormClosed;
                }

            }
        }
        #endregion

        #region public event OnTabPageCloseDelegate TabPageClosing
        public delegate void OnTabPageCloseDelegate(object sender, CloseEventArgs e);
        public event OnTabPageCloseDelegate TabPageClosing;
        #endregion

        #region public virtual void OnTabPageClosing(object sender,CloseEventArgs e)
        /// <summary>
        /// The caller's sender is passed through to the handlers as given rather than replaced with
        /// this page.
        /// </summary>
        public virtual void OnTabPageClosing(object sender, CloseEventArgs e)
        {
            TabPageClosing?.Invoke(sender, e);
        }
        #endregion

        internal bool isFirstMouseDown = true;
        #endregion

    }
}
