using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.Forms;
using ControlLibrary2015.UserControlsOld;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.UserControls
{
    /// <summary>
    /// Toolbar for adding, editing, deleting, saving and cancelling rows of a bound grid.
    /// The GridButtonClick, ValidatingRow and SaveData events can be cancelled.
    /// </summary>
    [Designer(typeof(ControlDesigner_DRADEREXControl))]
    [DefaultEvent("SaveData")]
    public partial class DRADEREXControl : UserControl, IAMSControl
    {
        #region Members

        private DataGridViewEx _dataGridView;
        private Form_Cautare frmSearch;
        private System.Media.SoundPlayer soundPlayer;
        #endregion

        #region Events
        public event ButtonClickEventHandler GridButtonClick;       /* Event executed in base class after validating row */
        public event ValidatingRowEventHandler ValidatingRow;       /* Event executed in derived class */
        public event SaveDataEventHandler SaveData;                 /* Event executed in derived class */

        public event CustomDeleteMessageEventHandler CustomDeleteMessage;
        #endregion

        /// <summary>
        /// Play sounds during DRADEREX operations, default: true
        /// </summary>
        public static bool UseSounds = true;

        #region Private Variables

        private DRADEREXGridViewState _currentState = DRADEREXGridViewState.None;
        private DRADEREXGridViewOperation _currentOperation = DRADEREXGridViewOperation.None;
        // Enabled state of Adaug/Modific/Sterg before an edit starts, restored after it
        private bool _enableAdd = true;
        private bool _enableEdit = true;
        private bool _enableDelete = true;

        private string _initialSort = string.Empty;
        private object _lastKey = null;

        private ShortcutKeys _shortcutKeys = new ShortcutKeys();

        private bool isDirty = false;
        private int _rowPosition = -1;
        #endregion

        public DRADEREXControl()
        {
            InitializeComponent();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonAdd { get { return btn_Add; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonEdit { get { return btn_Edit; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonDelete { get { return btn_Delete; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonSearch { get { return btn_Search; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonExport { get { return btn_Export; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonCopy { get { return btn_Copy; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonPaste { get { return btn_Paste; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public VistaButton ButtonLink { get { return btn_Link; } }

        /// <summary>
        /// Datagrid
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Custom")]
        [Editor(typeof(UITypeEditor_DataGridViewEx), typeof(UITypeEditor))]
        public DataGridViewEx DataGridView
        {
            get { return _dataGridView; }
            // Detaching restores the grid's default add/delete, selection and edit modes.
            // Attaching makes rows read-only, full-row-select and edit-on-enter, so cells become
            // editable only through the toolbar's add/modify.
            set
            {
                if (_dataGridView != null)
                {
                    // Release event handlers from old grid
                    _dataGridView.draderexControl = null;

                    _dataGridView.AllowUserToAddRows = true;
                    _dataGridView.AllowUserToDeleteRows = true;

                    _dataGridView.RowValidating -= _dataGridView_RowValidating;
                    _dataGridView.RowValidated -= _dataGridView_RowValidated;
                    _dataGridView.DataError -= _dataGridView_DataError;
                    _dataGridView.RowTemplate.ReadOnly = false;

                    _dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                    _dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                }

                _dataGridView = value;
                txt_Search.DataGridView = value;
                if (_dataGridView != null)
                {
                    // Associate event handlers to new grid
                    _dataGridView.draderexControl = this;

                    _dataGridView.AllowUserToAddRows = false;
                    _dataGridView.AllowUserToDeleteRows = false;

                    _dataGridView.RowValidating += _dataGridView_RowValidating;
                    _dataGridView.RowValidated += _dataGridView_RowValidated;
                    _dataGridView.DataError += _dataGridView_DataError;
                    _dataGridView.RowTemplate.ReadOnly = true;      // keep in sync with DataGridView_RowTemplate.ReadOnly at all times

                    _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    _dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
                }
            }
        }

        /// <summary>
        /// True while a row is being added or modified
        /// </summary>
        [Browsable(false)]
        public bool InEditMode
        {
            get { return _currentState == DRADEREXGridViewState.Adaugare || _currentState == DRADEREXGridViewState.Modificare; }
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
        /// ShortCut Keys
        /// </summary>
        [Category("Proprietatile mele")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ShortcutKeys ShortcutKeys
        {
            get { return _shortcutKeys; }
            set { _shortcutKeys = value; }
        }

        public bool ShouldSerializeShortcutKeys()
        {
            return _shortcutKeys.ShouldSerializeInstance();
        }

        /// <summary>
        /// BindingSource used in the DataGridView, null without a grid
        /// </summary>
        private BindingSource BS
        {
            get { return _dataGridView == null ? null : _dataGridView.BS; }
        }

        #endregion

        #region Event Handlers

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            btn_Add.Text = Mnemonic("Adaug", _shortcutKeys.Adaug);
            btn_Edit.Text = Mnemonic("Modific", _shortcutKeys.Modific);
            btn_Delete.Text = Mnemonic("Sterg", _shortcutKeys.Sterg);
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            if (BS == null) return;
            OnButtonClick(new ButtonClickEventArgs(DRADEREXGridViewState.Adaugare, DRADEREXGridViewOperation.Adaugare, null));
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            if (BS == null || BS.CurrencyManager.Count == 0) return;

            // While adding or editing, this button acts as Salvez and raises a save; otherwise
            // it starts editing the current row.
            if (InEditMode)
            {
                OnButtonClick(new ButtonClickEventArgs(_currentState, DRADEREXGridViewOperation.Salvare, (DataRowView)BS.CurrencyManager.Current));
            }
            else
            {
                OnButtonClick(new ButtonClickEventArgs(DRADEREXGridViewState.Modificare, DRADEREXGridViewOperation.Modificare, (DataRowView)BS.CurrencyManager.Current));
            }
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (BS == null || BS.CurrencyManager.Count == 0) return;

            // While adding or editing, this button acts as Renunt.
            if (InEditMode)
            {
                OnButtonClick(new ButtonClickEventArgs(_currentState, DRADEREXGridViewOperation.Renuntare, (DataRowView)BS.CurrencyManager.Current));
            }
            else
            {
                OnButtonClick(new ButtonClickEventArgs(DRADEREXGridViewState.Stergere, DRADEREXGridViewOperation.Stergere, (DataRowView)BS.Current));
            }
        }

        /// <summary>
        /// Advanced search; the button stays disabled while the search form is open.
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e)
        {
            if (_dataGridView == null) return;

            btn_Search.Enabled = false;
            if (frmSearch == null || frmSearch.IsDisposed)
            {
                frmSearch = new Form_Cautare(_dataGridView);
                FindForm().AddOwnedForm(frmSearch);
                frmSearch.FormClosed += frmSearch_FormClosed;
            }
            frmSearch.Show();
        }

        private void frmSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            btn_Search.Enabled = true;
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            if (_dataGridView == null) return;
            _dataGridView.ExportData();
        }

        private void btn_Copy_Click(object sender, EventArgs e)
        {
            if (_dataGridView == null) return;
            _dataGridView.CopyRow();
        }

        /// <summary>
        /// The grid pastes only into the row being added or modified; a cell still in edit is
        /// committed first so its editor does not write back over the pasted value.
        /// </summary>
        private void btn_Paste_Click(object sender, EventArgs e)
        {
            if (_dataGridView == null) return;
            _dataGridView.EndEdit();
            _dataGridView.PasteRow();
        }

        /// <summary>
        /// With a row still being edited, the user is asked whether to save it. Yes saves and
        /// keeps the form open if the save did not go through; Renunt keeps the form open.
        /// </summary>
        private void DRADEREXControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!InEditMode) return;

            switch (MessageBoxEx.Show("Doriti sa salvati modificarile?", FindForm().Text, MessageBoxButtonsEx.DaNuRenunt, SystemIcons.Question))
            {
                case DialogResult.Yes:
                    btn_Edit_Click(btn_Edit, EventArgs.Empty);
                    e.Cancel = InEditMode;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    _dataGridView.Focus();
                    break;
            }
        }

        private void _dataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Do not allow user to exit edit mode if a grid operation is initiated (Add or Modify )
            if (InEditMode && e.RowIndex == _rowPosition)
            {
                Control focusControl = null;

                // The window under the mouse shows where focus is going: leaving the edited row is
                // blocked when the click lands on the grid itself or on no known control.
                IntPtr activeWindow = WindowsApiFunctions.WindowFromPoint(Control.MousePosition);
                if (activeWindow != IntPtr.Zero)
                {
                    focusControl = Control.FromHandle(activeWindow);
                }

                if (ReferenceEquals(focusControl, _dataGridView) || focusControl == null)    // DataGrid selection in process
                {
                    e.Cancel = true;
                }
            }
        }

        private void _dataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.RowIndex < _dataGridView.RowCount)
            {
                _dataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// Cancel keeps the grid from raising its default error dialog. isDirty makes a save in
        /// progress be refused, and the row is put back into edit so the user can correct the
        /// value.
        /// </summary>
        private void _dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
            isDirty = true;

            if (_rowPosition != -1 && _rowPosition < _dataGridView.Rows.Count && e.Exception != null)
            {
                _dataGridView.Rows[_rowPosition].ErrorText = "Eroare! Valoare nepermisa in coloana " + _dataGridView.Columns[e.ColumnIndex].DataPropertyName + "  " + e.Exception.Message;
            }

            if (BS != null && BS.Position > -1 && BS.Count > 0)
            {
                _dataGridView.BeginEdit(true);
                ((DataRowView)BS.Current).BeginEdit();    // Disable database updates;
                _dataGridView.CancelEdit();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Call this method to set edit mode programmaticaly; true if the control is editing
        /// afterwards
        /// </summary>
        public bool StartEdit()
        {
            if (!InEditMode && btn_Edit.Enabled)
            {
                btn_Edit_Click(btn_Edit, EventArgs.Empty);
            }
            return InEditMode;
        }

        /// <summary>
        /// Saves the row in edit; true if the control is no longer editing
        /// </summary>
        public bool EndEdit()
        {
            if (InEditMode)
            {
                btn_Edit_Click(btn_Edit, EventArgs.Empty);
            }
            return !InEditMode;
        }

        /// <summary>
        /// The letter set in ShortcutKeys is prefixed with '&' to become the mnemonic; nothing is
        /// marked if the letter is not in the caption.
        /// </summary>
        private static string Mnemonic(string text, char key)
        {
            return text.Replace(key.ToString(), "&" + key.ToString());
        }

        private void PlaySound(Stream sound)
        {
            if (!UseSounds) return;
            soundPlayer = new System.Media.SoundPlayer(sound);
            soundPlayer.Play();
        }

        /// <summary>
        /// Values typed into the custom editing controls are copied into the cell before EndEdit,
        /// so an in-progress date or combo selection is committed instead of being lost when the
        /// row is saved.
        /// </summary>
        private void CommitEditingControl()
        {
            if (_dataGridView.CurrentCell == null) return;

            if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewDateTimeColumnEditingControl))
            {
                var editControl = _dataGridView.EditingControl as DataGridViewDateTimeColumnEditingControl;
                if (editControl != null)
                {
                    _dataGridView.CurrentCell.Value = editControl.Date;
                }
            }
            if (_dataGridView.CurrentCell.EditType == typeof(DataGridViewComboBoxExEditingControl))
            {
                var editControl = _dataGridView.EditingControl as DataGridViewComboBoxExEditingControl;
                if (editControl != null)
                {
                    if (editControl.DataSource != null) _dataGridView.CurrentCell.Value = editControl.SelectedValue;
                    else _dataGridView.CurrentCell.Value = editControl.SelectedItem;
                }
            }

            // On the row being added, Mono's EndEdit also commits the row when the cell's commit fails, and lets
            // that exception through; the row's own commit in OnButtonClick meets it again and tells the user.
            try
            {
                _dataGridView.EndEdit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fire GridButtonClick event
        /// </summary>
        /// <param name="bce">Button click event argument object</param>
        protected virtual void OnButtonClick(ButtonClickEventArgs bce)
        {
            // Saved so that a cancel at any later stage (by the handler, by ValidatingRow, by a
            // failed EndEdit, by the delete prompt or by SaveData) restores the state and
            // operation the control had before this click.
            DRADEREXGridViewState oldState = _currentState;
            DRADEREXGridViewOperation oldOperation = _currentOperation;

            if (_currentState == DRADEREXGridViewState.None)
            {
                _enableAdd = btn_Add.Enabled;
                _enableEdit = btn_Edit.Enabled;
                _enableDelete = btn_Delete.Enabled;
            }

            Form frm = FindForm();
            if (frm != null)
            {
                frm.FormClosing -= DRADEREXControl_FormClosing;
                frm.FormClosing += DRADEREXControl_FormClosing;
            }

            _currentState = bce.Type;
            _currentOperation = bce.Operatie;

            if (bce.Operatie == DRADEREXGridViewOperation.Salvare)
            {
                CommitEditingControl();
            }

            // Raise event only if implemented in a derived class
            if (GridButtonClick != null)
            {
                // For Adaugare the new row is created before handlers run, so GridButtonClick
                // handlers receive the new DataRowView in bce.Data instead of null; ButtonClick is
                // then skipped at the end to avoid adding a second row.
                if (bce.Operatie == DRADEREXGridViewOperation.Adaugare)
                {
                    ButtonClick(bce);   // initialize the new entity
                }
                GridButtonClick(bce);   // raise the event
            }

            if (!bce.Cancel)
            {
                isDirty = false;

                if (bce.Operatie == DRADEREXGridViewOperation.Salvare)
                {
                    CommitEditingControl();

                    //Raise event "ValidatingRow" to complete data row saving.
                    OnValidatingRow(bce);
                }

                // In cazul in care raise-ul lui ValidatingRow a anulat bce.Cancel = true, operatia se va incheia si aceasta, incheiind si apelul procedurii in sine.
                if (bce.Cancel)
                {
                    // Restore the old values if operation was cancelled
                    _currentState = oldState;
                    _currentOperation = oldOperation;

                    if (!string.IsNullOrEmpty(bce.Eroare))
                    {
                        MessageBox.Show(bce.Eroare);
                    }
                    ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates
                    _dataGridView.BeginEdit(true);                  // Stay in edit mode
                    return;                                         // There is an unsaved row, exit the method
                }

                if (bce.Operatie == DRADEREXGridViewOperation.Salvare)
                {
                    // isDirty is cleared above and set again only by the DataError handler, so
                    // true here means a cell value was rejected while this click ran; the save is
                    // cancelled and the row stays in edit.
                    if (isDirty)
                    {
                        bce.Cancel = true;
                        ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates
                        _dataGridView.BeginEdit(true);                  // Stay in edit mode
                    }
                    else
                    {
                        // The row is committed to the DataTable first; SaveData is raised only
                        // when this commit succeeds.
                        try
                        {
                            bce.Data.EndEdit();
                        }
                        catch (Exception ex)
                        {
                            bce.Cancel = true;
                            Functions.ParseException(ex);
                        }
                    }

                    if (!bce.Cancel)
                    {
                        // Save data in database only if EndEdit() went well:
                        SaveDataEventArgs se = new SaveDataEventArgs(bce.Type, bce.Operatie, bce.Data);
                        OnSaveData(se);
                        bce.Cancel = se.Cancel;
                    }
                }

                if (bce.Operatie == DRADEREXGridViewOperation.Stergere)
                {
                    OnDeleteConfirmationMessage(bce);

                    if (!bce.Cancel)
                    {
                        //Raise event "ValidatingRow" to complete data row deletion.
                        OnValidatingRow(bce);

                        if (!bce.Cancel)
                        {
                            // After Delete the row can no longer be read through the grid's view,
                            // so SaveData gets it from a copy that keeps the deleted row.
                            DataRow row = bce.Data.Row;
                            row.Delete();
                            if (row.RowState == DataRowState.Deleted)
                            {
                                DataTable deletedTable = row.Table.Clone();
                                deletedTable.ImportRow(row);
                                deletedTable.DefaultView.RowStateFilter = DataViewRowState.Deleted;
                                bce.Data = deletedTable.DefaultView[0];
                            }

                            SaveDataEventArgs se = new SaveDataEventArgs(bce.Type, bce.Operatie, bce.Data);
                            OnSaveData(se);
                            bce.Cancel = se.Cancel;    // Operation cancelled in derived class
                        }
                    }
                }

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
                        ButtonClick(bce);
                    }
                }
            }
            else
            {
                // Anulare apasata intr-un RECORD inserat sau nou modificat
                ButtonClick(new ButtonClickEventArgs(bce.Type, DRADEREXGridViewOperation.Renuntare, bce.Data));
            }
        }

        /// <summary>
        /// When a CustomDeleteMessage handler exists, Cancel is preset to true, so the delete goes
        /// ahead only if the handler sets Cancel back to false. Without a handler, the user is
        /// asked Da/Nu.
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
                bce.Cancel = MessageBoxEx.Show("Sunteti sigur ca doriti sa stergeti inregistrarea curenta?", "Stergere",
                    MessageBoxButtonsEx.DaNu, SystemIcons.Question) != DialogResult.Yes;
            }
        }

        /// <summary>
        /// Runs only after every cancellable step has passed; it applies the UI side of the
        /// operation: button captions and enabling, row read-only state, sort restore and sounds.
        /// </summary>
        /// <param name="e">Event args</param>
        private void ButtonClick(ButtonClickEventArgs e)
        {
            switch (e.Operatie)
            {
                case DRADEREXGridViewOperation.Adaugare:
                    {
                        try
                        {
                            // If AddNew throws, nothing else is changed and the toolbar stays in
                            // its current state.
                            BS.CurrencyManager.AddNew();
                        }
                        catch
                        {
                            break;
                        }

                        // Disable button "Add "
                        btn_Add.Enabled = false;

                        // Rename buttons to "Save & Cancel"
                        btn_Edit.Text = Mnemonic("Salvez", _shortcutKeys.Salvez);
                        btn_Delete.Text = Mnemonic("Renunt", _shortcutKeys.Renunt);

                        // Set the new grid control state and operation
                        _currentState = e.Type;
                        _currentOperation = e.Operatie;

                        // The new row is the last item of the list; the sort text is kept so
                        // Salvare or Renuntare can restore it.
                        _rowPosition = BS.CurrencyManager.Count - 1;            // Retine pozitia curenta
                        e.Data = (DataRowView)BS.CurrencyManager.List[_rowPosition];   // For DRADEREXGridViewState.Adaugare, argument data passed on is NULL, and needs to be set

                        // Initial data sorting: necessary in case Salvare is cancelled.
                        _initialSort = e.Data.DataView.Sort;

                        // Remove sorting on current view.
                        BS.RemoveSort();

                        // READ-WRITE access to current DataGridView row
                        _dataGridView.Rows[_rowPosition].ReadOnly = false;

                        // Enable "Save & Cancel" buttons if they are disabled
                        btn_Edit.Enabled = true;
                        btn_Delete.Enabled = true;

                        PlaySound(Properties.Resources.insert);
                        break;
                    }
                case DRADEREXGridViewOperation.Modificare:
                    {
                        DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                        if (arr.Length > 0)
                        {
                            // Only the first primary key column is used to find the row again.
                            _lastKey = e.Data[arr[0].Ordinal];

                            // Removing the sort leaves the row at a different index, so it is
                            // found again by key and made current before _rowPosition is read from
                            // the position.
                            _initialSort = e.Data.DataView.Sort;
                            if (_initialSort != string.Empty)
                            {
                                try
                                {
                                    // Remove sorting on view before calling the Find Method
                                    BS.RemoveSort();

                                    PropertyDescriptorCollection propDescCollection = BS.CurrencyManager.GetItemProperties();
                                    int newPosition = BS.Find(propDescCollection[arr[0].ColumnName], _lastKey);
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
                        btn_Add.Enabled = false;

                        // Rename buttons to "Save & Cancel"
                        btn_Edit.Text = Mnemonic("Salvez", _shortcutKeys.Salvez);
                        btn_Delete.Text = Mnemonic("Renunt", _shortcutKeys.Renunt);

                        // Set the new grid control state and operation
                        _currentState = e.Type;
                        _currentOperation = e.Operatie;

                        // pentru grile parinte se va seta pozitia liniei curente peste cele care corespund.
                        _rowPosition = BS.CurrencyManager.Position;

                        // Deblocheaza editarea randului curent
                        _dataGridView.Rows[_rowPosition].ReadOnly = false;
                        ((DataRowView)BS.CurrencyManager.Current).BeginEdit();    // Disable database updates

                        // Enable Cancel button if it is disabled
                        btn_Delete.Enabled = true;

                        PlaySound(Properties.Resources.edit);
                        break;
                    }
                case DRADEREXGridViewOperation.Salvare:
                    {
                        btn_Edit.Text = Mnemonic("Modific", _shortcutKeys.Modific);
                        btn_Delete.Text = Mnemonic("Sterg", _shortcutKeys.Sterg);

                        _currentState = DRADEREXGridViewState.None;
                        // We're done
                        _currentOperation = DRADEREXGridViewOperation.None;

                        // Current Row read only access if currentPosition (_rowPosition) is changed in derived-class-situations.
                        if (_rowPosition <= _dataGridView.RowCount - 1)
                        {
                            _dataGridView.Rows[_rowPosition].ErrorText = string.Empty;
                            _dataGridView.Rows[_rowPosition].ReadOnly = true;
                        }

                        btn_Add.Enabled = _enableAdd;
                        btn_Edit.Enabled = _enableEdit;
                        btn_Delete.Enabled = _enableDelete;

                        DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                        if (arr.Length > 0 && _initialSort != string.Empty)
                        {
                            try
                            {
                                // The sort is restored only for rows still in the table; after
                                // the sort the saved row is found again by key so the grid
                                // stays on it.
                                if (e.Data.Row.RowState != DataRowState.Detached) // a detached row has been removed from the table
                                {
                                    _lastKey = e.Data[arr[0].ColumnName];
                                    e.Data.DataView.Sort = _initialSort;

                                    PropertyDescriptorCollection propDescCollection = BS.CurrencyManager.GetItemProperties();
                                    int newPosition = BS.Find(propDescCollection[arr[0].ColumnName], _lastKey);
                                    if (newPosition >= 0)   // If parent-child changed, dont change position, because a new record is entered
                                        BS.Position = newPosition;
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message + ex.StackTrace, "Salvare date");
                            }
                        }

                        PlaySound(Properties.Resources.save);
                        break;
                    }
                case DRADEREXGridViewOperation.Renuntare:
                    {
                        btn_Edit.Text = Mnemonic("Modific", _shortcutKeys.Modific);
                        btn_Delete.Text = Mnemonic("Sterg", _shortcutKeys.Sterg);

                        _currentState = DRADEREXGridViewState.None;
                        _currentOperation = DRADEREXGridViewOperation.None;

                        // The toolbar's buttons leave the grid the focus, so its cell may still be in edit.
                        _dataGridView.CancelEdit();

                        // Initial sort will be lost if ESC key is used, so set it here again.
                        e.Data.DataView.Sort = _initialSort;

                        // An added row is removed rather than reverted, because it has no original
                        // version to go back to.
                        if (e.Data.Row.RowState == DataRowState.Added || e.Data.Row.RowState == DataRowState.Detached)
                        {
                            e.Data.Row.Delete();
                        }
                        else
                        {
                            e.Data.Row.CancelEdit();

                            DataColumn[] arr = e.Data.DataView.Table.PrimaryKey;
                            if (arr.Length > 0 && _initialSort != string.Empty)
                            {
                                try
                                {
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

                        // Cancel any previous modification
                        BS.CurrencyManager.CancelCurrentEdit();

                        // Current Row read only access if currentPosition (_rowPosition) is changed in derived-class-situations.
                        if (_rowPosition >= 0)
                        {
                            if (_rowPosition <= _dataGridView.RowCount - 1)
                            {
                                _dataGridView.Rows[_rowPosition].ErrorText = string.Empty;
                                _dataGridView.Rows[_rowPosition].ReadOnly = true;
                            }
                            else if (_rowPosition - 1 >= 0)
                            {
                                _dataGridView.Rows[_rowPosition - 1].ErrorText = string.Empty;
                                _dataGridView.Rows[_rowPosition - 1].ReadOnly = true;
                            }
                        }

                        btn_Add.Enabled = _enableAdd;
                        btn_Edit.Enabled = _enableEdit;
                        btn_Delete.Enabled = _enableDelete;

                        PlaySound(Properties.Resources.cancel);
                        break;
                    }
                case DRADEREXGridViewOperation.Stergere:
                    {
                        _currentState = DRADEREXGridViewState.None;
                        // We're done
                        _currentOperation = DRADEREXGridViewOperation.None;

                        PlaySound(Properties.Resources.delete);
                        break;
                    }
            }
        } // END Method: ButtonClick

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
            // With no SaveData handler the save is cancelled, so a row is never reported as saved
            // without a handler having run.
            if (SaveData != null)
            {
                SaveData(e);
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion
    }
}
