using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewComboBoxCellEx : DataGridViewTextBoxCell
    {
        #region Fields

        private object _dataSource;
        private string _displayMember;
        private string _valueMember;
        private Int32 _dropDownWidth;
        private Boolean _dropDownOnEnter;
        private Boolean _dropDownOnTextChange;
        private ComboBoxStyle _dropDownStyle = ComboBoxStyle.DropDown;
        private Boolean _autoSizePopupWidth;
        private Boolean _allowNewItems;
        private Boolean _selectItemOnMouseClick = true;
        private String[] _items;

        //Reference to the datagridviewcolumn to access the datagridviewcolumns properties.
        //Properties of the column should always Override those of the cell.
        private DataGridViewComboBoxColumnEx column;
        internal String lastValue;

        /// <summary>
        /// We will cache the ComboBox's BindingSource value property descriptor so we don't have to operate 
        /// with Reflection each time we want to find a row.
        /// </summary>
        private PropertyDescriptor valueMemberPropertyDescriptor;
        /// <summary>
        /// Global variable indicating whether editing contorl is being detached.
        /// It's used to make difference between dropping down the list when cell receives focus and needs to be edited.
        /// </summary>
        private Boolean detaching = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewComboBoxCellEx()
            : base()
        {
            _dataSource = null;
            _displayMember = "";
            _valueMember = "";
            // Default drop-down size is 150 pixels wide and 250 pixels high.
            _dropDownWidth = 150;
            DropDownHeight = 250;
            _allowNewItems = false;
        }
        #endregion

        /// <summary>
        /// Получает значение, указывающее, инициализирована ли ячейка.
        /// </summary>
        [DefaultValue(false)]
        public Boolean Initialized { get; private set; }

        /// <summary>
        /// Copy the contents of a cell to another cell
        /// </summary>
        public override object Clone()
        {
            return ControlLibrary2015.Functions.CloneFields(this, base.Clone());
        }

        /// <summary>
        /// The value displayed in the dropdown
        /// </summary>
        internal virtual object FormattedValueNew { get; set; }
        /// <summary>
        /// Get or set the datasource
        /// </summary>
        internal virtual object DataSource
        {
            get
            {
                return _dataSource;
            }
            set { _dataSource = value; }
        }
        /// <summary>
        /// Get or set the display member
        /// </summary>
        internal virtual string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }
        /// <summary>
        /// Get or set the value member
        /// </summary>
        internal virtual string ValueMember
        {
            get { return _valueMember; }
            set
            {
                _valueMember = value;
                valueMemberPropertyDescriptor = null;
            }
        }
        /// <summary>
        /// Gets or sets the width of the combobox dropdown
        /// </summary>
        internal virtual Int32 DropDownWidth
        {
            get { return _dropDownWidth; }
            set { _dropDownWidth = value; }
        }
        /// <summary>
        /// Gets or sets the height of the combobox dropdown
        /// </summary>
        internal virtual Int32 DropDownHeight { get; set; }
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> indicating whether the dropdown will be shown when the cell gets the focus
        /// </summary>
        internal virtual Boolean DropDownOnEnter
        {
            get { return _dropDownOnEnter; }
            set { _dropDownOnEnter = value; }
        }
        /// <summary>
        /// Gets or sets the drop-down style
        /// </summary>
        internal virtual ComboBoxStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set { _dropDownStyle = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether dropdown width is adjusted to display the whole width of the item with the widest text.
        /// </summary>
        internal virtual Boolean AutoSizePopupWidth
        {
            get { return _autoSizePopupWidth; }
            set { _autoSizePopupWidth = value; }
        }
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> indicating whether new items can be added to the datasource.
        /// </summary>
        internal virtual Boolean AllowNewItems
        {
            get { return _allowNewItems; }
            set { _allowNewItems = value; }
        }

        /// <summary>
        /// Gets or sets the items for this combobox
        /// </summary>
        /// <remarks>Is used if DataSource == null</remarks>
        internal virtual String[] Items
        {
            get
            {
                // Never returns null: an empty array is created on first access.
                if (_items == null)
                { _items = new String[] { }; }
                return _items;
            }
            set { _items = value; }
        }

        /// <summary>
        /// Получает или задает значение, указывающее, раскрывается ли список при изменении текста.
        /// </summary>
        internal virtual Boolean DropDownOnTextChange
        {
            get { return _dropDownOnTextChange; }
            set { _dropDownOnTextChange = value; }
        }
        /// <summary>
        /// Получает или задает значение, указывающее, будет ли выбираться элемент раскрывающегося списка при нажатии мыши.
        /// По умолчанию True.
        /// </summary>
        internal virtual Boolean SelectItemOnMouseClick
        {
            get { return _selectItemOnMouseClick; }
            set { _selectItemOnMouseClick = value; }
        }
        /// <summary>
        /// Prepares the editing control with the settings of the column and the cell.
        /// </summary>
        public override void InitializeEditingControl(Int32 rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Builds the shared editing control for this cell. The order matters: the old data
            // source is cleared and the members and columns are set before the new data source is
            // bound. Mono's text box cell would put its own text box in place of the combo.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            DataGridViewComboBoxExEditingControl ctl = DataGridView.EditingControl as DataGridViewComboBoxExEditingControl;
            column = (DataGridViewComboBoxColumnEx)DataGridView.Columns[ColumnIndex];

            ctl.SuspendLayout();

            ctl.EditingControlColumnIndex = ColumnIndex;
            ctl.EditingControlRowIndex = rowIndex;

            // The grid reuses one editing control for every cell of this type, so the previous
            // cell's binding is dropped first.
            ctl.DataSource = null; 
            ctl.DataGridViewComboBox = column.DataGridViewComboBox;

            ctl.AutoSizePopupWidth = column.AutoSizePopupWidth;
            ctl.AllowNewItems = column.AllowNewItems;
            ctl.DataGridViewComboBox.ParentForm = DataGridView.FindForm(); 

            ctl.DropDownStyle = DropDownStyle;
            ctl.ValueMember = ValueMember;
            ctl.DisplayMember = DisplayMember;
            ctl.InitializeColumns();
            // The cell's own data source wins when it is set; otherwise the column's is used.
            ctl.DataSource = DataSource ?? column.DataSource;
            ctl.DropDownWidth = DropDownWidth;

            ctl.DropDownHeight = DropDownHeight;
            ctl.DropDownOnTextChange = DropDownOnTextChange;
            ctl.SelectItemOnMouseClick = SelectItemOnMouseClick;

            ctl.SearchSettings.FilterWhenSearch = column.FilterOnTextChange;
            ctl.SearchSettings.SearchMethod = column.SearchMethod;
            ctl.SearchSettings = column.DataGridViewComboBox.Settings.SearchSettings;
            ctl.DataGridViewComboBox.LookAndFeel = column.DataGridViewComboBox.LookAndFeel;

            // Removing the handler before adding it keeps exactly one subscription on the reused
            // control. Removing a handler that was never attached does nothing.
            ctl.SelectionChangeCommitted -= new EventHandler(column.OnSelectionChangeCommitted);

            ctl.SelectionChangeCommitted += new EventHandler(column.OnSelectionChangeCommitted);

            // The plain Items list is used only when no data source is bound and the list is not
            // empty.
            if (ctl.DataSource == null && Items.Length != 0)
            {
                ctl.Items.Clear();
                ctl.SetItemsDataSource();
                ctl.Items.AddRange(Items);
            }
            
            ctl.SelectedValue = Value;
            
            ctl.ResumeLayout();

            ctl.EditingControlColumnIndex = column.Index;
            // In editable styles the whole text is selected, so typing replaces it and searches
            // from the first letters.
            if (ctl.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                ctl.SelectionStart = 0; // Курсор в начало текста. Текст выбран. Удобно искать по первым буквам.
                if (ctl.Text.Length >= 0) ctl.SelectionLength = ctl.Text.Length;
            }

            // The combo is kept slightly shorter than the row. For example, a 30-pixel row gives a
            // 22-pixel combo.
            ctl.ComboBoxHeight = DataGridView.Rows[rowIndex].Height - 8;
      }

        ///<summary>
        /// Resize the controls when required.
        ///</summary>
        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            var editingControl = DataGridView.EditingControl as DataGridViewComboBoxExEditingControl;

            // This can run before InitializeEditingControl has stored the column, so the column is
            // resolved here when it is missing.
            if (column == null) 
                column = (DataGridViewComboBoxColumnEx)DataGridView.Columns[ColumnIndex]; 
            // For example, a cell 30 pixels high gives a 23-pixel combo.
            editingControl.ComboBoxHeight = cellBounds.Height - 7;

            // Warning. После нажатия клавиши Enter данный метод вызывается заново, и список отображается снова, что есть неверно
            if (column.DropDownOnEnter && !detaching)
                editingControl.ShowPopup();

        }
        ///<summary>
        ///The editing control type for the cell.
        ///</summary>
        public override Type EditType
        {
            get { return typeof(DataGridViewComboBoxExEditingControl); }
        }
        /// <summary>
        /// Display value type
        /// </summary>
        public override Type ValueType
        {
            // The stored value is a string code. The display text is produced by
            // GetFormattedValue.
            get { return typeof(String); }
        }
        /// <summary>
        /// Default empty string
        /// </summary>
        public override object DefaultNewRowValue
        {
            get { return String.Empty; }
        }

        #region Формат данных

        /// <summary>
        /// A negative row index returns DBNull without asking the base cell.
        /// </summary>
        protected override object GetValue(int rowIndex)
        {
            if (rowIndex < 0) return DBNull.Value;
            return base.GetValue(rowIndex);
        }
      

        /// <summary>
        /// Turns the stored code into display text. If the trimmed code equals lastValue, the
        /// cached FormattedValueNew is reused without searching the list. Otherwise the code is
        /// looked up by the value member in the column's BindingSource, and the display member of
        /// the matching row is shown.
        /// </summary>
        protected override object GetFormattedValue(object value,
                                        int rowIndex,
                                        ref DataGridViewCellStyle cellStyle,
                                        TypeConverter valueTypeConverter,
                                        TypeConverter formattedValueTypeConverter,
                                        DataGridViewDataErrorContexts context)
        {
            var val = value;
            if (value != null && value!= DBNull.Value)
            {
                // Работаем с текстовыми значениями. Если сохраненная прежде форматированная строка идентична тому, что мы видим в InitializeEditingControl()
                if (lastValue == value.ToString().Trim()) {
                    if (FormattedValueNew == null) FormattedValueNew = lastValue;
                    return base.GetFormattedValue(FormattedValueNew, rowIndex,
                                                       ref cellStyle,
                                                       valueTypeConverter,
                                                       formattedValueTypeConverter,
                                                       context);
                }
                
                lastValue = value.ToString().Trim();
            }

            if (column == null) 
                column = (DataGridViewComboBoxColumnEx)DataGridView.Columns[ColumnIndex];
            if (rowIndex >= 0)
            {
                if (!String.IsNullOrEmpty(column.DisplayMember))
                {
                    BindingSource bS = column.BS;

                    // Without a searchable BindingSource no lookup is possible, so the raw code is
                    // shown as it is.
                    if (bS == null || !bS.SupportsSearching )
                    {
                        FormattedValueNew = val;
                    }
                    else
                    {
                        int iFoundIndex;
                        

                        // The descriptor is resolved only once and then reused. Setting
                        // ValueMember resets it to null so it is resolved again.
                        if (valueMemberPropertyDescriptor == null)
                        {
                            PropertyDescriptorCollection propertyDescriptorCollection = bS.CurrencyManager.GetItemProperties();
                            valueMemberPropertyDescriptor = propertyDescriptorCollection.Find(column.ValueMember, true);

                        }

                        iFoundIndex = -1;

                        // Чтобы не было Changing event caught on DisposeProxy while closing form
                        try { iFoundIndex = bS.Find(valueMemberPropertyDescriptor, value); }
                        catch (Exception) { }

                        // A code missing from the list is displayed as it is rather than as an
                        // empty cell.
                        if (iFoundIndex < 0)
                        {
                            // Код не был найден
                            FormattedValueNew = val;
                        }
                        else {
                            // Код найден
                            FormattedValueNew = (bS[iFoundIndex] as DataRowView) 
                                                     [column.DisplayMember];
                        }
                        
                    }
                    
                }
                else FormattedValueNew = value;
            }


            // The display text is always trimmed. Null and DBNull are passed on unchanged.
            if (!(FormattedValueNew is DBNull) && FormattedValueNew != null) FormattedValueNew = FormattedValueNew.ToString().Trim().Clone();


            return base.GetFormattedValue(FormattedValueNew, rowIndex,
                                               ref cellStyle,
                                               valueTypeConverter,
                                               formattedValueTypeConverter,
                                               context);
        }
        #endregion

        /// <summary>
        /// A value committed from the editing control, picked or typed, also writes the chosen
        /// item's text into the column's UpdateField.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            bool set = base.SetValue(rowIndex, value);
            if (IsInEditMode)
                ((DataGridViewComboBoxColumnEx)OwningColumn).OnSelectionChangeCommitted(DataGridView.EditingControl, EventArgs.Empty);
            return set;
        }

        /// <summary>
        /// Cleanup after use. Event handling has been delegated to the column.
        /// </summary>
        public override void DetachEditingControl()
        {
            var ctl = DataGridView.EditingControl as DataGridViewComboBoxExEditingControl;
            ctl.SelectionChangeCommitted -= new EventHandler(column.OnSelectionChangeCommitted);
            // Удаление вложенных элементов, прицепленных во время работы, чтобы не увеличивать их выбор.
            ctl.DropDownControl.toolStripMenuItem_Coloane.DropDownItems.Clear();
            // Raises the flag that PositionEditingControl checks, for exactly the duration of the
            // base detach.
            detaching = true;
            base.DetachEditingControl();
            detaching = false;
            // Removes the filter that searching applied, so it does not stay on the list after
            // editing ends.
            if (ctl.SearchSettings.FilterWhenSearch && ctl.DataGridViewComboBox.BS != null)
                ctl.DataGridViewComboBox.BS.RemoveFilter();
        }

    }

    /// <summary>
    /// The editing control for the DataGridViewComboBoxColumn control
    /// </summary>
    [ToolboxItem(false)]
    public class DataGridViewComboBoxExEditingControl : ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn, IDataGridViewEditingControl

    {
        private DataGridView dataGridView;
        private Boolean valueChanged;
        private Int32 rowIndex;
        private Int32 columnIndex = -1;



        /// <summary>
        /// Main editing control for the DataGridViewComboBoxColumn control
        /// </summary>
        public DataGridViewComboBoxExEditingControl()
        {
        }

        #region Events

        #region Validation events

        /// <summary>
        /// Setting the cell value-related property based on the current selection
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            // Validation and a committed selection both write the value back through SetCellValue.
            SetCellValue();
            base.OnValidated(e);
        }

        /// <summary>
        /// Writes the selection back to the cell, but only while the cell is in edit mode. With a
        /// data source, it stores SelectedValue and takes the display text from the current row of
        /// the list. Without one, it stores the selected item and ends the edit.
        /// </summary>
        private void SetCellValue()
        {
            DataGridViewComboBoxCellEx cbo = (DataGridViewComboBoxCellEx)EditingControlDataGridView.CurrentCell;
            DataGridViewComboBoxColumnEx column = (DataGridViewComboBoxColumnEx)EditingControlDataGridView.Columns[cbo.ColumnIndex];
            if (cbo.IsInEditMode)
            {
                if (this.DataSource != null)
                {
                    if (cbo.Value != null && cbo.Value.ToString() != cbo.lastValue) cbo.lastValue = string.Empty; 

                    cbo.Value = SelectedValue;
                    // if BS == null >> the cell value can be not in the scope of the table and will be shown incorrectly.
                    if (DataGridViewComboBox.BS != null && DataGridViewComboBox.BS.Position != -1)
                    { // NOTE !!!!! when filtering, BS.Positions may be -1 ?
                        if(!Functions.IsNullOrEmpty(this.DisplayMember))
                        // Form data source for the cell
                        cbo.FormattedValueNew = (DataGridViewComboBox.BS.Current as DataRowView)[this.DisplayMember].ToString().Trim();
                        else cbo.FormattedValueNew = cbo.Value;
                    }
                    else cbo.FormattedValueNew = "";
                }
                else
                {
                    cbo.Value = SelectedItem;
                    EditingControlDataGridView.EndEdit();
                }


            }
        }

        /// <summary>
        /// Called when a new item is selected in the dropdown portion of the control
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            SetCellValue();
            base.OnSelectionChangeCommitted(e);
        }

        /// <summary>
        /// Mono gives Enter to the grid without asking EditingControlWantsInputKey; with the list
        /// open it must reach OnKeyDown, which commits the chosen row.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return && DroppedDown)
            {
                OnKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }



        #endregion
        #endregion

        #region Interface implementation

        #region IDataGridViewEditingControl

        /// <summary>
        /// Returns the selected value as text.
        /// </summary>
        public Object EditingControlFormattedValue
        {
            // Reading returns the selected value as text: Mono parses it into the cell on every
            // commit. Writing accepts only strings, which are assigned as the selected value;
            // other values, including null, are ignored.
            get { return Convert.ToString(SelectedValue); }
            set 
            {
                string val = value as String;
                if (val != null)
                    SelectedValue = val;
            }
        }

        /// <summary>
        /// Retreive for a description of formatted value.
        /// </summary>
        /// <param name="context"></param>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }


        /// <summary>
        /// Set the style of the editingcontrol.
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        /// <summary>
        /// The column index being edited.
        /// </summary>
        public int EditingControlColumnIndex
        {
            get { return this.columnIndex; }
            set { this.columnIndex = value; }
        }
        /// <summary>
        /// The rowindex being edited.
        /// </summary>
        public int EditingControlRowIndex
        {
            get { return this.rowIndex; }
            set { this.rowIndex = value; }
        }


        /// <summary>
        /// Called when any key is pressed to ascertain whether the key
        /// is an input key or a navigation key.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Left and Right stay with the control until the caret is at the start or end of the
            // text with nothing selected. Then the grid moves to the neighbouring cell.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                    return !(SelectionStart == 0 && SelectionLength == 0);
                case Keys.Right:
                    return !(SelectionStart == Text.Length && SelectionLength == 0);
                case Keys.Up:
                    // Up and Down go to the control only when the list is open or Ctrl is held;
                    // otherwise the grid changes rows.
                    return (DroppedDown || (key & Keys.Control) == Keys.Control) ? true : false;
                case Keys.Down:
                    // On a DataGridViewEx whose draderexControl is set, Down always stays with the
                    // control.
                    if (EditingControlDataGridView is DataGridViewEx && (EditingControlDataGridView as DataGridViewEx).draderexControl != null)
                        return true;
                    
                    return (DroppedDown || (key & Keys.Control) == Keys.Control) ? true : false;
                // Every other key goes to the control.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Prepares the currently selected cell for editing.
        /// Selection is done within the DataGridViewComboBoxCellEx.InitializeEditingControl method.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        /// <summary>
        /// Returns whether the position of the editing control needs to be recalculated
        /// when the value is changed
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        /// <summary>
        /// This is the element that created the edit control
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }

        }

        /// <summary>
        /// Whether the value of the control has changed
        /// </summary>
        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        /// <summary>
        /// The cursor displayed when the mouse pointer is over the editing panel, 
        /// which is portion of the dropdown that is not the actual list.
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }
        #endregion
        #endregion
    }
}
