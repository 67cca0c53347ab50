/*
 * Holds the search options of one DataGridViewEx: which columns are searched, case sensitivity,
 * whether the grid filters while searching, a custom-search flag, and the match method. Setting
 * SearchMethod also sets the start and end wildcard strings. SearchColumnsInternal turns an empty
 * column list into all searchable columns of the grid at the moment it is read.
 * ShouldSerializeSearchColumns and ShouldSerializeInstance let the designer skip writing settings
 * left at their defaults.
 */
using ControlLibrary2015.ComboBoxes;
using ControlLibrary2015.DESIGN;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<SearchSettings>))]
    public class SearchSettings
    {
        private SearchType _searchtype;
        /// <summary>
        /// The grid these settings belong to. SearchColumns and SearchColumnsInternal read its data
        /// source, parent and columns, so it must not be null when they are used.
        /// </summary>
        private DataGridViewEx _dataGrid;

        [Browsable(false)]
        public string SearchStartCharacter
        {
            get { return _searchStartCharacter; }
        }
        [Browsable(false)]
        public string SearchEndCharacter
        {
            get { return _searchEndCharacter; }
        }

        private List<string> _searchColumns = new List<string>();
        private SearchMethod _searchMethod = SearchMethod.Contains;
        /// <summary>
        /// These initial values match the Contains method; the constructor sets them again through
        /// SearchMethod.
        /// </summary>
        private string _searchStartCharacter = "%";
        private string _searchEndCharacter = "%";

        public SearchSettings(DataGridViewEx dataGrid)
        {
            _dataGrid = dataGrid;
            _searchColumns = new List<string>();
            CaseSensitive = false;
            // Set through the property so the wildcard strings are derived the same way as on any
            // later change.
            SearchMethod = SearchMethod.Contains;
            FilterWhenSearch = true;
        }
        internal DataGridViewEx DataGridView
        {
            get
            {
                return _dataGrid;
            }
        }
        [Description("Coloanele din grid in care se cauta!\r\nImplicit se cauta in toate coloanele!")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DESIGN.UITypeEditor_SearchColumns), typeof(System.Drawing.Design.UITypeEditor))]
        [AmbientValue(null)]
        public List<string> SearchColumns
        {
            get
            {
                // With no data source the stored list is returned as it is, even if it was set to
                // null. Once the grid is bound, a null list is replaced with an empty one.
                if (_dataGrid.DataSource == null)
                {
                    return _searchColumns;
                }
                if (_searchColumns == null)
                {
                    _searchColumns = new List<string>();
                }
                return _searchColumns;
            }
            set
            {
                _searchColumns = value;
            }
        }
        [Description("Daca nu am setat nicio coloana de cautare, atunci intorc toate coloanele!\r\nTrebuie sa fiu atent cu proprietatea asta pentru ca ori de cate ori o apelez, itereaza prin toate coloanele, daca nu am setat manual cel putin o coloana de cautare!")]
        internal List<string> SearchColumnsInternal
        {
            get
            {
                // An empty list means all columns: a fresh list is built on each call from the
                // current grid columns, and the stored list is left empty.
                if (_searchColumns.Count == 0)
                {
                    List<string> columns = new List<string>();
                    string fieldName = string.Empty;
                    // For a grid inside a multi-column combo drop-down, the combo's DisplayMember
                    // (or its ValueMember when no display member is set) goes in first. It
                    // therefore leads the list and is not added again from the columns. Both ""
                    // and "(none)" count as unset.
                    if (_dataGrid.Parent is ComboBoxes.DropDownControls.DropDownControlComboBoxMultiColumn)
                    {
                        var comboBox = (_dataGrid.Parent as ComboBoxes.DropDownControls.DropDownControlComboBoxMultiColumn).ParentCombobox;
                        if (comboBox.DisplayMember != "" && comboBox.DisplayMember != "(none)")
                        {
                            columns.Add(comboBox.DisplayMember);
                        }
                        else if (comboBox.ValueMember != "" && comboBox.ValueMember != "(none)")
                        {
                            columns.Add(comboBox.ValueMember);
                        }
                    }
                    foreach (DataGridViewColumn column in _dataGrid.Columns)
                    {
                        // Unbound columns, whose DataPropertyName is empty, are never searched.
                        fieldName = column.DataPropertyName;
                        if (fieldName == string.Empty)
                        {
                            continue;
                        }

                        if (column is DataGridViewComboBoxColumnEx)
                        {
                            // For an extended combo column the field named by UpdateField takes
                            // the place of DataPropertyName, falling back to DataPropertyName when
                            // UpdateField is empty or null.
                            fieldName = (column as DataGridViewComboBoxColumnEx).UpdateField;
                            if (fieldName == string.Empty || fieldName == null)
                            {
                                fieldName = column.DataPropertyName;
                            }
                        }

                        // Two columns bound to the same field produce one entry: columns bound to
                        // Name, Name and Code give [Name, Code].
                        if (!columns.Contains(fieldName))
                        {
                            columns.Add(fieldName);
                        }

                    }
                    return columns;
                }
                return _searchColumns;
            }
        }
        public bool ShouldSerializeSearchColumns()
        {
            // Only an explicit column list is written; an empty list stands for all columns.
            return _searchColumns.Count != 0;
        }
        [DefaultValue(false)]
        [Description("Cautarea este case sensitive sau nu!")]
        public bool CaseSensitive { get; set; }
        [DefaultValue(SearchMethod.Contains)]
        [Description("Metoda de cautare in cadrul textului!")]
        public SearchMethod SearchMethod
        {
            get { return _searchMethod; }
            set
            {
                _searchMethod = value;
                // Text placed between the two strings gives, for ab: %ab% with Contains, ab% with
                // StartsWith, %ab with EndsWith and ab with Equals. Any other value keeps the
                // previous strings.
                switch (_searchMethod)
                {
                    case SearchMethod.StartsWith:
                        _searchStartCharacter = "";
                        _searchEndCharacter = "%";
                        break;
                    case SearchMethod.Contains:
                        _searchStartCharacter = "%";
                        _searchEndCharacter = "%";
                        break;
                    case SearchMethod.EndsWith:
                        _searchStartCharacter = "%";
                        _searchEndCharacter = "";
                        break;
                    case SearchMethod.Equals:
                        _searchStartCharacter = "";
                        _searchEndCharacter = "";
                        break;
                    default:
                        break;
                }
            }
        }
        [DefaultValue(SearchType.Default)]
        [Description("Se seteaza pe Custom in cazul in care se defineste o cautare personalizata!")]
        public SearchType SearchType
        {
            get { return _searchtype; }
            set { _searchtype = value; }
        }
        [DefaultValue(true)]
        [Description("In momentul cautarii datele se filtreaza sau nu!")]
        public bool FilterWhenSearch
        {
            get;
            set;
        }
        public override string ToString()
        {
            return "Search settings";
        }

        internal bool ShouldSerializeInstance()
        {
            // True when any option differs from the values the constructor sets, so a settings
            // object left untouched is not written.
            return SearchColumns.Count != 0 ||
                   FilterWhenSearch == false ||
                   CaseSensitive == true ||
                   SearchMethod != SearchMethod.Contains ||
                   FilterWhenSearch == false ||
                   SearchType != SearchType.Default;
        }
    }
}
