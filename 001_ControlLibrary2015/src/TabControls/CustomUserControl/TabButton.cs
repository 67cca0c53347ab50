/*
 * A tab header button: a radio-style button linked one-to-one with a TabPagePanel, whose click
 * shows that page, hides the sibling pages and makes itself the only bordered button in the strip.
 * Linking goes through the TabPage setter, which also points the page back at the button and
 * copies the caption across. After a selection the button records the page in the owning tab
 * control, repaints the container border and separator, and raises the control's selected event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ControlLibrary2015.RadioButtons;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.CheckBoxes;
using ControlLibrary2015.CheckBoxes.Classes;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.TabControls.CustomUserControl {
    [Designer(typeof(TabButtonDesigner))]
    public class TabButton : VistaRadioButton, ILookAndFeelCheckableButton {
        private TabPagePanel _tabPage;
        private LookAndFeelCheckBox _defaultLookAndFeel;

        public TabButton(bool usedForDefaultValues = false) : base(usedForDefaultValues) 
        {
            this.InitializeComponent();
            this.Cursor = Cursors.Hand;
        }

        public TabButton() 
        {
            this.InitializeComponent();
            this.Cursor = Cursors.Hand;
        }

        public override TextFormatFlags GetTextFormatFlags() {
            // Clears only the TextBoxControl flag and keeps every other flag the base chooses, so
            // captions are not laid out with edit-control text rules.
            return base.GetTextFormatFlags() & ~(TextFormatFlags.TextBoxControl);
        }

        /// <summary>
        /// Returning early for a disabled button or an unlinked page skips the selected event. An
        /// exception inside the try is shown in a message box, and the event is still raised
        /// afterwards.
        /// </summary>
        internal void SelectTab() {
            try {
                if (!this.Enabled) {
                    return;
                }

                if (this.TabPage == null) {
                    return;
                }

                this.Checked = true;

                this.TabPage.Visible = true;
                // Every child of the page's parent is cast to TabPagePanel; a child of another
                // type throws, and the catch below reports it.
                foreach (TabPagePanel tabPageX in this.TabPage.Parent.Controls) {
                    if (tabPageX != TabPage) {
                        tabPageX.Hide();
                    }
                }
                this.TabPage.TabControl.TabPanelButtons.ScrollControlIntoView(this);
                // The separator shows only when neither the page nor the container draws a border.
                this.TabPage.TabControl.panel_Separator.Visible = this.TabPage.BorderStyle == BorderStyle.None && this.TabPage.TabControl.TabContainer.BorderStyle == BorderStyle.None;
                this.TabPage.TabControl._selectedTab = this.TabPage;
                this.TabPage.TabControl.TabContainer.RedrawBorder();
                this.TabPage.TabControl.panel_Separator.Invalidate();
                // The side facing the page is left open: Top alignment draws left, top and right
                // but no bottom edge, so the selected tab runs into its page.
                switch (this.TabPage.TabControl.TabAlignment) {
                    case TabAlignment.Top:
                        this.LookAndFeel.BorderStyle = BorderStyles.Left | BorderStyles.Top | BorderStyles.Right;
                        break;
                    case TabAlignment.Bottom:
                        this.LookAndFeel.BorderStyle = BorderStyles.Left | BorderStyles.Right | BorderStyles.Bottom;
                        break;
                    case TabAlignment.Left:
                        this.LookAndFeel.BorderStyle = BorderStyles.Left | BorderStyles.Top | BorderStyles.Bottom;
                        break;
                    case TabAlignment.Right:
                        this.LookAndFeel.BorderStyle = BorderStyles.Top | BorderStyles.Right | BorderStyles.Bottom;
                        break;
                }
                this.LookAndFeel.DrawBorder = EDrawBorder.True;
                // Only the selected button keeps a border; it is switched off on every other
                // button in the strip.
                foreach (TabButton tabButtonX in this.TabPage.TabControl.TabPanelButtons.Controls) {
                    if (tabButtonX != this) {
                        tabButtonX.LookAndFeel.DrawBorder = EDrawBorder.False;
                    }
                }                
            }
            catch (Exception ex) {
                MessageBox.Show(Functions.GetFullErrorMessage(ex, true));
            }
            this.TabPage.TabControl?.OnTabControlCustomSelected(this.TabPage.TabControl, new TabControlCustomSelectedEventArgs() { TabPage = this.TabPage });
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public TabPagePanel TabPage {
            get {
                return this._tabPage;
            }
            // A null page only clears the link and leaves Text unchanged. Text is copied before
            // the back-link is set, so it reads the page's current caption, which comes from a
            // button already linked to that page if there is one.
            set {
                this._tabPage = value;
                if (this._tabPage == null) {
                    return;
                }
                Text = this._tabPage.TabText;
                this._tabPage.TabButton = this;
            }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            SelectTab();
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            TabPage?.TabControl.RefreshInterface();
            TabPage?.TabControl.Invalidate();
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.LookAndFeel.BorderColor = Color.Silver;
            this.LookAndFeel.BorderStyle = BorderStyles.Left | BorderStyles.Top | BorderStyles.Right;
            this.LookAndFeel.CheckColor = Color.Empty;
            this.LookAndFeel.DrawBorder = EDrawBorder.True;
            this.LookAndFeel.PreventFocus = true;
            this.Margin = new Padding(0);
            this.Name = "TabButton";
            this.Size = new Size(110, 32);
            this.ResumeLayout(false);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override LookAndFeelCheckBox DefaultLookAndFeel {
            get {
                // Without an explicit value, an ordinary button falls back to the shared
                // tab-button defaults. A button built for default values returns its own field,
                // even when that field is null.
                if (this._defaultLookAndFeel == null && !this.UsedForDefaultValues) {
                    return DEFAULT_VALUES.DefaultTabButtonLook.LookAndFeel;
                }
                return this._defaultLookAndFeel;
            }
            set {
                this._defaultLookAndFeel = value;
            }
        }
    }

    public class TabButtonArrow : VistaButtonBase {
        public TabButtonArrow() : base(false) { }
    }
}
