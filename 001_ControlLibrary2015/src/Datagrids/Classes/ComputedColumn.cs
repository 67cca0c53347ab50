/*
 * Describes one footer cell under a grid column: it holds the aggregate operation, filter and
 * column names, and shows its computed value in a text box that the cell holds. The owning
 * FooterRow must be set before IsSearchColumn, SearchSettings or Value are set, because each of
 * them reaches the grid through FooterRow.DataGridView. A value comes in through SetValue and is
 * formatted with the bound column's format, then read back as the text box text. Search settings
 * are not stored here but passed on to the grid's own settings object.
 */
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Forms;
using ControlLibrary2015.TextBoxes;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<ComputedColumn>))]
    public class ComputedColumn : System.IDisposable
    {
        /// <summary>
        /// Raised only through OnRequestValue; HasCustomEventForValue reports whether any handler
        /// is attached.
        /// </summary>
        [System.Obsolete("Am inlocuit acest eveniment cu un eveniment la nivel de DataGridViewEx. Cred ca e mai simplu si mai eficient asa.")]
        public event ComputedColumnEventHandler RequestValue;

        private string _name;
        /// <summary>
        /// The default "Sum" passes the Operation check, which compares in lower case.
        /// </summary>
        private string _operation = "Sum";
        private string _filter = string.Empty;
        private bool _searchColumn;
        private FooterRow _footerRow;
        /// <summary>
        /// Column name that IsValid and the Value setter look up in the grid's Columns; that
        /// column's format is used for display.
        /// </summary>
        private string _gridColumn = "";
        private string _spanColumn = "";
        private TextBox _textBox;
        private Control _customControl;

        public ComputedColumn()
        {
        }

        [Browsable(false)]
        public FooterRow FooterRow
        {
            get
            {
                return _footerRow;
            }
            set
            {
                _footerRow = value;
            }
        }
        [System.ComponentModel.Editor(@"ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_ComputedColumn,ControlLibrary2015", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Data")]
        [DefaultValue("")]
        public string DataGridColumn
        {
            get { return _gridColumn; }
            set { _gridColumn = value; }
        }
        [System.ComponentModel.Editor(@"ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_ComputedColumn,ControlLibrary2015", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Data")]
        [DefaultValue("")]
        public string DataGridSpanColumn
        {
            get { return _spanColumn; }
            set { _spanColumn = value; }
        }
        [Category("Data")]
        [DefaultValue("Sum")]
        public string Operation
        {
            get
            {
                return _operation;
            }
            set
            {
                // The check ignores case but the value is stored as given: "AVG" is accepted and
                // kept as "AVG", while "median" throws. Empty is also accepted, which makes
                // IsValid return false, so the cell then shows NULL.
                var valuesAllowed = new System.Collections.Generic.List<string>();
                valuesAllowed.AddRange(new string[] { "sum", "avg", "min", "max", "count", "stdev", "var" });
                if (value == string.Empty || valuesAllowed.Contains(value.ToLower()))
                {
                    _operation = value;
                }
                else
                {
                    throw new System.Exception("Sunt permise numai valori din lista sum,avg,min,max,count,stdev,var");
                }
            }
        }
        [Category("Data")]
        [DefaultValue("")]
        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }
        [Category("Data")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        [Category("Search")]
        [DefaultValue(false)]
        public bool IsSearchColumn
        {
            get
            {
                return _searchColumn;
            }
            set
            {
                // Returning on an unchanged value keeps the current text box instead of replacing
                // it with a new, empty one.
                if (_searchColumn == value)
                    return;
                _searchColumn = value;
                if (_searchColumn)
                {
                    // The old text box is taken off the grid's parent before it is replaced, so
                    // FooterRow and its grid's Parent must be set whenever a text box exists. The
                    // new box is only created here and is not added to any Controls collection.
                    if (TextBox != null)
                    {
                        FooterRow.DataGridView.Parent.Controls.Remove(TextBox);
                    }
                    // A search column gets a TextBoxDataGridViewSearch; any other column gets a
                    // plain TextBox.
                    TextBox = new TextBoxDataGridViewSearch();
                }
                else
                {
                    if (TextBox != null)
                    {
                        FooterRow.DataGridView.Parent.Controls.Remove(TextBox);
                    }
                    TextBox = new TextBox();
                }
            }
        }
        [Category("Search")]
        public SearchSettings SearchSettings
        {
            get
            {
                // Returns null until the column sits in a footer row whose grid is set. Columns
                // whose footer rows point to the same grid read and write one shared settings
                // object.
                if (FooterRow != null && FooterRow.DataGridView != null)
                {
                    return FooterRow.DataGridView.Settings.SearchSettings;
                }
                return null;
            }
            set
            {
                // Replaces the grid's settings object, not a copy kept by this column.
                if (FooterRow.DataGridView != null)
                {
                    FooterRow.DataGridView.Settings.SearchSettings = value;
                }
            }
        }

        internal virtual void OnRequestValue(ComputedColumnEventArgs cce)
        {
            RequestValue?.Invoke(cce);
        }

        [Browsable(false)]
        public bool HasCustomEventForValue
        {
            // True when at least one handler is subscribed to RequestValue.
            get { 
                return RequestValue != null; 
            }
        }

        /// <summary>
        /// Valid only when the grid has a column named DataGridColumn and an operation is set.
        /// FooterRow and its grid must be non-null, since both are dereferenced without a check.
        /// </summary>
        internal bool IsValid()
        {
            if (this.FooterRow.DataGridView.Columns.Contains(DataGridColumn) == false)
                return false;
            if (Operation == string.Empty)
                return false;
            return true;
        }

        [Browsable(false)]
        public TextBox TextBox
        {
            get
            {
                return _textBox;
            }
            set
            {
                _textBox = value;
            }
        }
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Editor(@"ControlLibrary2015.Datagrids.DESIGN.UITypeEditor_ControlList,ControlLibrary2015", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [Description("Un control ce va fi afisat la baza coloanei.")]
        public Control CustomControl
        {
            get
            {
                return _customControl;
            }
            set
            {
                _customControl = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get
            {
                // Returns the displayed, formatted text and not the raw value passed to SetValue,
                // so a number comes back as a string.
                return TextBox.Text;
            }
            internal set
            {
                if (IsValid())
                {
                    // The value is formatted with the column's inherited style format. For
                    // example, Format "N2" and the value 1234.5 build the pattern "{0:N2}", which
                    // gives 1,234.50 under a culture that groups thousands with commas.
                    DataGridViewColumn gridViewColumn = FooterRow.DataGridView.Columns[DataGridColumn];
                    TextBox.Text = string.Format("{0:" + gridViewColumn.InheritedStyle.Format + "}", value);
                }
                else
                {
                    // When IsValid fails, the literal text NULL is shown.
                    TextBox.Text = "NULL";
                }
            }
        }

        public override string ToString()
        {
            return _name;
        }
        public void Dispose()
        {
            
        }

        /// <summary>
        /// Public way in to the internal Value setter.
        /// </summary>
        public void SetValue(object value)
        {
            Value = value;
        }
    }
    /// <summary>
    /// Carries a column name fixed at construction and a value that a handler can set. Value starts
    /// as a boxed int 0, so a handler that sets nothing yields 0.
    /// </summary>
    public class ComputedColumnEventArgs : System.EventArgs
    {
        private string _columnName = "";
        private object _value = 0;
        public ComputedColumnEventArgs(string columnName)
        {
            _columnName = columnName;
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string ColumnName
        {
            get { return _columnName; }
        }
    }
}
