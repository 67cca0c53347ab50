/*
 * A text box that searches a linked DataGridViewEx while the user types, and offers the search
 * options in a menu opened from a docked settings button. KeyDown decides whether a key navigates
 * rows, is blocked, or is plain typing, and records that in the shared handled flag. KeyUp reads
 * that flag before it calls DataGridView.Search and shows the hit count in a tooltip. Each time
 * the menu opens it is synced from the grid's SearchSettings. Each menu click writes one setting
 * back and reruns the search with the current text. Handlers that touch the grid return early
 * while DataGridView is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using System.Drawing;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.WindowsApi;
using System.ComponentModel;
using System.Drawing.Design;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.SVG;
using ControlLibrary2015.Extensions;

namespace ControlLibrary2015.TextBoxes
{
    [Designer(typeof(ControlDesigner_TextBoxDataGridViewSearch))]
    public class TextBoxDataGridViewSearch : TextBoxEx
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Static, so the SVG is rendered only once and every instance shares the same 16x16 image.
        /// </summary>
        private static Image _settingsImage = null;
        /// <summary>
        /// Guards the search-method click handler. DropDown_Opening resets it to false at the end
        /// of each opening.
        /// </summary>
        private bool _loading = false;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem_FilterWhenSearch;
        private ToolStripMenuItem toolStripMenuItem_CaseSensitive;
        private ToolStripMenuItem toolStripMenuItem_ExactSearch;
        private ToolStripMenuItem toolStripMenuItem_StartsWith;
        private ToolStripMenuItem toolStripMenuItem_Contains;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem_EndsWith;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem_Columns;
        private ToolTip toolTip1;

        public TextBoxDataGridViewSearch()
        {
            this.InitializeComponent();
            VistaButton btn = new VistaButton();
            // The button is 24 pixels wide and two pixels taller than the client area, and it is
            // docked to the right edge of the text box.
            btn.Size = new Size(24, this.ClientSize.Height + 2);
            btn.Dock = DockStyle.Right;
            btn.ForeColor = Color.White;
            btn.Text = "";
            btn.Cursor = Cursors.Default;
            btn.ImageSize = new Size(16, 16);
            btn.ImageAlign = ContentAlignment.MiddleCenter;
            if (_settingsImage == null)
            {
                SVGImage svgImage = new SVGImage()
                {
                    SVGPath = "ControlLibrary2015.Resources.SVG.settings2.svg",
                    FillColor = DEFAULT_VALUES.DefaultButtonLook.SVGImage.FillColor
                };
                _settingsImage = svgImage.GetImage(16, 16);
            }

            btn.Image = _settingsImage;
            btn.TabStop = false;
            btn.LookAndFeel.PreventFocus = true;
            btn.LookAndFeel.DrawBorder = EDrawBorder.False;
            btn.LookAndFeel.DrawButtonColor = false;
            this.Controls.Add(btn);
            // The high word holds the right margin, so typed text stops short of the docked button
            // instead of running under it.
            WindowsApiFunctions.SendMessage(this.Handle, WindowsApiConstants.EM_SETMARGINS, (IntPtr)WindowsApiConstants.EC_RIGHTMARGIN, (IntPtr)(btn.Width << 16));

            // The columns submenu gets the same closing handler as the main menu, so ticking a
            // column leaves the submenu open as well.
            this.toolStripMenuItem_Columns.DropDown.Closing += new ToolStripDropDownClosingEventHandler(DropDown_Closing);

            btn.Click += new EventHandler(btn_Click);

            // Removing each handler before adding it leaves at most one subscription per handler.
            this.KeyUp -= new KeyEventHandler(txt_KeyUp);
            this.KeyUp += new KeyEventHandler(txt_KeyUp);
            this.KeyDown -= new KeyEventHandler(TextBoxDataGridViewSearch_KeyDown);
            this.KeyDown += new KeyEventHandler(TextBoxDataGridViewSearch_KeyDown);
        }

        /// <summary>
        /// Builds the options menu: a filter toggle, a case toggle, four search-method items (the
        /// exact-match one hidden), and a Columns entry whose submenu DropDown_Opening fills later.
        /// All four method items share one click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem_FilterWhenSearch = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItem_CaseSensitive = new ToolStripMenuItem();
            this.toolStripMenuItem_ExactSearch = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripMenuItem_StartsWith = new ToolStripMenuItem();
            this.toolStripMenuItem_Contains = new ToolStripMenuItem();
            this.toolStripMenuItem_EndsWith = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripMenuItem_Columns = new ToolStripMenuItem();
            this.toolTip1 = new ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem_FilterWhenSearch,
                this.toolStripSeparator1,
                this.toolStripMenuItem_CaseSensitive,
                this.toolStripMenuItem_ExactSearch,
                this.toolStripSeparator2,
                this.toolStripMenuItem_StartsWith,
                this.toolStripMenuItem_Contains,
                this.toolStripMenuItem_EndsWith,
                this.toolStripSeparator3,
                this.toolStripMenuItem_Columns});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(295, 176);
            this.contextMenuStrip1.Closing += new ToolStripDropDownClosingEventHandler(this.DropDown_Closing);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.DropDown_Opening);
            // 
            // toolStripMenuItem_FilterWhenSearch
            // 
            this.toolStripMenuItem_FilterWhenSearch.Name = "toolStripMenuItem_FilterWhenSearch";
            this.toolStripMenuItem_FilterWhenSearch.Size = new Size(294, 22);
            this.toolStripMenuItem_FilterWhenSearch.Text = "Filtreaza datele";
            this.toolStripMenuItem_FilterWhenSearch.Click += new EventHandler(this.toolStripMenuItem_FilterData_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(291, 6);
            // 
            // toolStripMenuItem_CaseSensitive
            // 
            this.toolStripMenuItem_CaseSensitive.Name = "toolStripMenuItem_CaseSensitive";
            this.toolStripMenuItem_CaseSensitive.Size = new Size(294, 22);
            this.toolStripMenuItem_CaseSensitive.Text = "Distinctie intre caractere mari si mici";
            this.toolStripMenuItem_CaseSensitive.Click += new EventHandler(this.toolStripMenuItem_CaseSensitive_Click);
            // 
            // toolStripMenuItem_ExactSearch
            // 
            this.toolStripMenuItem_ExactSearch.Name = "toolStripMenuItem_ExactSearch";
            this.toolStripMenuItem_ExactSearch.Size = new Size(294, 22);
            this.toolStripMenuItem_ExactSearch.Text = "Cautare exacta";
            this.toolStripMenuItem_ExactSearch.Visible = false;
            this.toolStripMenuItem_ExactSearch.Click += new EventHandler(this.toolStripMenuItem_ExactSearch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(291, 6);
            // 
            // toolStripMenuItem_StartsWith
            // 
            this.toolStripMenuItem_StartsWith.Name = "toolStripMenuItem_StartsWith";
            this.toolStripMenuItem_StartsWith.Size = new Size(294, 22);
            this.toolStripMenuItem_StartsWith.Text = "Textul cautat incepe cu textul introdus";
            this.toolStripMenuItem_StartsWith.Click += new EventHandler(this.toolStripMenuItem_ExactSearch_Click);
            // 
            // toolStripMenuItem_Contains
            // 
            this.toolStripMenuItem_Contains.Name = "toolStripMenuItem_Contains";
            this.toolStripMenuItem_Contains.Size = new Size(294, 22);
            this.toolStripMenuItem_Contains.Text = "Textul cautat contine textul introdus";
            this.toolStripMenuItem_Contains.Click += new EventHandler(this.toolStripMenuItem_ExactSearch_Click);
            // 
            // toolStripMenuItem_EndsWith
            // 
            this.toolStripMenuItem_EndsWith.Name = "toolStripMenuItem_EndsWith";
            this.toolStripMenuItem_EndsWith.Size = new Size(294, 22);
            this.toolStripMenuItem_EndsWith.Text = "Textul cautat se termina cu textul introdus";
            this.toolStripMenuItem_EndsWith.Click += new EventHandler(this.toolStripMenuItem_ExactSearch_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(291, 6);
            // 
            // toolStripMenuItem_Columns
            // 
            this.toolStripMenuItem_Columns.Name = "toolStripMenuItem_Columns";
            this.toolStripMenuItem_Columns.Size = new Size(294, 22);
            this.toolStripMenuItem_Columns.Text = "Coloane";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// A plain auto-property: setting it does not run a search. The columns submenu is filled
        /// from the grid present the first time the menu opens and is not rebuilt afterward.
        /// </summary>
        [Category("Proprietatile mele")]
        [Description("DataGridView-ul la care se vor aplica functionalitatile Control-ului.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        [Editor(typeof(UITypeEditor_DataGridViewEx), typeof(UITypeEditor))]
        public DataGridViewEx DataGridView { get; set; }
        #endregion

        /// <summary>
        /// KeyDown sets this for arrow keys and for keys blocked during grid editing, and clears it
        /// for any other key. KeyUp skips the search while it is set, so moving between rows does
        /// not rerun the search.
        /// </summary>
        private bool handled = false;
        #region EVENTS

        void btn_Click(object sender, EventArgs e)
        {
            VistaButton btn = sender as VistaButton;
            // The position is relative to the button: x 0, and y equal to the button's Bottom plus
            // 2.
            this.contextMenuStrip1.Show(btn, 0, btn.Bottom + 2);
        }

        /// <summary>
        /// Search returns a count. A negative count hides the tooltip without showing a new one.
        /// Zero or more shows, for example, "12 rezultate!" for 1000 ms, anchored on the first
        /// child control.
        /// </summary>
        void txt_KeyUp(object sender, EventArgs e)
        {
            if (this.DataGridView == null || handled)
            {
                return;
            }
            int result = this.DataGridView.Search(this.Text);
            this.toolTip1.Hide(this.Controls[0]);
            if (result >= 0)
            {
                this.toolTip1.Show(result.ToString() + " rezultate!", this.Controls[0], 1000);
            }
        }

        void TextBoxDataGridViewSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            // Up and Down move the grid's binding source by one row and are marked handled, so the
            // caret does not move inside the text. They are swallowed even when there is no
            // binding source.
            if (e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                handled = true;
                if (this.DataGridView.BS != null)
                {
                    this.DataGridView.BS.MoveNext();
                }
                return;
            }

            if (e.KeyCode == Keys.Up)
            {
                this.handled = true;
                e.Handled = true;
                if (this.DataGridView.BS != null)
                {
                    this.DataGridView.BS.MovePrevious();
                }
                return;
            }

            // While the grid's draderexControl reports edit mode, every other key is suppressed so
            // the search text cannot change. A one-second tooltip asks the user to finish editing.
            if (this.DataGridView.draderexControl != null && this.DataGridView.draderexControl.InEditMode)
            {
                e.Handled = true;
                handled = true;
                e.SuppressKeyPress = true;
                this.toolTip1.Hide(this.Controls[0]);
                this.toolTip1.Show("Incheiati editarea!", this.Controls[0], 1000);
                return;
            }
            // Any other key clears the flag so the KeyUp that follows runs a search.
            handled = false;
        }

        /// <summary>
        /// Copies the grid's current settings into the check marks each time the menu opens, so
        /// changes made elsewhere show up. Nothing happens when no grid is linked.
        /// </summary>
        void DropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }
            this.toolStripMenuItem_CaseSensitive.Checked = this.DataGridView.Settings.SearchSettings.CaseSensitive;
            this.toolStripMenuItem_FilterWhenSearch.Checked = this.DataGridView.Settings.SearchSettings.FilterWhenSearch;
            switch (this.DataGridView.Settings.SearchSettings.SearchMethod)
            {
                case ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals:
                    this.toolStripMenuItem_ExactSearch.Checked = true;
                    break;

                case ControlLibrary2015.Datagrids.Classes.SearchMethod.StartsWith:
                    this.toolStripMenuItem_StartsWith.Checked = true;
                    break;

                case ControlLibrary2015.Datagrids.Classes.SearchMethod.Contains:
                    this.toolStripMenuItem_Contains.Checked = true;
                    break;

                case ControlLibrary2015.Datagrids.Classes.SearchMethod.EndsWith:
                    this.toolStripMenuItem_EndsWith.Checked = true;
                    break;
                default:
                    break;
            }
            // The submenu is built only on the first opening. Later openings keep its items and
            // their check marks as they are.
            if (this.toolStripMenuItem_Columns.DropDownItems.Count == 0)
            {
                // The "all columns" entry always goes first, and the column click handler
                // recognizes it by that index, 0.
                ToolStripMenuItem mItem = new ToolStripMenuItem("Toate coloanele");
                // An empty tag marks the "all columns" entry; the click handler tells it apart by
                // its position as the first item.
                mItem.Tag = string.Empty;
                this.toolStripMenuItem_Columns.DropDownItems.Add(mItem);
                mItem.Click += new EventHandler(toolStripMenuItemColoana_Click);
                // The initial check marks come from SearchColumnsInternal, while the column click
                // handler edits SearchColumns.
                List<string> searchColumns = this.DataGridView.Settings.SearchSettings.SearchColumnsInternal;
                foreach (DataGridViewColumn dgvcol in this.DataGridView.Columns)
                {
                    // Scroll-bar helper columns and bool columns are left out, so neither can be
                    // picked for searching.
                    if (dgvcol is DataGridViewScrollBarHelperColumn || dgvcol.ValueType == typeof(bool))
                    {
                        continue;
                    }
                    mItem = new ToolStripMenuItem(dgvcol.HeaderText);
                    // The tag holds the column's DataPropertyName, the key stored in the search
                    // column lists.
                    mItem.Tag = dgvcol.DataPropertyName;
                    mItem.Click += new EventHandler(toolStripMenuItemColoana_Click);
                    if (searchColumns.Contains(dgvcol.DataPropertyName))
                    {
                        mItem.Checked = true;
                    }
                    this.toolStripMenuItem_Columns.DropDownItems.Add(mItem);
                }
            }
            // A count of 2 means the "all columns" entry plus a single column, which leaves no
            // real choice, so the Columns entry is hidden.
            if (this.toolStripMenuItem_Columns.DropDownItems.Count == 2)
            {
                this.toolStripMenuItem_Columns.Visible = false;
            }
            this._loading = false;
        }

        /// <summary>
        /// Cancels closing when an item was clicked, so several options can be toggled in one
        /// visit. Other close reasons, such as a click outside, still close the menu.
        /// </summary>
        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
            }
        }

        private void toolStripMenuItem_FilterData_Click(object sender, EventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }
            // The check mark is flipped first and then copied into the setting, which keeps the
            // menu and the grid in step. The search then reruns so the new mode takes effect at
            // once.
            this.toolStripMenuItem_FilterWhenSearch.Checked = !this.toolStripMenuItem_FilterWhenSearch.Checked;
            this.DataGridView.Settings.SearchSettings.FilterWhenSearch = this.toolStripMenuItem_FilterWhenSearch.Checked;
            this.DataGridView.Search(this.Text);
        }

        private void toolStripMenuItem_CaseSensitive_Click(object sender, EventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }
            // Follows the same order as the filter toggle: flip the mark, store it, then search
            // again with the current text.
            this.toolStripMenuItem_CaseSensitive.Checked = !this.toolStripMenuItem_CaseSensitive.Checked;
            this.DataGridView.Settings.SearchSettings.CaseSensitive = this.toolStripMenuItem_CaseSensitive.Checked;
            this.DataGridView.Search(this.Text);
        }

        /// <summary>
        /// Shared by the four method items. The clicked item is checked, and every other top-level
        /// item except the two toggles is unchecked. The chain below then picks the method from the
        /// one item left checked, and the search reruns.
        /// </summary>
        private void toolStripMenuItem_ExactSearch_Click(object sender, EventArgs e)
        {
            if (this._loading || this.DataGridView == null)
            {
                return;
            }
            ToolStripMenuItem current = sender as ToolStripMenuItem;
            current.Checked = true;
            foreach (ToolStripMenuItem item in this.contextMenuStrip1.Items.OfType<ToolStripMenuItem>())
            {
                if (item != this.toolStripMenuItem_CaseSensitive && item != this.toolStripMenuItem_FilterWhenSearch && item != current)
                {
                    item.Checked = false;
                }
            }

            if (this.toolStripMenuItem_ExactSearch.Checked)
            {
                this.DataGridView.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals;
            }
            else if (this.toolStripMenuItem_StartsWith.Checked)
            {
                this.DataGridView.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.StartsWith;
            }
            else if (this.toolStripMenuItem_Contains.Checked)
            {
                this.DataGridView.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Contains;
            }
            else if (this.toolStripMenuItem_EndsWith.Checked)
            {
                this.DataGridView.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.EndsWith;
            }
            this.DataGridView.Search(this.Text);
        }

        private void toolStripMenuItemColoana_Click(object sender, EventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }
            ToolStripMenuItem tsColumn = sender as ToolStripMenuItem;
            // Edits the list that SearchSettings returns, in place. An empty list is first seeded
            // from SearchColumnsInternal, the same list behind the initial check marks, so
            // unticking starts from that set.
            List<string> searchColumns = this.DataGridView.Settings.SearchSettings.SearchColumns;
            if (searchColumns.Count == 0) searchColumns.AddRange(this.DataGridView.Settings.SearchSettings.SearchColumnsInternal);

            // Index 0 is the "all columns" entry. When it is unchecked, a click ticks every column
            // and adds each missing key. When it is already checked, a click only reruns the
            // search.
            if (tsColumn == this.toolStripMenuItem_Columns.DropDownItems[0])
            {
                if (!tsColumn.Checked)
                {
                    tsColumn.Checked = true;
                    for (int i = 1; i < this.toolStripMenuItem_Columns.DropDownItems.Count; i++)
                    {
                        (this.toolStripMenuItem_Columns.DropDownItems[i] as ToolStripMenuItem).Checked = true;
                        if (!searchColumns.Contains(this.toolStripMenuItem_Columns.DropDownItems[i].Tag.ToString()))
                        {
                            searchColumns.Add(this.toolStripMenuItem_Columns.DropDownItems[i].Tag.ToString());
                        }
                    }
                }
                this.DataGridView.Search(this.Text);
            }
            else
            {
                (this.toolStripMenuItem_Columns.DropDownItems[0] as ToolStripMenuItem).Checked = false;
                // The "all columns" mark is already cleared here. If the clicked column is checked
                // and the list holds a single key, the click does nothing, so the last search
                // column cannot be removed.
                if (tsColumn.Checked && searchColumns.Count == 1)
                {
                    return;
                }
                tsColumn.Checked = !tsColumn.Checked;
                if (tsColumn.Checked)
                {
                    searchColumns.Add(tsColumn.Tag.ToString());
                }
                else
                {

                    searchColumns.Remove(tsColumn.Tag.ToString());
                    // Unchecks every item whose tag matches, which also covers two grid columns
                    // that share one DataPropertyName.
                    for (int i = 1; i < this.toolStripMenuItem_Columns.DropDownItems.Count; i++)
                    {
                        if ((this.toolStripMenuItem_Columns.DropDownItems[i] as ToolStripMenuItem).Tag.ToString() == tsColumn.Tag.ToString())
                        {
                            (this.toolStripMenuItem_Columns.DropDownItems[i] as ToolStripMenuItem).Checked = false;
                        }
                    }


                }
                this.DataGridView.Search(this.Text);
            }
        }

        #endregion


    }
}
