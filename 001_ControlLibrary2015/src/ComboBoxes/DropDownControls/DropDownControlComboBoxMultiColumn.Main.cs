/*
 * Builds the drop-down panel of a multi-column combo box: a read-only grid fills the panel, with a
 * status strip below it holding an add button and a search-settings menu. Clicks in the menu write
 * into the parent combo's grid search settings (case sensitivity, filtering, search method and
 * searched columns), then rerun the grid search with the combo's current text. Opening the
 * settings menu first copies the current settings into the check marks and builds the column
 * submenu. Both menus stay open when an item is clicked, and each window message goes first to a
 * hosting popup so it can handle resizing.
 */
using System.Linq;
using System;
using System.Windows.Forms;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.ToolStripCustomItems;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Extensions.Design;
using System.ComponentModel;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.PopupControl;

namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    [ToolboxItem(false)]
    public partial class DropDownControlComboBoxMultiColumn : UserControl
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; every handler reaches the grid and its search settings
        /// through it.
        /// </summary>
        private ComboBoxMultiColumn _parentComboBox;
        /// <summary>
        /// The search-method click handler returns early while this is true; the menu-opening
        /// handler sets it to false at its end.
        /// </summary>
        private bool loading;

        #endregion

        #region Properties Region

        internal ComboBoxMultiColumn ParentCombobox
        {
            get { return _parentComboBox; }
        }

        #endregion

        #region Constructors Region

        public DropDownControlComboBoxMultiColumn(ComboBoxMultiColumn parentComboBox)
        {
            InitializeComponent();

            _parentComboBox = parentComboBox;

            this.MinimumSize = new System.Drawing.Size(10, 10);
            // With the designer size of 176 by 252, the panel can grow up to 528 by 756 and shrink
            // down to 10 by 10.
            this.MaximumSize = new System.Drawing.Size(this.Size.Width * 3, this.Size.Height * 3);
            this.DoubleBuffered = true;
            // Redraws the whole panel on every resize, so the border drawn in WndProc follows the
            // new size.
            this.ResizeRedraw = true;

            //trebuie adaugat datagrid-ul explicit la controls container-ul, altfel pierdem proprietatile 
            //setate in design-time legate de container care se creeaza
            if (DesignMode)
            {
                if (this.dataGridViewEx1.Site == null)
                {
                    this.Site.Container.Add(this.dataGridViewEx1);
                }
            }

            // Opening refreshes the check marks from the current settings. Closing is attached to
            // both the settings menu and the column submenu, so neither one closes when an item is
            // clicked.
            toolStripButton_SearchSettings.DropDown.Opening += DropDown_Opening;
            toolStripButton_SearchSettings.DropDown.Closing += DropDown_Closing;

            toolStripMenuItem_Coloane.DropDown.Closing += DropDown_Closing;


            #region LookAndFeel

            // Takes the grid's default look from the library defaults and clears the grid's own
            // LookAndFeel.
            this.dataGridViewEx1.DefaultLookAndFeel = DEFAULT_VALUES.DefaultDataGridViewComboBoxLook.LookAndFeel;
            this.dataGridViewEx1.LookAndFeel = null;

            #endregion
        }
        #endregion

        #region Events Region

        /// <summary>
        /// Runs each time the search-settings menu opens, so the check marks show settings that
        /// were changed elsewhere. Only the item of the current search method is checked here; the
        /// other method items keep whatever state they had.
        /// </summary>
        private void DropDown_Opening(object sender, CancelEventArgs e)
        {
            this.toolStripMenuItem_CaseSensitive.Checked = _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.CaseSensitive;
            this.toolStripMenuItem_FilterWhenSearch.Checked = _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.FilterWhenSearch;

            switch (this._parentComboBox.DataGridViewComboBox.Settings.SearchSettings.SearchMethod)
            {
                case SearchMethod.Equals:
                    toolStripMenuItem_CautareExacta.Checked = true;
                    break;
                case SearchMethod.StartsWith:
                    toolStripMenuItem_StartsWith.Checked = true;
                    break;
                case SearchMethod.Contains:
                    toolStripMenuItem_Contains.Checked = true;
                    break;
                case SearchMethod.EndsWith:
                    toolStripMenuItem_EndsWith.Checked = true;
                    break;
                default:
                    break;
            }
            // The column submenu is built only on the first opening and reused on later ones, so
            // columns added to the grid after that do not appear in it.
            if (toolStripMenuItem_Coloane.DropDownItems.Count == 0)
            {
                var tsmi = new ToolStripMenuItem("Toate coloanele");
                // The "all columns" item is the first item; the click handler tells it apart by
                // that position.
                tsmi.Tag = "";
                toolStripMenuItem_Coloane.DropDownItems.Add(tsmi);
                tsmi.Click += toolStripMenuItemColoana_Click;
                // The first check marks come from SearchColumnsInternal. The click handler copies
                // this same list into SearchColumns when SearchColumns is empty.
                var Headers = _parentComboBox.SearchSettings.SearchColumnsInternal;
                foreach (DataGridViewColumn item in _parentComboBox.DataGridViewComboBox.Columns)
                {
                    // Scroll-bar helper columns and boolean columns are never offered for search.
                    // Each remaining column's item carries its DataPropertyName in Tag, which is
                    // the value the search column lists hold.
                    if (item is DataGridViewScrollBarHelperColumn)
                        continue;
                    if (item.ValueType == typeof(bool))
                        continue;

                    tsmi = new ToolStripMenuItem(item.HeaderText);
                    tsmi.Tag = item.DataPropertyName;

                    tsmi.Click += toolStripMenuItemColoana_Click;
                    if (Headers.Contains(item.DataPropertyName))
                    {
                        tsmi.Checked = true;
                    }
                    toolStripMenuItem_Coloane.DropDownItems.Add(tsmi);
                }
            }

            // Two items means the all-columns entry plus a single searchable column, so there is
            // nothing to choose and the submenu and its separator are hidden.
            if (this.toolStripMenuItem_Coloane.DropDownItems.Count == 2)
            {
                toolStripMenuItem_Coloane.Visible = false;
                toolStripSeparator_Coloane.Visible = false;
            }

            loading = false;
        }

        /// <summary>
        /// Keeps the column check marks and the SearchColumns list in step, then searches again. An
        /// empty SearchColumns is first filled from SearchColumnsInternal, so a toggle starts from
        /// the set of columns being searched. Example: if SearchColumns is empty and the internal
        /// list is {Name, Code}, unchecking Code leaves {Name}.
        /// </summary>
        private void toolStripMenuItemColoana_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            var Columns = _parentComboBox.SearchSettings.SearchColumns;
            if (Columns.Count == 0) Columns.AddRange(_parentComboBox.SearchSettings.SearchColumnsInternal);
            // Item 0 is the all-columns entry. If it is unchecked, clicking it checks every column
            // and adds each one that is missing. If it is checked, clicking it unchecks and
            // removes every column except the DisplayMember one, and does nothing when
            // DisplayMember is empty.
            if (tsmi == toolStripMenuItem_Coloane.DropDownItems[0])
            {
                if (!tsmi.Checked)
                {
                    tsmi.Checked = true;
                    for (int i = 1; i < toolStripMenuItem_Coloane.DropDownItems.Count; i++)
                    {
                        (toolStripMenuItem_Coloane.DropDownItems[i] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                        if (!Columns.Contains(toolStripMenuItem_Coloane.DropDownItems[i].Tag.ToString()))
                        {
                            Columns.Add(toolStripMenuItem_Coloane.DropDownItems[i].Tag.ToString());
                        }
                    }
                }
                else
                {
                    if (_parentComboBox.DisplayMember != "")
                    {
                        tsmi.Checked = false;
                        for (int i = 1; i < toolStripMenuItem_Coloane.DropDownItems.Count; i++)
                        {
                            if (toolStripMenuItem_Coloane.DropDownItems[i].Tag.ToString() != _parentComboBox.DisplayMember)
                            {
                                (toolStripMenuItem_Coloane.DropDownItems[i] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                                if (Columns.Contains(toolStripMenuItem_Coloane.DropDownItems[i].Tag.ToString()))
                                {
                                    Columns.Remove(toolStripMenuItem_Coloane.DropDownItems[i].Tag.ToString());
                                }
                            }
                        }
                    }
                }
                _parentComboBox.DataGridViewComboBox.Search(_parentComboBox.Text);
            }
            else
            {
                (toolStripMenuItem_Coloane.DropDownItems[0] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                if (tsmi.Checked && Columns.Count == 1)//daca deja este o singura coloana care e bifata, nu mai putem sa o debifam
                {
                    return;
                }

                // Toggles the clicked column. When the column is unchecked, the loop also unchecks
                // any other item bound to the same DataPropertyName.
                tsmi.Checked = !tsmi.Checked;
                if (tsmi.Checked)
                {
                    Columns.Add(tsmi.Tag.ToString());
                }
                else
                {
                    Columns.Remove(tsmi.Tag.ToString());
                    for (int i = 1; i < toolStripMenuItem_Coloane.DropDownItems.Count; i++)
                    {
                        if ((toolStripMenuItem_Coloane.DropDownItems[i] as System.Windows.Forms.ToolStripMenuItem).Tag.ToString() == tsmi.Tag.ToString())
                        {
                            (toolStripMenuItem_Coloane.DropDownItems[i] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                        }
                    }
                }
                _parentComboBox.DataGridViewComboBox.Search(_parentComboBox.Text);
            }
        }

        /// <summary>
        /// Cancels the close only when an item was clicked, so several options can be toggled in
        /// one visit; for any other close reason the menu still closes.
        /// </summary>
        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                e.Cancel = true;
        }

        /// <summary>
        /// Each message goes first to a hosting Popup. When ProcessResizing reports that it handled
        /// the message, the base procedure is skipped.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (this.Parent != null)
            {
                var popup = this.Parent as Popup;
                if (popup != null && popup.ProcessResizing(ref m))
                    return;
            }

            // The border is drawn after the base paint so it is not painted over.
            if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                base.WndProc(ref m);
                // Without a parent combo there is no border colour, so only the normal paint is
                // done.
                if (ParentCombobox != null)
                    this.DrawBorder(ParentCombobox.BorderColor, BorderStyle.FixedSingle);
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Toggles case sensitivity, stores it in the grid's search settings and searches again
        /// with the combo's current text.
        /// </summary>
        private void toolStripMenuItem_CaseSensitive_Click(object sender, EventArgs e)
        {
            toolStripMenuItem_CaseSensitive.Checked = !toolStripMenuItem_CaseSensitive.Checked;
            _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.CaseSensitive = toolStripMenuItem_CaseSensitive.Checked;
            _parentComboBox.DataGridViewComboBox.Search(_parentComboBox.Text);
        }

        /// <summary>
        /// Shared click handler of the four search-method items, which act like radio buttons. The
        /// clicked item is checked and every other menu item is unchecked, apart from the filter
        /// and case-sensitivity items; the column item is among those unchecked. The first checked
        /// item in the chain below picks the SearchMethod, and then the search is run again.
        /// </summary>
        private void toolStripMenuItem_CautareExacta_Click(object sender, EventArgs e)
        {
            if (loading)
                return;

            var _clickedTSMI = sender as System.Windows.Forms.ToolStripMenuItem;
            _clickedTSMI.Checked = true;
            foreach (ToolStripMenuItem item in toolStripButton_SearchSettings.DropDownItems.OfType<System.Windows.Forms.ToolStripMenuItem>())
            {
                if (item != this.toolStripMenuItem_FilterWhenSearch && item != this.toolStripMenuItem_CaseSensitive && item != _clickedTSMI)
                {
                    item.Checked = false;
                }
            }

            if (toolStripMenuItem_CautareExacta.Checked)
            {
                _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = SearchMethod.Equals;
            }
            else if (toolStripMenuItem_StartsWith.Checked)
            {
                _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = SearchMethod.StartsWith;
            }
            else if (toolStripMenuItem_Contains.Checked)
            {
                _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = SearchMethod.Contains;
            }
            else if (toolStripMenuItem_EndsWith.Checked)
            {
                _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.SearchMethod = SearchMethod.EndsWith;
            }
            _parentComboBox.DataGridViewComboBox.Search(_parentComboBox.Text);
        }

        /// <summary>
        /// Same toggle, store and search steps as case sensitivity, applied to filtering rows while
        /// searching.
        /// </summary>
        private void toolStripMenuItem_FilterWhenSearch_Click(object sender, EventArgs e)
        {
            toolStripMenuItem_FilterWhenSearch.Checked = !toolStripMenuItem_FilterWhenSearch.Checked;
            _parentComboBox.DataGridViewComboBox.Settings.SearchSettings.FilterWhenSearch = toolStripMenuItem_FilterWhenSearch.Checked;
            _parentComboBox.DataGridViewComboBox.Search(_parentComboBox.Text);
        }
        #endregion
    }
}
