/*
 * Runs a ToolStrip that takes a DataGridViewEx, bound through a BindingSource to DataTable rows,
 * through adding, editing, saving, cancelling and deleting a row, and also offers search and
 * export. Each toolbar click builds a ButtonClickEventArgs and hands it to OnButtonClick. That
 * method raises GridButtonClick, ValidatingRow, the delete confirmation and SaveData in turn, and
 * any of them can cancel; it then calls ButtonClick to change button texts, row read-only flags,
 * sort and position. _currentState and _currentOperation record which step is under way, and while
 * the state is Adaugare or Modificare the second and third buttons act as save and cancel. Static
 * fields tell every instance which grid is in edit, and FormClosing/FormClosed handlers,
 * re-attached on each click, prompt to save before the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.Windows.Forms;

using ControlLibrary2015;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Forms;
using ControlLibrary2015.UserControls;

namespace ControlLibrary2005.UserControls
{
    // Handle the DataGridView cell button click events
    /// <summary>
    /// Toolbar for adding, editing, deleting, saving and cancelling rows of a bound grid.
    /// The GridButtonClick, ValidatingRow and SaveData events can be cancelled.
    /// </summary>
    [Serializable, DefaultEvent("SaveData")]
    public partial class DRADEREXControlEx_Old : ToolStrip, ControlLibrary2015.UserControls.IAMSControl
    {
        #region Members

        /// <summary>
        /// Grid the toolbar drives; set only through DATAGRID, whose setter wires and unwires the
        /// grid events.
        /// </summary>
        private DataGridViewEx _dataGridView;
        /// <summary>
        /// Kept after first use so later clicks show the same search form again while it is not
        /// disposed.
        /// </summary>
        private Form_Search frmSearch;
        /// <summary>
        /// Replaced by a new player each time a sound plays; only the most recent one is
        /// referenced.
        /// </summary>
        private System.Media.SoundPlayer soundPlayer;
        #endregion

        #region Events
        /// <summary>
        /// Handlers may set Cancel; OnButtonClick then sends a Renuntare operation to ButtonClick
        /// instead of the normal handling.
        /// </summary>
        public event ButtonClickEventHandler GridButtonClick;       /* Event executed in base class after validating row */
        public event ValidatingRowEventHandler ValidatingRow;       /* Event executed in derived class */
        public event SaveDataEventHandler SaveData;                 /* Event executed in derived class */

        /// <summary>
        /// When this has subscribers it replaces the built-in yes/no prompt, and Cancel is preset
        /// to true before it is raised.
        /// </summary>
        public event CustomDeleteMessageEventHandler CustomDeleteMessage;
        #endregion

        #region Designer Properties
        // Public properties used for designer support

        [Browsable(false)]
        public bool InEditMode { get; internal set; } = false;
        

        /// <summary>
        /// The three button fields below are each relabelled by ButtonClick, so their Text depends
        /// on the current state and not just on the initial value set in InitializeComponent.
        /// </summary>
        [DesignOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripButton toolStripButtonAdaug;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripButton toolStripButtonModific;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripButton toolStripButtonSterg;


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripLabel toolStripLabel_Separator;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripTextBox toolStripTextBox_Search;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripButton toolStripButton_ExportToExcel;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripButton toolStripButton_ShowDetails;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStripDropDownButton toolStripDropDownButton_Search;
        /// <summary>
        /// Menu items inside the search drop-down; their CheckedChanged and Click handlers update
        /// DataGridViewSearch settings and rerun the search.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem_CaseSensitive;
        private ToolStripMenuItem toolStripMenuItem_CautareExacta;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem_CautareAvansata;
        private ToolStripMenuItem toolStripMenuItem_Coloane;
        private ToolStripSeparator toolStripSeparator2;

        #endregion

        // Static members
        /// <summary>
        /// Play sounds during DRADEREX operations, default: true
        /// </summary>
        public static bool UseSounds = true;
        /// <summary>
        /// Set to true if some grid is in edit mode
        /// </summary>
        public static bool SomeoneIsEditing = false;
        /// <summary>
        /// Set to the grid currently in edit. This is meaningfull only if SomeoneIsEditing == true
        /// </summary>
        public static DataGridViewEx GridInEdit = null;

        #region Private Variables

        /// <summary>
        /// Returned to None after a save, cancel or delete; set to Adaugare or Modificare while a
        /// row is open for editing.
        /// </summary>
        private DRADEREXGridViewState _currentState = DRADEREXGridViewState.None;
        /// <summary>
        /// Saved with _currentState at the start of OnButtonClick and restored from those copies
        /// whenever the operation is cancelled.
        /// </summary>
        private DRADEREXGridViewOperation _currentOperation = DRADEREXGridViewOperation.None;
        /// <summary>
        /// Filled lazily by the BS getter from the grid and never reset afterwards.
        /// </summary>
        private BindingSource _bs = null;               // Binding source for data
        private bool _enableAdd = true;                 // Default value for add button state
        private bool _enableEdit = true;                // Default value for edit button state
        private bool _enableDelete = true;              // Default value for delete button state

        private bool _showSearch = true;
        private bool _showExport = true;

        /// <summary>
        /// View sort captured before RemoveSort so it can be put back after a save or cancel.
        /// </summary>
        private string _initialSort = string.Empty;
        /// <summary>
        /// First primary-key value of the row being edited, used with BindingSource.Find to land on
        /// the same row once the sort changes.
        /// </summary>
        private object _lastKey = null;

        /// <summary>
        /// Supplies the mnemonic character inserted with "&amp;" into each button caption.
        /// </summary>
        private ShortCutKeys _shortCutKeys = new ShortCutKeys();

        /* Search */
        private DataGridViewEx _dataGridViewExportToExcel = null;
        /// <summary>
        /// When null, DataGridViewSearch falls back to the main grid; the export field above
        /// follows the same rule.
        /// </summary>
        private DataGridViewEx _dataGridViewSearch = null;

        /// <summary>
        /// Set to true by the grid DataError handler and reset by OnButtonClick just before
        /// validation, so a data error raised during the save blocks the commit.
        /// </summary>
        public bool isDirty = false;
        /// <summary>
        /// Grid row index of the row in edit; -1 until the first add or edit sets it.
        /// </summary>
        private int _rowPosition = -1;

        // Validation controls, 05/15/2013
        private bool _useValidationControls = false;            // Allow read only data grid from Designer
        /// <summary>
        /// Matched by reference against the form's direct child controls when edit mode starts and
        /// ends.
        /// </summary>
        private List<Control> _validationControls = new List<Control>(); // List with controls enabled at edit time

        private int lineNumber = 0;
        #endregion
        /// <summary>
        /// With either bulk flag set, RowEnter/RowLeave handlers unlock each row as it is entered,
        /// and RowValidating lets the user leave the edited row.
        /// </summary>
        private bool _bulkModify = false;
        private bool _bulkAdd = false;

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Builds the items, wires the three main buttons and export, and makes both drop-downs
        /// stay open on item clicks.
        /// </summary>
        public DRADEREXControlEx_Old()
        {
            InitializeComponent();
            toolStripButtonAdaug.Click += new EventHandler(toolStripButtonAdaug_Click);
            toolStripButtonModific.Click += new EventHandler(toolStripButtonModific_Click);
            toolStripButtonSterg.Click += new EventHandler(toolStripButtonSterg_Click);
            toolStripButton_ExportToExcel.Click += new EventHandler(toolStripButton_ExportToExcel_Click);
            toolStripMenuItem_Coloane.DropDown.Closing += new ToolStripDropDownClosingEventHandler(toolStripDropDown_Closing);
            toolStripDropDownButton_Search.DropDown.Closing += new ToolStripDropDownClosingEventHandler(toolStripDropDown_Closing);
            
            // No grid is attached yet, so these setters only store false and skip all event
            // wiring.
            BulkModify = false;
            
            BulkAdd = false;


        }



        #region Event Handlers

        /// <summary>
        /// The debugger steps over this method instead of into it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Inserts "&" before the shortcut character, so a key whose ToString() is "A" turns
            // "Adaug" into "&Adaug". Replace is case-sensitive and acts on every match: no match
            // leaves the text unchanged, and several matches each get an "&".
            toolStripButtonAdaug.Text = "Adaug".Replace(_shortCutKeys.Adaug.ToString(), "&" + _shortCutKeys.Adaug.ToString());
            toolStripButtonModific.Text = "Modific".Replace(_shortCutKeys.Modific.ToString(), "&" + _shortCutKeys.Modific.ToString());
            toolStripButtonSterg.Text = "Sterg".Replace(_shortCutKeys.Sterg.ToString(), "&" + _shortCutKeys.Sterg.ToString());

            // The form or grid may not exist yet when the handle is created, so any exception from
            // restoring the controls is swallowed.
            try
            {
                DisableValidationControls();
            }
            catch { }
        }

        /// <summary>
        /// BS throws when no bound grid is attached. The args carry null data, because ButtonClick
        /// fills Data with the row that AddNew creates.
        /// </summary>
        private void toolStripButtonAdaug_Click(Object sender, EventArgs e)
        {
            if (BS.CurrencyManager != null)
            {
                // Uses Adaugare for both the state and the operation, which sends OnButtonClick
                // down its add path.
                ButtonClickEventArgs bce = new ButtonClickEventArgs(DRADEREXGridViewState.Adaugare
               , DRADEREXGridViewOperation.Adaugare
                 , null);

                OnButtonClick(bce);

                // Edit mode counts as started only when no handler cancelled; this locks other
                // form controls and sets the static edit flags.
                if (!bce.Cancel)
                {
                    EnableValidationControls();
                    SetGridInEdit();
                }
            }

            
        }

        /// <summary>
        /// Same button, two roles: while a row is being added or edited it saves, otherwise it
        /// starts editing the current row.
        /// </summary>
        private void toolStripButtonModific_Click(Object sender, EventArgs e)
        {
            // Does nothing on an empty list, since there is no current row to save or edit.
            if (BS.CurrencyManager.Count > 0)
            {
                if (_currentState == DRADEREXGridViewState.Adaugare || _currentState == DRADEREXGridViewState.Modificare)
                {
                    // Keeps the current state (Adaugare or Modificare) as Type, so save handlers
                    // can tell a new row from an edited one.
                    ButtonClickEventArgs bce = new ButtonClickEventArgs(_currentState
              , DRADEREXGridViewOperation.Salvare
              , (DataRowView)BS.CurrencyManager.Current);

                 

                    OnButtonClick(bce);

                    if (!bce.Cancel)
                    {
                        // Unlocks the rest of the form and clears the edit flags only after the
                        // save went through; a cancelled save keeps edit mode.
                        DisableValidationControls();
                        ResetGridInEdit();
                    }
                }
                else
                {

                    // Starts editing the current row; ButtonClick then removes the sort and
                    // unlocks the row.
                    ButtonClickEventArgs bce = new ButtonClickEventArgs(DRADEREXGridViewState.Modificare
                 , DRADEREXGridViewOperation.Modificare
                   , (DataRowView)BS.CurrencyManager.Current);
                    OnButtonClick(bce);
                    if (!bce.Cancel)
                    {
                        EnableValidationControls();
                        SetGridInEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Same button, two roles: cancel while a row is being added or edited, delete otherwise.
        /// </summary>
        private void toolStripButtonSterg_Click(Object sender, EventArgs e)
        {
            if (BS.CurrencyManager.Count > 0)
            {
                if (_currentState == DRADEREXGridViewState.Modificare || _currentState == DRADEREXGridViewState.Adaugare)
                {
                    ButtonClickEventArgs bce = new ButtonClickEventArgs(_currentState
              , DRADEREXGridViewOperation.Renuntare
                 , (DataRowView)BS.CurrencyManager.Current);

                    OnButtonClick(bce);
                    if (!bce.Cancel)
                    {
                        // In bulk mode several rows may hold changes, so RejectChanges rolls back
                        // every pending change in the whole table, not only the current row.
                        if (BulkModify || BulkAdd)
                        {
                            try { this.DATAGRID.DataTable.RejectChanges(); }
                            catch (Exception xbulk) { MessageBoxEx.Show(xbulk.Message); }
                        }
                        DisableValidationControls();
                        ResetGridInEdit();
                    }
                }
                else
                {
                    // Delete goes straight to OnButtonClick, which asks for confirmation itself;
                    // nothing further is done here when it is cancelled.
                    OnButtonClick(new ButtonClickEventArgs(DRADEREXGridViewState.Stergere
              , DRADEREXGridViewOperation.Stergere
                     , (DataRowView)BS.Current));
                }
            }
        }

        /// <summary>
        /// The drop-down stays disabled while the search form is open and is re-enabled in
        /// frmSearch_FormClosed.
        /// </summary>
        private void toolStripButton_CautareAvansata_Click(object sender, EventArgs e)
        {
            toolStripDropDownButton_Search.Enabled = false;
            // Reuses the existing form, keeping its text and settings, and shows it owned by the
            // parent form.
            if (frmSearch != null && !frmSearch.IsDisposed)
            {
                frmSearch.Show(this.FindForm());
            }
            else
            {
                // A new form gets the search grid and the text currently in the toolbar box, and
                // is added as an owned form before it is shown.
                frmSearch = new Form_Search(DataGridViewSearch, toolStripTextBox_Search.Text);
                this.FindForm().AddOwnedForm(frmSearch);
                frmSearch.Show();
                frmSearch.txt_Search.Focus();
            }
            // Removing before adding keeps one subscription when a reused form passes through here
            // again.
            frmSearch.FormClosed -= new FormClosedEventHandler(frmSearch_FormClosed);
            frmSearch.FormClosed += new FormClosedEventHandler(frmSearch_FormClosed);
        }
        /// <summary>
        /// Copies the search form's final settings and text back into the toolbar.
        /// </summary>
        private void frmSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            toolStripDropDownButton_Search.Enabled = true;

            // Setting Checked raises CheckedChanged, so these lines also run the case-sensitivity
            // and exact-match handlers, and the latter reruns the search.
            toolStripMenuItem_CaseSensitive.Checked = DataGridViewSearch.Settings.SearchSettings.CaseSensitive;
            toolStripMenuItem_CautareExacta.Checked = (DataGridViewSearch.Settings.SearchSettings.SearchMethod == ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals);

            toolStripTextBox_Search.Text = frmSearch.txt_Search.Text;
        }

        

        /// <summary>
        /// Exports from DataGridViewExportToExcel, which is the main grid unless another grid was
        /// assigned.
        /// </summary>
        private void toolStripButton_ExportToExcel_Click(object sender, EventArgs e)
        {
            DataGridViewExportToExcel.ExportData();
        }

        /// <summary>
        /// Also triggers DetailsVisibleChanged, which flips this button's caption between
        /// "&lt;&lt;" and "&gt;&gt;".
        /// </summary>
        private void toolStripButton_ShowDetails_Click(object sender, EventArgs e)
        {
            if (DATAGRID == null) return;
            DATAGRID.ToogleDetailsVisibility();
        }

        /// <summary>
        /// GridInEdit and SomeoneIsEditing are static, so every instance in the process sees which
        /// grid is being edited.
        /// </summary>
        private void SetGridInEdit()
        {
            GridInEdit = DATAGRID;
            SomeoneIsEditing = true;
            InEditMode = true;
        }

        /// <summary>
        /// Clears both the shared static flags and this instance's InEditMode.
        /// </summary>
        private void ResetGridInEdit()
        {
            GridInEdit = null;
            SomeoneIsEditing = false;
            InEditMode = false;
        }
        // Methods
        /// <summary>
        /// Call this method to set edit mode programmaticaly
        /// </summary>
        public void StartEdit()
        {
            // Does nothing if a row is already being edited by the Modificare path.
            if (_currentState == DRADEREXGridViewState.Modificare && _currentOperation == DRADEREXGridViewOperation.Modificare) return;
            // Follows the edit button's enabled setting, so code cannot start an edit that the
            // user would not be allowed to start.
            if (EnableEditButton)
            {
                // Raise the click event
                ButtonClickEventArgs bce = new ButtonClickEventArgs(DRADEREXGridViewState.Modificare,
                  DRADEREXGridViewOperation.Modificare,
                  (DataRowView)BS.CurrencyManager.Current);
                OnButtonClick(bce);
                // Only the validation controls are switched here; the static edit flags set by the
                // button handler are left unchanged.
                if (!bce.Cancel) EnableValidationControls();
            }
        }


        /// <summary>
        /// Enable controls set in ValidationControls list at edit time
        /// </summary>
        private void EnableValidationControls()
        {
            // Without a grid, or with UseValidationControls off, the form's controls are left
            // untouched.
            if (DATAGRID == null || !UseValidationControls)
            {
                return;
            }
            try
            {
                // Walks only the form's direct children; controls nested inside panels or tab
                // pages keep their own state.
                foreach (Control c in FindForm().Controls)
                {
                    // A child is disabled unless it is listed, is this toolbar or is a TabControl.
                    // An unlisted grid is disabled too, because it is not this toolbar.
                    if (!ValidationControls.Contains(c) && (!ReferenceEquals(c, this) || object.Equals(c, DATAGRID)) && !(c is TabControl))
                    {
                        c.Enabled = false;
                        continue;
                    }
                    else
                    {
                        // A listed grid is made editable rather than enabled; every other listed
                        // control is enabled.
                        if (c as DataGridViewEx != null)
                        {
                            (c as DataGridViewEx).ReadOnly = false;
                        }
                        else
                        {
                            c.Enabled = true;
                        }
                    }
                }

                // Export and search are turned off during edit mode and turned back on in
                // DisableValidationControls.
                toolStripButton_ExportToExcel.Enabled = false;   // Added 05/16/2013
                toolStripDropDownButton_Search.Enabled = false;  // Added 05/16/2013
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Disable validation controls on exit edit mode
        /// </summary>
        private void DisableValidationControls()
        {
            // Mirrors EnableValidationControls and uses the same guard.
            if (DATAGRID == null || !UseValidationControls)
            {
                return;
            }

            try
            {
                foreach (Control c in FindForm().Controls)
                {
                    // Every unlisted direct child, including the main grid, is enabled again.
                    if (!ValidationControls.Contains(c))
                    {
                        c.Enabled = true;
                        continue;
                    }
                    else
                    {
                        // Listed grids become read-only and other listed controls are disabled
                        // until the next edit.
                        if (c as DataGridViewEx != null)
                        {
                            (c as DataGridViewEx).ReadOnly = true;
                        }
                        else
                        {
                            c.Enabled = false;
                        }
                    }
                }

                toolStripButton_ExportToExcel.Enabled = true;    // Added 05/16/2013
                toolStripDropDownButton_Search.Enabled = true;   // Added 05/16/2013
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Attached to the owning form by OnButtonClick; runs only while the static
        /// SomeoneIsEditing flag is set.
        /// </summary>
        private void DRADEREXControlEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SomeoneIsEditing)
            {
                // Offers save, discard or cancel; each answer is handled by one case below.
                DialogResult result = MessageBoxEx.Show("Doriti sa salvati modificarile?",
                    this.FindForm().Text,
                    MessageBoxButtonsEx.DaNuRenunt,
                    System.Drawing.SystemIcons.Question);

                switch (result)
                {
                    case DialogResult.Yes:
                        {
                            // Runs the save path through the save/edit button. If the state is
                            // still Adaugare or Modificare afterwards, the save was refused and
                            // closing is stopped.
                            toolStripButtonModific.PerformClick();
                            if (_currentState == DRADEREXGridViewState.Adaugare || _currentState == DRADEREXGridViewState.Modificare)
                            {
                                e.Cancel = true;
                                DATAGRID.Focus();
                                break;
                            }
                            // Detaching first means the nested Close does not come back into this
                            // handler and prompt again.
                            this.FindForm().FormClosing -= DRADEREXControlEx_FormClosing;
                            this.FindForm().Close();
                            // Re-attaches so that a later close attempt prompts again.
                            if (e.Cancel)
                            {
                                this.FindForm().FormClosing -= DRADEREXControlEx_FormClosing;
                                this.FindForm().FormClosing += DRADEREXControlEx_FormClosing;
                            }
                            break;
                        }
                    case DialogResult.No:
                        {
                            // Discards by closing without saving; the handler is detached so the
                            // nested close is not intercepted.
                            this.FindForm().FormClosing -= DRADEREXControlEx_FormClosing;
                            this.FindForm().Close();
                            if (e.Cancel) this.FindForm().FormClosing += DRADEREXControlEx_FormClosing;
                            break;
                        }
                    case DialogResult.Cancel:
                        {
                            // Keeps the form open and returns focus to the grid so editing can
                            // continue.
                            e.Cancel = true;
                            DATAGRID.Focus();
                            break;
                        }
                }

            }
        }

        /// <summary>
        /// Clears the shared edit flags once the form is gone, so other grids are not blocked by a
        /// closed form.
        /// </summary>
        private void DRADEREXControlEx_FormClosed(object sender, FormClosedEventArgs e)
        {
            GridInEdit = null;
            SomeoneIsEditing = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigning a grid configures it for toolbar-driven editing: user add/delete off, rows
        /// read-only, whole-row selection. Handlers are detached from the old grid only when null
        /// is assigned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Custom")]
        public DataGridViewEx DATAGRID
        {
            get { return _dataGridView; }
            set
            {
                // The defaults below are restored only when the grid is detached by assigning
                // null.
                if (_dataGridView != null && value == null)
                {
                    // Release event handlers from old grid

                    _dataGridView.AllowUserToAddRows = true;
                    _dataGridView.AllowUserToDeleteRows = true;

                    // -= is a no-op for a handler that is not attached, so this works whether or
                    // not bulk mode was on.
                    _dataGridView.RowValidating -= _dataGridView_RowValidating;
                    _dataGridView.RowValidated -= _dataGridView_RowValidated;
                    _dataGridView.DataError -= _dataGridView_DataError;
                    _dataGridView.DetailsVisibleChanged -= _dataGridView_DetailsVisibleChanged;

                    _dataGridView.RowEnter -= _dataGridView_RowEnter;
                    _dataGridView.RowLeave -= _dataGridView_RowLeave;
                    _dataGridView.RowTemplate.ReadOnly = false;

                    _dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                    _dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                }

                // The grid keeps a back-reference to this toolbar through draderexControl.
                _dataGridView = value;
                if (_dataGridView != null)
                {
                    // Associate event handlers to new grid

                    _dataGridView.draderexControl = this;

                    // Rows are added and removed only through the toolbar buttons.
                    _dataGridView.AllowUserToAddRows = false;
                    _dataGridView.AllowUserToDeleteRows = false;

                    _dataGridView.RowValidating += _dataGridView_RowValidating;
                    _dataGridView.RowValidated += _dataGridView_RowValidated;
                    _dataGridView.DataError += _dataGridView_DataError;
                    _dataGridView.DetailsVisibleChanged += _dataGridView_DetailsVisibleChanged;

                    // Bulk row handlers are removed before being added so a grid assigned twice
                    // does not get duplicate subscriptions.
                    if (BulkModify || BulkAdd)
                    {
                        _dataGridView.RowEnter -= _dataGridView_RowEnter;
                        _dataGridView.RowLeave -= _dataGridView_RowLeave;
                        _dataGridView.RowEnter += _dataGridView_RowEnter;
                        _dataGridView.RowLeave += _dataGridView_RowLeave;
                    }
                    // Rows start locked; ButtonClick and the bulk RowEnter handler unlock only the
                    // row being edited.
                    _dataGridView.RowTemplate.ReadOnly = true;      // keep in sync with DataGridView_RowTemplate.ReadOnly at all times
                    
                    // Full-row selection plus edit-on-enter lets an unlocked row take input as
                    // soon as a cell is entered.
                    _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    _dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
                }
            }
        }
        /// <summary>
        /// Alias for DATAGRID; reading and writing go through the same setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Custom")]
        /// <summary>
        /// Datagrid
        /// </summary>
        public DataGridViewEx DataGridView
        {
            get { return DATAGRID; }

            set { DATAGRID = value; }
        }

        /// <summary>
        /// Centralized data grid for export to Excel / Other external sources
        /// </summary>
        public DataGridViewEx DataGridViewExportToExcel
        {
            get
            {
                // Falls back to the main grid when no separate export grid is set; may still be
                // null when neither is set.
                return _dataGridViewExportToExcel != null ? _dataGridViewExportToExcel : _dataGridView;
            }
            set { _dataGridViewExportToExcel = value; }
        }

        /// <summary>
        /// Centralized data grid for search in current grid
        /// </summary>

        public DataGridViewEx DataGridViewSearch
        {
            get
            {
                // Same fallback as the export grid; Settings and every search handler read through
                // this property.
                return _dataGridViewSearch != null ? _dataGridViewSearch : _dataGridView;
            }
            set { _dataGridViewSearch = value; }
        }
        /// <summary>
        /// Current state of the control
        /// </summary>
        [Browsable(false)]
        public DRADEREXGridViewState CurrentState
        {
            get { return _currentState; }
        }

        /// <summary>
        /// Current operation from the button click event arguments
        /// </summary>
        [Browsable(false)]
        public DRADEREXGridViewOperation CurrentOperation
        {
            get { return _currentOperation; }
        }

        /// <summary>
        /// Current position
        /// </summary>
        [Browsable(false)]
        public int CurrentPosition
        {
            get { return _rowPosition; }
        }

        /// <summary>
        /// BindingSource used in the DataGridView
        /// </summary>
        [Browsable(false)]
        public BindingSource BS
        {
            get
            {
                // Once cached, _bs is returned even if DATAGRID is later replaced.
                if (_bs != null) return _bs;
                else
                {
                    // Throws NullReferenceException when there is no grid or the grid has no
                    // DataSource, so callers that reach BS fail early before a grid is bound.
                    if (_dataGridView != null && _dataGridView.DataSource != null)
                    {
                        _bs = _dataGridView.BS;
                    }
                    else { throw new NullReferenceException(); }
                    return _bs;
                }
            }
        }

        /// <summary>
        /// Enable/ Disable toolstrip "Add" button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool EnableAddButton
        {
            get { return _enableAdd; }
            // The stored value is also what ButtonClick restores after a save or cancel, so
            // disabling the button here persists across edits.
            set
            {
                _enableAdd = value;
                toolStripButtonAdaug.Enabled = value;
            }
        }

        /// <summary>
        /// Enable/ Disable toolstrip "Edit" button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool EnableEditButton
        {
            get { return _enableEdit; }
            set
            {
                _enableEdit = value;
                toolStripButtonModific.Enabled = value;
            }
        }

        /// <summary>
        /// Enable/ Disable toolstrip "Delete" button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool EnableDeleteButton
        {
            get { return _enableDelete; }
            set
            {
                _enableDelete = value;
                toolStripButtonSterg.Enabled = value;
            }
        }

        /// <summary>
        /// Show/ Hide Search button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool ShowSearchButton
        {
            get { return _showSearch; }
            set
            {
                _showSearch = value;
                // Hides both the drop-down and the search text box together.
                toolStripDropDownButton_Search.Visible = value;
                toolStripTextBox_Search.Visible = value;
            }
        }

        /// <summary>
        /// Show/ hide export button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        public bool ShowExportButton
        {
            get { return _showExport; }
            set
            {
                _showExport = value;
                toolStripButton_ExportToExcel.Visible = value;
            }
        }

        /// <summary>
        /// Show/ hide details button
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(false), Obsolete("Nu am implementat inca definitiv")]
        public bool ShowDetailsButton
        {
            // Reads straight from the button, so it has no backing field.
            get { return toolStripButton_ShowDetails.Visible; }
            set { toolStripButton_ShowDetails.Visible = value; }
        }

        /// <summary>
        /// Use additional controls to enhance data grid behaviour
        /// If property is true, while in Edit mode a specified list of controls will be enabled and a data grid will become ReadOnly
        /// </summary>
        [DefaultValue(false)]
        public bool UseValidationControls
        {
            // When false, EnableValidationControls and DisableValidationControls return at once.
            get { return _useValidationControls; }
            set { _useValidationControls = value; }
        }

        /// <summary>
        /// Gets a value indicating if the grid has in edit a new row
        /// </summary>
        [Browsable(false)]
        public bool IsNewRow
        {
            // True only between the add click and the end of the save or cancel.
            get { return _currentState == DRADEREXGridViewState.Adaugare; }
        }

        /// <summary>
        /// List of controls enabled at edit time if UseValidationControls = true
        /// </summary>
        [Category("Proprietatile mele")]
        [Description("Controale pentru care se accepta plecarea din grid in cazul editarii.")]
        [Editor(typeof(ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_ValidationControls), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<Control> ValidationControls
        {
            // Compared by reference against the form's direct children, so listed controls must
            // sit directly on the form to take effect.
            get { return _validationControls; }
            set { _validationControls = value; }
        }

        /// <summary>
        /// ShortCut Keys
        /// </summary>
        [Category("Proprietatile mele")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ShortCutKeys ShortCutKeys
        {
            get { return _shortCutKeys; }
            set { _shortCutKeys = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ControlLibrary2015.Datagrids.Classes.DataGridViewSettings Settings
        {
            // Returns null when neither a search grid nor a main grid is set; the setter then does
            // nothing.
            get
            {
                if (DataGridViewSearch != null)
                    return DataGridViewSearch.Settings;
                return null;
            }
            set
            {
                if (DataGridViewSearch != null)
                {
                    DataGridViewSearch.Settings = value;
                }
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool BulkModify
        {
	
            get { return _bulkModify; }
            // Reattaches the bulk row handlers when either bulk flag is true; removing them first
            // avoids duplicates. Before a grid exists only the field changes.
            set 
            { _bulkModify = value;
            if (this._dataGridView != null)
            {

                _dataGridView.RowEnter -= _dataGridView_RowEnter;
                _dataGridView.RowLeave -= _dataGridView_RowLeave;
                if (_bulkAdd || _bulkModify)
                {
                    _dataGridView.RowEnter += _dataGridView_RowEnter;
                    _dataGridView.RowLeave += _dataGridView_RowLeave;
                }
            }
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool BulkAdd
        {
            get { return _bulkAdd; }
            set
            { _bulkAdd = value; 
            // Same wiring as BulkModify; both setters check the two flags together.
            if (this._dataGridView != null)
            {
                _dataGridView.RowEnter -= _dataGridView_RowEnter;
                _dataGridView.RowLeave -= _dataGridView_RowLeave;
                if(_bulkAdd || _bulkModify)
                {
                _dataGridView.RowEnter += _dataGridView_RowEnter;
                _dataGridView.RowLeave += _dataGridView_RowLeave;
                }
            }
            }
        }

        /// <summary>
        /// In bulk edit every entered row becomes editable; in bulk add only rows whose DataRow
        /// state is Added, so existing rows stay locked.
        /// </summary>
        void _dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (BulkModify && CurrentState == DRADEREXGridViewState.Modificare)
            {
                _dataGridView.Rows[e.RowIndex].ReadOnly = false; 
            }
            else
                if(BulkAdd && CurrentState == DRADEREXGridViewState.Adaugare && (DATAGRID.Rows[e.RowIndex].DataBoundItem as DataRowView).Row.RowState == DataRowState.Added)
                {
                    _dataGridView.Rows[e.RowIndex].ReadOnly = false;
                }
        }

        /// <summary>
        /// Locks every row on leave; the next RowEnter decides whether the new row unlocks.
        /// </summary>
        void _dataGridView_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            _dataGridView.Rows[e.RowIndex].ReadOnly = true;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Fire GridButtonClick event
        /// </summary>
        /// <param name="bce">Button click event argument object</param>
        protected virtual void OnButtonClick(ButtonClickEventArgs bce)
        {
            // Kept so the state can be rolled back whenever validation, confirmation or saving
            // cancels.
            DRADEREXGridViewState oldState = _currentState;
            DRADEREXGridViewOperation oldOperation = _currentOperation;

            try
            {
                // Form closing handlers are re-attached on each click (remove then add) so there
                // is always exactly one subscription, even if the toolbar moved to another form;
                // errors here are ignored.
                var frm =FindForm();
                if(frm != null)
                {
                    frm.FormClosing -= DRADEREXControlEx_FormClosing;
                    frm.FormClosed -= DRADEREXControlEx_FormClosed;
                    frm.FormClosing += DRADEREXControlEx_FormClosing;
                    frm.FormClosed += DRADEREXControlEx_FormClosed;
                }
            }
            catch 
            {
            }

            // 
            _currentState = bce.Type;
            _currentOperation = bce.Operatie;

            // Before handlers run, the value in an open date or combo editor is copied into the
            // cell and EndEdit is called, so the row holds what the user sees.
            if (bce.Operatie == DRADEREXGridViewOperation.Salvare && _dataGridView.CurrentCell != null)
            {
                if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewDateTimeColumnEditingControl))
                {
                    // Get the control on the CURRENT row
                    var editControl = _dataGridView.EditingControl as DataGridViewDateTimeColumnEditingControl;
                    if (editControl != null) _dataGridView.CurrentCell.Value = editControl.Date;
                }
                if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewComboBoxExEditingControl))
                {
                    // Get the control on the CURRENT row
                    var editControl = _dataGridView.EditingControl as DataGridViewComboBoxExEditingControl;
                    if(editControl != null)
                    {
                        // With a DataSource the combo's SelectedValue is stored, otherwise the
                        // SelectedItem itself.
                        if (editControl.DataSource != null) _dataGridView.CurrentCell.Value = editControl.SelectedValue;
                        else _dataGridView.CurrentCell.Value = editControl.SelectedItem;
                    }
                }
                if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewTextEditorComboBoxEditingControl))
                {
                    // Get the control on the CURRENT row
                    var editControl = _dataGridView.EditingControl as DataGridViewTextEditorComboBoxEditingControl;
                    if (editControl != null)
                    {
                        _dataGridView.CurrentCell.Value = editControl.Text;
                    }
                }

                _dataGridView.EndEdit();
            }

            // Raise event only if implemented in a derived class
            if (GridButtonClick != null)
            {
                // For an add, ButtonClick runs before the event so handlers receive the new row in
                // bce.Data; without subscribers it runs later instead.
                if(bce.Operatie == DRADEREXGridViewOperation.Adaugare)
                {
                    ButtonClick(bce);   // initialize the new entity
                }
                GridButtonClick(bce);   // raise the event
            }

            // A cancel here skips validation and saving; the else branch at the end rolls the row
            // back instead.
            if (!bce.Cancel)
            {
                // Cleared so that only data errors raised during the steps below count toward
                // blocking the save.
                isDirty = false;

                // 
                if (bce.Operatie == DRADEREXGridViewOperation.Salvare && _dataGridView.CurrentCell != null)
                {
                    if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewDateTimeColumnEditingControl))
                    {
                        // Get the control on the CURRENT row
                        var editControl = _dataGridView.EditingControl as DataGridViewDateTimeColumnEditingControl;
                        if (editControl != null) _dataGridView.CurrentCell.Value = editControl.Date;
                    }
                    if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewComboBoxExEditingControl))
                    {
                        // Get the control on the CURRENT row
                        var editControl = _dataGridView.EditingControl as DataGridViewComboBoxExEditingControl;
                        if (editControl != null)
                        {
                            if (editControl.DataSource != null) _dataGridView.CurrentCell.Value = editControl.SelectedValue;
                            else _dataGridView.CurrentCell.Value = editControl.SelectedItem;
                        }
                    }

                    //Raise event "ValidatingRow" to complete data row saving.
                    OnValidatingRow(bce);
                }

                // In cazul in care raise-ul lui ValidatingRow a anulat bce.Cancel = true, operatia se va incheia si aceasta, incheiind si apelul procedurii in sine.
                if (bce.Cancel)
                {
                    // Restore the old values if operation was cancelled
                    _currentState = oldState;
                    _currentOperation = oldOperation;

                    //
                    if (bce.Eroare != string.Empty && bce.Eroare != null)
                    {
                        // Shows bce.Eroare when a validating handler set one; an empty or null
                        // text shows nothing.
                        MessageBox.Show(bce.Eroare);
                    }
                    ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates
                    // Reopens the row and cell editor, so the user stays on the unsaved row.
                    _dataGridView.BeginEdit(true);                  // Stay in edit mode
                    return;                                         // There is an unsaved row, exit the method
                }

                if (bce.Operatie == DRADEREXGridViewOperation.Salvare)
                {

                    // A DataError during validation set isDirty; the save is then refused and the
                    // row stays in edit.
                    if (isDirty)
                    {
                        bce.Cancel = true;
                        ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates
                        _dataGridView.BeginEdit(true);                  // Stay in edit mode
                    }

                    // Save on commit the edited dataRow.
                    try
                    {
                        // Commits the DataRowView edit; an exception is routed to ParseException
                        // and turns the save into a cancel.
                        if (!bce.Cancel) bce.Data.EndEdit();
                    }
                    catch (Exception ex)
                    {
                        bce.Cancel = true;
                        ControlLibrary2015.Functions.ParseException(ex);
                    }

                    if (!bce.Cancel)
                    {
                        // Save data in database only if EndEdit() went well:
                        SaveDataEventArgs se = new SaveDataEventArgs(bce.Type,
                          bce.Operatie,
                          bce.Data);
                        // Persisting is left to SaveData handlers; their Cancel becomes the result
                        // of the whole save.
                        OnSaveData(se);
                        bce.Cancel = se.Cancel;
                    }
                }

                if (bce.Operatie == DRADEREXGridViewOperation.Stergere)
                {
                    
                    // Sets bce.Cancel from the user's answer or from a CustomDeleteMessage
                    // handler.
                    OnDeleteConfirmationMessage(bce);

                    if (!bce.Cancel)
                    {
                        //Raise event "ValidatingRow" to complete data row deletion.
                        OnValidatingRow(bce);

                        // ValidatingRow may still veto the delete; after the row is deleted,
                        // bce.Data is pointed at the deleted copy.
                        if (!bce.Cancel)
                        {
                            // After Delete the row may no longer be the current one, so it is
                            // fetched back from the table's deleted changes at its position among
                            // the rows pending deletion.
                            bce.Data.Row.Delete();
                            
                            // Get the deleted rows from the data table,
                            // the deleted bce.Data may not be the current row any more
                            DataTable deletedView = bce.Data.DataView.Table.GetChanges(DataRowState.Deleted);
                            // Counts deleted rows that come before the target in table order. For
                            // rows [deleted, live, deleted, target] the count is 2, which indexes
                            // the target in the deleted-only view. A row that was Added is removed
                            // by Delete, so the loop never finds it and the count equals the
                            // view's size, leaving bce.Data unchanged.
                            int deletedIndex = 0;
                            foreach (DataRow r in bce.Data.DataView.Table.Rows)
                            {
                                if (r == bce.Data.Row) break;
                                if (r.RowState == DataRowState.Deleted) deletedIndex++;
                            }

                            //
                            if (deletedView != null)
                            {
                                // GetChanges returns a separate table, so bce.Data then refers to
                                // a row of that copy, which keeps the Original values of the
                                // deleted row.
                                deletedView.DefaultView.RowStateFilter = DataViewRowState.Deleted;
                                if (deletedIndex < deletedView.DefaultView.Count)
                                    bce.Data = deletedView.DefaultView[deletedIndex];
                            }

                            SaveDataEventArgs se = new SaveDataEventArgs(bce.Type,
                              bce.Operatie,
                              bce.Data);
                            OnSaveData(se);
                            // If SaveData cancels, the state fields are restored below, while the
                            // table row stays marked deleted.
                            bce.Cancel = se.Cancel;    // Operation cancelled in derived class
                        }
                    }
                    else
                    {
                        // A refused confirmation also leaves the state to be restored below.
                        bce.Cancel = true;
                    }
                }

                // Covers every cancel raised after GridButtonClick: failed commit, dirty row,
                // SaveData or delete refusal.
                if (bce.Cancel)
                {
                    // Restore the old values if operation was cancelled
                    _currentState = oldState;
                    _currentOperation = oldOperation;
                }
                else
                {
                    // Call ButtonClick handler, for "Adaugare" only if it was not already called above
                    if (bce.Operatie != DRADEREXGridViewOperation.Adaugare || GridButtonClick == null)
                    {
                        // Finishes the operation in the UI; for an add the work was already done
                        // before GridButtonClick.
                        ButtonClick(bce);
                    }
                }
            }
            else
            {
                // Anulare apasata intr-un RECORD inserat sau nou modificat
                ButtonClickEventArgs bce1 = new ButtonClickEventArgs(bce.Type
                                        , DRADEREXGridViewOperation.Renuntare
                     , bce.Data);
                // A cancel from GridButtonClick is handled as a Renuntare, so a row just added by
                // the early ButtonClick is removed again.
                ButtonClick(bce1);
            }
        }



        /// <summary>
        /// With no subscriber a yes/no box decides; with one, Cancel is preset to true and the
        /// handler must set it to false to proceed.
        /// </summary>
        protected virtual void OnDeleteConfirmationMessage(ButtonClickEventArgs bce)
        {
            if (CustomDeleteMessage != null)
            {
                bce.Cancel = true;
                CustomDeleteMessage(bce);
            }
            else
            {
            // Ask user for confirmation
            if (MessageBoxEx.Show("Sunteti sigur ca doriti sa stergeti inregistrarea curenta?", "Stergere",
               MessageBoxButtonsEx.DaNu, SystemIcons.Question) == DialogResult.Yes)
                bce.Cancel = false;
            else
                bce.Cancel = true;
            }
        }

        /// <summary>
        /// Event triggered everytime a grid button is pressed
        /// Handler implements the functionality for (Adaugare - Operational + Event, Modificare - Event only, Stergere - Operational); including "safeguard" for Salvare and Renuntare
        /// </summary>
        /// <param name="e">Event args</param>
        private void ButtonClick(ButtonClickEventArgs e)
        {
            // Applies the UI side of each operation: captions, enabled buttons, row locks, sort
            // and position, and a sound.
            switch (e.Operatie)
            {
                case DRADEREXGridViewOperation.Adaugare:
                    {
                        // Default setting: works well for non-Parent grid buttons, and for bce.Type = DRADEREXGridViewState.Adaugare (see bellow)
                        try
                        {
                            // If the list cannot add a new item, the add stops here and no UI
                            // state changes.
                            BS.CurrencyManager.AddNew();
                        }
                        catch
                        {
                            break;
                        }

                        // Disable button "Add "
                        toolStripButtonAdaug.Enabled = false;

                        // Rename buttons to "Save & Cancel"
                        toolStripButtonModific.Text = "Salvez".Replace(_shortCutKeys.Salvez.ToString(), "&" + _shortCutKeys.Salvez.ToString());
                        toolStripButtonSterg.Text = "Renunt".Replace(_shortCutKeys.Renunt.ToString(), "&" + _shortCutKeys.Renunt.ToString());

                        // Set the new grid control state and operation
                        _currentState = e.Type;
                        _currentOperation = e.Operatie;

                        // Assumes the new item is the last in the list: with 5 rows AddNew makes
                        // the count 6, so position 5 holds the new row.
                        _rowPosition = BS.CurrencyManager.Count - 1;            // Retine pozitia curenta
                        // Fills the Data that Adaugare args arrive with as null.
                        e.Data = (DataRowView)BS.CurrencyManager.List[_rowPosition];   // For DRADEREXGridViewState.Adaugare, argument data passed on is NULL, and needs to be set

                        // Initial data sorting: necessary in case Salvare is cancelled.
                        _initialSort = e.Data.DataView.Sort;

                        // Remove sorting on current view.
                        BS.RemoveSort();

                        // READ-WRITE access to current DataGridView row
                        _dataGridView.Rows[_rowPosition].ReadOnly = false;

                        // Enable "Save & Cancel" buttons if they are disabled
                        toolStripButtonModific.Enabled = true;
                        toolStripButtonSterg.Enabled = true;

                        // Play sounds
                        if (UseSounds)
                        {

                            // Each sound creates a new player from a resource stream; when
                            // UseSounds is false nothing plays.
                            soundPlayer = new System.Media.SoundPlayer(ControlLibrary2015.Properties.Resources.insert);
                            soundPlayer.Play();
                        } // END If UseSounds
                        break;
                    }
                case DRADEREXGridViewOperation.Modificare:
                    {
                        // Repositioning needs a primary key; without one the sort is kept and the
                        // row is edited where it stands.
                        DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                        if (arr.Length > 0)
                        {
                            // The key is read by column ordinal here, and later reused to find the
                            // same row after sorting changes.
                            _lastKey = e.Data[arr[0].Ordinal];

                            //reorder the entries from the dataTableView before calling a Search;
                            //refind the initial entry, after the sort, so we can have the grid.Position set to it;
                            _initialSort = e.Data.DataView.Sort;
                            // Removing the sort could move the current row, so the row is found
                            // again by key. An unsorted view needs no search.
                            if (_initialSort != string.Empty)
                            {
                                try
                                {
                                    // Remove sorting on view before calling the Find Method
                                    BS.RemoveSort();

                                    PropertyDescriptorCollection propDescCollection = BS.CurrencyManager.GetItemProperties();
                                    int newPosition = BS.Find(propDescCollection[arr[0].ColumnName], _lastKey);
                                    // A negative result (key not found) leaves the position where
                                    // it is.
                                    if (newPosition >= 0)   // If parent-child changed, dont change position, because a new record is entered
                                        BS.Position = newPosition;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message + ex.StackTrace);
                                    break;
                                }
                            }
                        }

                        // Disable button "Add"
                        toolStripButtonAdaug.Enabled = false;

                        // Rename buttons to "Save & Cancel"
                        toolStripButtonModific.Text = "Salvez".Replace(_shortCutKeys.Salvez.ToString(), "&" + _shortCutKeys.Salvez.ToString());
                        toolStripButtonSterg.Text = "Renunt".Replace(_shortCutKeys.Renunt.ToString(), "&" + _shortCutKeys.Renunt.ToString());

                        // Set the new grid control state and operation
                        _currentState = e.Type;
                        _currentOperation = e.Operatie;

                        // pentru grile parinte se va seta pozitia liniei curente peste cele care corespund.
                        _rowPosition = BS.CurrencyManager.Position;

                        // Deblocheaza editarea randului curent
                        _dataGridView.Rows[_rowPosition].ReadOnly = false;
                        ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates

                        // Enable Cancel button if it is disabled
                        toolStripButtonSterg.Enabled = true;

                        //  Play sounds
                        if (UseSounds)
                        {
                            soundPlayer = new System.Media.SoundPlayer(ControlLibrary2015.Properties.Resources.edit);
                            soundPlayer.Play();
                        } // END If UseSounds

                        break;
                    }
                case DRADEREXGridViewOperation.Salvare:
                    {

                        // Captions go back to the edit/delete text once the save is finished.
                        toolStripButtonModific.Text = "Modific".Replace(_shortCutKeys.Modific.ToString(), "&" + _shortCutKeys.Modific.ToString());
                        toolStripButtonSterg.Text = "Sterg".Replace(_shortCutKeys.Sterg.ToString(), "&" + _shortCutKeys.Sterg.ToString());

                        _currentState = DRADEREXGridViewState.None;
                        // We're done
                        _currentOperation = DRADEREXGridViewOperation.None;

                        // Current Row read only access if currentPosition (_rowPosition) is changed in derived-class-situations.
                        if (_rowPosition <= _dataGridView.RowCount - 1)
                        {
                            // Skipped when the stored row index is past the last grid row.
                            _dataGridView.Rows[_rowPosition].ErrorText = string.Empty;
                            _dataGridView.Rows[_rowPosition].ReadOnly = true;
                        }

                        // Restores the enabled state chosen by the Enable*Button properties, not
                        // merely true.
                        toolStripButtonAdaug.Enabled = _enableAdd;
                        toolStripButtonModific.Enabled = _enableEdit;
                        toolStripButtonSterg.Enabled = _enableDelete;

                        // The sort is restored only when the table has a primary key and the view
                        // had a sort before the edit.
                        DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                        if (arr.Length > 0)
                        {
                            if (_initialSort != string.Empty)
                            {
                                try
                                {
                                    // A detached row is no longer in the table, so there is no key
                                    // to search for.
                                    if (e.Data.Row.RowState != DataRowState.Detached) // a detached row has been removed from the table
                                    {
                                        _lastKey = e.Data[arr[0].ColumnName];
                                        // Reapplying the sort may move the saved row; Find by key
                                        // then makes it current again.
                                        e.Data.DataView.Sort = _initialSort;

                                        PropertyDescriptorCollection propDescCollection = BS.CurrencyManager.GetItemProperties();
                                        int newPosition = BS.Find(propDescCollection[arr[0].ColumnName], _lastKey);
                                        if (newPosition >= 0)   // If parent-child changed, dont change position, because a new record is entered
                                            BS.Position = newPosition;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any error while re-sorting is shown but does not undo the
                                    // save.
                                    MessageBox.Show(ex.Message + ex.StackTrace, "Salvare date");
                                }
                            }
                        }

                        // Play sounds
                        if (UseSounds)
                        {
                            soundPlayer = new System.Media.SoundPlayer(ControlLibrary2015.Properties.Resources.save);
                            soundPlayer.Play();
                        } // END If UseSounds
                        break;
                    }
                case DRADEREXGridViewOperation.Renuntare:
                    {

                        // Cancelling restores captions, state, sort, row lock and buttons, just as
                        // saving does.
                        toolStripButtonModific.Text = "Modific".Replace(_shortCutKeys.Modific.ToString(), "&" + _shortCutKeys.Modific.ToString());            
                        toolStripButtonSterg.Text = "Sterg".Replace(_shortCutKeys.Sterg.ToString(), "&" + _shortCutKeys.Sterg.ToString());

                        _currentState = DRADEREXGridViewState.None;
                        _currentOperation = DRADEREXGridViewOperation.None;

                        // Initial sort will be lost if ESC key is used, so set it here again.

                        e.Data.DataView.Sort = _initialSort;

                        // A new or detached row is discarded with Delete; an existing row has its
                        // edits rolled back instead.
                        if (e.Data.Row.RowState == DataRowState.Added || e.Data.Row.RowState == DataRowState.Detached)
                        {
                            e.Data.Row.Delete();
                            
                        }
                        else
                        {
                            e.Data.Row.CancelEdit();

                            DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                            if (arr.Length > 0)
                            {
                                if (_initialSort != string.Empty)
                                {
                                    try
                                    {
                                        // Returns to the row with _lastKey, which the last
                                        // Modificare set when the table had a primary key.
                                        PropertyDescriptorCollection propDescCollection = BS.CurrencyManager.GetItemProperties();
                                        int newPosition = BS.Find(propDescCollection[arr[0].ColumnName], _lastKey);
                                        if (newPosition >= 0)   // If parent-child changed, dont change position, because a new record is entered
                                            BS.Position = newPosition;
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + ex.StackTrace, "Stergere date");
                                    }
                                }
                            }
                        }

                        // Cancel any previous modification
                        BS.CurrencyManager.CancelCurrentEdit();

                        // Current Row read only access if currentPosition (_rowPosition) is changed in derived-class-situations.
                        if (_rowPosition >= 0)
                        {
                            // If the discarded row shrank the grid, the row above is unlocked
                            // instead: with 6 rows and position 5, removing the new row leaves 5
                            // rows and row 4 is cleared.
                            if (_rowPosition <= _dataGridView.RowCount - 1)
                            {
                                _dataGridView.Rows[_rowPosition].ErrorText = string.Empty;
                                _dataGridView.Rows[_rowPosition].ReadOnly = true;
                            }
                            else
                            {
                                if (_rowPosition - 1 >= 0)
                                {
                                    _dataGridView.Rows[_rowPosition - 1].ErrorText = string.Empty;
                                    _dataGridView.Rows[_rowPosition - 1].ReadOnly = true;
                                }
                            }
                        }

                        // Restores the configured enabled state of all three buttons.
                        toolStripButtonAdaug.Enabled = _enableAdd;
                        toolStripButtonModific.Enabled = _enableEdit;
                        toolStripButtonSterg.Enabled = _enableDelete;

                        // Play sounds
                        if (UseSounds)
                        {
                            soundPlayer = new System.Media.SoundPlayer(ControlLibrary2015.Properties.Resources.cancel);
                            soundPlayer.Play();
                        } // END If UseSounds
                        break;
                    }
                case DRADEREXGridViewOperation.Stergere:
                    {
                        // A delete only resets state and plays a sound; the row was already
                        // removed in OnButtonClick.
                        _currentState = DRADEREXGridViewState.None;
                        // We're done
                        _currentOperation = DRADEREXGridViewOperation.None;

                        // Play sounds
                        if (UseSounds)
                        {
                            soundPlayer = new System.Media.SoundPlayer(ControlLibrary2015.Properties.Resources.delete);
                            soundPlayer.Play();
                        } // END If UseSounds
                        break;
                    }
            }
        } // END Method: ButtonClick

        /// <summary>
        /// Commits any open cell edit first, so ValidatingRow handlers see the current values.
        /// </summary>
        protected virtual void OnValidatingRow(ButtonClickEventArgs e)
        {
            _dataGridView.EndEdit();

            if (ValidatingRow != null)
            {
                ValidatingRow(e);
            }
        }


        /// <summary>
        /// Raise SaveData event
        /// </summary>
        /// <param name="e">Custom record save event</param>
        protected virtual void OnSaveData(SaveDataEventArgs e)
        {
            // With no SaveData subscriber every save or delete is treated as cancelled.
            if (SaveData != null)
            {
                SaveData(e);
            }
            else
            {
                // Raise Error (this section must not be executed)
                e.Cancel = true;
            }
        }



        
        /// <summary>
        /// Keeps the user on the row under edit until it is saved or cancelled.
        /// </summary>
        private void _dataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // In bulk mode the user may move freely between rows.
            if ((BulkModify && CurrentState == DRADEREXGridViewState.Modificare) ||
                (BulkAdd && CurrentState == DRADEREXGridViewState.Adaugare)) return;

            // Do not allow user to exit edit mode if a grid operation is initiated (Add or Modify )
            if ((CurrentState == DRADEREXGridViewState.Adaugare
                || CurrentState == DRADEREXGridViewState.Modificare)
                && e.RowIndex == CurrentPosition)
            {
                Control focusControl = null;

                // Looks at the window under the mouse to tell a click inside the grid from a click
                // on another control.
                var activeWindow = ControlLibrary2015.WindowsApi.WindowsApiFunctions.WindowFromPoint(Control.MousePosition);
                if (activeWindow != IntPtr.Zero)
                {
                    // FromHandle returns null for a window that is not a WinForms control.
                    focusControl = Control.FromHandle(activeWindow);
                }

                // Leaving is blocked when the target is the grid itself or is unknown, so clicking
                // another control, such as a validation control, still lets the row lose focus.
                if (ReferenceEquals(focusControl, this.DATAGRID) || focusControl == null)    // DataGrid selection in process
                {
                    e.Cancel = true;
                }
            }
        }


        private void _dataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // BS throws rather than returning null when no bound grid is set.
            if (BS == null) return;
            if (e.RowIndex > -1 && e.RowIndex <= BS.CurrencyManager.Count)
            {
                // Clears the row's error marker once it has validated.
                _dataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
            }
        }

        private void _dataGridView_DetailsVisibleChanged(object sender, EventArgs e)
        {
            // Caption shows "<<" while details are visible and ">>" while hidden.
            toolStripButton_ShowDetails.Text = DATAGRID.DetailsVisible ? "<<" : ">>";
        }

        /// <summary>
        /// Suppresses the grid's default error dialog, marks the pending save as dirty and puts the
        /// message on the edited row.
        /// </summary>
        private void _dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
            isDirty = true;

            // The message goes only to the row under edit, and only if its index is still inside
            // the grid.
            if (CurrentPosition != -1 && CurrentPosition < _dataGridView.Rows.Count)
            {
                if (e != null)
                {
                    if (e.Exception != null)
                    {
                        // Names the column by DataPropertyName, followed by the exception text.
                        _dataGridView.Rows[CurrentPosition].ErrorText = "Eroare! Valoare nepermisa in coloana " + _dataGridView.Columns[e.ColumnIndex].DataPropertyName + "  " + e.Exception.Message;
                    }
                }
            }

            // Reopens the cell editor, keeps the DataRowView in edit and then cancels the cell
            // edit so the bad value is dropped.
            if (BS != null && BS.Position > -1 && BS.Count > 0)
            {
                _dataGridView.BeginEdit(true);
                ((DataRowView)_bs.Current).BeginEdit();    // Disable database updates;
                _dataGridView.CancelEdit();
            }
        }

        /// <summary>
        /// Checked means equal-value matching, unchecked means substring matching; the search is
        /// rerun with the new mode.
        /// </summary>
        private void toolStripMenuItem_CautareExacta_CheckedChanged(Object sender, EventArgs e)
        {
            if (toolStripMenuItem_CautareExacta.Checked)
            {
                DataGridViewSearch.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Equals;
            }
            else
            {
                DataGridViewSearch.Settings.SearchSettings.SearchMethod = ControlLibrary2015.Datagrids.Classes.SearchMethod.Contains;
            }

            DataGridViewSearch.Search(toolStripTextBox_Search.Text);
        }
        /// <summary>
        /// Sets the search setting and the DataTable's own CaseSensitive, which also changes string
        /// comparisons in that table.
        /// </summary>
        private void toolStripMenuItem_Distinctie_CheckedChanged(Object sender, EventArgs e)
        {
            DataGridViewSearch.Settings.SearchSettings.CaseSensitive = toolStripMenuItem_CaseSensitive.Checked;
            DataGridViewSearch.DataTable.CaseSensitive = toolStripMenuItem_CaseSensitive.Checked;
        }



        /// <summary>
        /// Any change to a column selection reruns the search with the current text.
        /// </summary>
        private void coloana_CheckedChanged(Object sender, EventArgs e)
        {
            DataGridViewSearch.Search(toolStripTextBox_Search.Text);
        }

        /// <summary>
        /// Clicking an item keeps the drop-down open so several options can be toggled; any other
        /// close returns focus to the search box.
        /// </summary>
        private void toolStripDropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
            }
            else
                toolStripTextBox_Search.Focus();
        }
        /// <summary>
        /// Marks the clicked item and every item from index 1 on, adding each item's Tag to
        /// SearchColumns unless it is already there.
        /// </summary>
        private void toolStripMenuItem_ToateColoanele_Click(object sender, EventArgs e)
        {
            (sender as ToolStripMenuItem).Checked = true;

            ToolStripMenuItem item;

            for (int i = 1; i < toolStripMenuItem_Coloane.DropDownItems.Count; i++)
            {
                item = toolStripMenuItem_Coloane.DropDownItems[i] as ToolStripMenuItem;
                item.Checked = true;

                if (!DataGridViewSearch.Settings.SearchSettings.SearchColumns.Contains(item.Tag.ToString()))
                    DataGridViewSearch.Settings.SearchSettings.SearchColumns.Add(item.Tag.ToString());
            }
        }
        
        /// <summary>
        /// Unchecks item 0, the select-all entry, and toggles one column by hand.
        /// </summary>
        private void toolStripMenuItemColoanaTabela_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem current = (sender as ToolStripMenuItem);
            (toolStripMenuItem_Coloane.DropDownItems[0] as ToolStripMenuItem).Checked = false;

            // Refuses to uncheck the last remaining column: with SearchColumns holding one entry,
            // clicking its checked item changes nothing.
            if (current.Checked && DataGridViewSearch.Settings.SearchSettings.SearchColumns.Count == 1)
            {
                return;
            }

            // Checked is flipped here in code, then the column list is updated to match it.
            current.Checked = !current.Checked;

            if (current.Checked)
            {
                DataGridViewSearch.Settings.SearchSettings.SearchColumns.Add(current.Tag.ToString());
            }
            else
            {
                DataGridViewSearch.Settings.SearchSettings.SearchColumns.Remove(current.Tag.ToString());
            }
        }

        /// <summary>
        /// Searches on every key release; arrow keys only move the caret, so they are skipped.
        /// </summary>
        private void toolStripTextBox_Search_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                    return;
                default:
                    break;
            }
            // Runs the search with the whole current text, not only the key just typed.
            DataGridViewSearch.Search(toolStripTextBox_Search.Text);
        }

        #endregion

        /// <summary>
        /// Disposes the components container only when it is set, then lets ToolStrip dispose its
        /// items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar items, the search drop-down menu and their event wiring; the
        /// constructor then adds the handlers that are not wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DRADEREXControlEx_Old));
            this.toolStripLabel_Separator = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton_ShowDetails = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBox_Search = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonAdaug = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModific = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSterg = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ExportToExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton_Search = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem_Coloane = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CaseSensitive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CautareExacta = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CautareAvansata = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripLabel_Separator
            // 
            this.toolStripLabel_Separator.AutoSize = false;
            this.toolStripLabel_Separator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabel_Separator.Name = "toolStripLabel_Separator";
            this.toolStripLabel_Separator.Size = new System.Drawing.Size(78, 23);
            // 
            // toolStripButton_ShowDetails
            // 
            this.toolStripButton_ShowDetails.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton_ShowDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_ShowDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ShowDetails.Name = "toolStripButton_ShowDetails";
            this.toolStripButton_ShowDetails.Size = new System.Drawing.Size(27, 334);
            this.toolStripButton_ShowDetails.Text = ">>";
            this.toolStripButton_ShowDetails.Visible = false;
            this.toolStripButton_ShowDetails.Click += new System.EventHandler(this.toolStripButton_ShowDetails_Click);
            // 
            // toolStripTextBox_Search
            // 
            this.toolStripTextBox_Search.AutoSize = false;
            this.toolStripTextBox_Search.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBox_Search.Name = "toolStripTextBox_Search";
            this.toolStripTextBox_Search.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBox_Search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox_Search_KeyUp);
            // 
            // toolStripButtonAdaug
            // 
            this.toolStripButtonAdaug.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdaug.Image")));
            this.toolStripButtonAdaug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdaug.Name = "toolStripButtonAdaug";
            this.toolStripButtonAdaug.Size = new System.Drawing.Size(62, 334);
            this.toolStripButtonAdaug.Text = "&Adaug";
            // 
            // toolStripButtonModific
            // 
            this.toolStripButtonModific.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonModific.Image")));
            this.toolStripButtonModific.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonModific.Name = "toolStripButtonModific";
            this.toolStripButtonModific.Size = new System.Drawing.Size(68, 334);
            this.toolStripButtonModific.Text = "&Modific";
            // 
            // toolStripButtonSterg
            // 
            this.toolStripButtonSterg.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSterg.Image")));
            this.toolStripButtonSterg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSterg.Name = "toolStripButtonSterg";
            this.toolStripButtonSterg.Size = new System.Drawing.Size(54, 334);
            this.toolStripButtonSterg.Text = "&Sterg";
            // 
            // toolStripButton_ExportToExcel
            // 
            this.toolStripButton_ExportToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ExportToExcel.Image")));
            this.toolStripButton_ExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ExportToExcel.Name = "toolStripButton_ExportToExcel";
            this.toolStripButton_ExportToExcel.Size = new System.Drawing.Size(23, 334);
            this.toolStripButton_ExportToExcel.ToolTipText = "Export in Excel";
            // 
            // toolStripDropDownButton_Search
            // 
            this.toolStripDropDownButton_Search.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton_Search.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Coloane,
            this.toolStripSeparator2,
            this.toolStripMenuItem_CaseSensitive,
            this.toolStripMenuItem_CautareExacta,
            this.toolStripSeparator1,
            this.toolStripMenuItem_CautareAvansata});
            this.toolStripDropDownButton_Search.Image = global::ControlLibrary2015.Properties.Resources.search;
            this.toolStripDropDownButton_Search.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_Search.Name = "toolStripDropDownButton_Search";
            this.toolStripDropDownButton_Search.Size = new System.Drawing.Size(29, 334);
            this.toolStripDropDownButton_Search.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton_Search.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_Coloane_DropDownOpening);
            // 
            // toolStripMenuItem_Coloane
            // 
            this.toolStripMenuItem_Coloane.Name = "toolStripMenuItem_Coloane";
            this.toolStripMenuItem_Coloane.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem_Coloane.Text = "Coloane";
            this.toolStripMenuItem_Coloane.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(262, 6);
            this.toolStripSeparator2.Visible = false;
            // 
            // toolStripMenuItem_CaseSensitive
            // 
            this.toolStripMenuItem_CaseSensitive.CheckOnClick = true;
            this.toolStripMenuItem_CaseSensitive.Name = "toolStripMenuItem_CaseSensitive";
            this.toolStripMenuItem_CaseSensitive.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem_CaseSensitive.Text = "Distinctie intre caractere mari si mici";
            this.toolStripMenuItem_CaseSensitive.CheckedChanged += new System.EventHandler(this.toolStripMenuItem_Distinctie_CheckedChanged);
            // 
            // toolStripMenuItem_CautareExacta
            // 
            this.toolStripMenuItem_CautareExacta.CheckOnClick = true;
            this.toolStripMenuItem_CautareExacta.Name = "toolStripMenuItem_CautareExacta";
            this.toolStripMenuItem_CautareExacta.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem_CautareExacta.Text = "Cautare exacta";
            this.toolStripMenuItem_CautareExacta.CheckedChanged += new System.EventHandler(this.toolStripMenuItem_CautareExacta_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(262, 6);
            // 
            // toolStripMenuItem_CautareAvansata
            // 
            this.toolStripMenuItem_CautareAvansata.Name = "toolStripMenuItem_CautareAvansata";
            this.toolStripMenuItem_CautareAvansata.Size = new System.Drawing.Size(265, 22);
            this.toolStripMenuItem_CautareAvansata.Text = "Cautare avansata";
            this.toolStripMenuItem_CautareAvansata.Click += new System.EventHandler(this.toolStripButton_CautareAvansata_Click);
            // 
            // DRADEREXControlEx_old
            // 
            this.CanOverflow = false;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdaug,
            this.toolStripButtonModific,
            this.toolStripButtonSterg,
            this.toolStripLabel_Separator,
            this.toolStripTextBox_Search,
            this.toolStripDropDownButton_Search,
            this.toolStripButton_ExportToExcel,
            this.toolStripButton_ShowDetails});
            this.Size = new System.Drawing.Size(595, 337);
            this.ResumeLayout(false);

        }

        #region Label access

        /// <summary>
        /// Replaces only the field reference; the label already present in Items stays in the
        /// toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public ToolStripLabel Label
        {
            set { this.toolStripLabel_Separator = value; }
            get { return this.toolStripLabel_Separator; }
        }         

        #endregion

    }
}
