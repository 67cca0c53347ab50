using System;
using System.Windows.Forms;
using System.ComponentModel;  // Needed for the EditorBrowsable attribute.

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Provides a DataGridViewAutoFilterColumnHeaderCell instead of 
    /// the default DataGridViewColumnHeaderCell type for columns
    /// in a DataGridView control.
    /// </summary>
    public abstract class DataGridViewAutoFilterColumn : DataGridViewColumn
    {
        /// <summary>
        /// Initializes a new instance of the DataGridViewAutoFilterColumn class.
        /// </summary>
        public DataGridViewAutoFilterColumn()
        {
            // Every header cell of this column is a DataGridViewAutoFilterColumnHeaderCell, which
            // the casts in the properties below rely on.
            base.DefaultHeaderCellType = typeof(DataGridViewAutoFilterColumnHeaderCell);
            // Programmatic sorting lets the header cell drive sorting instead of the grid's
            // automatic sort.
            SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>
        /// Initializes a new instance of the DataGridViewAutoFilterColumn class
        /// with the specified DataGridViewCell implicit or derived type.
        /// </summary>
        /// <param name="cellTemplate">A DataGridViewCell implicit or derived type used as a template for the cells in the hosting DataGridViewColumn.</param>
        public DataGridViewAutoFilterColumn(DataGridViewCell cellTemplate)
        {
            base.DefaultHeaderCellType = typeof(DataGridViewAutoFilterColumnHeaderCell);
            SortMode = DataGridViewColumnSortMode.Programmatic;
            // Set after the header type, so the header cell exists as the filtering type before
            // the template arrives.
            CellTemplate = cellTemplate;
        }


        // Hide.
        // Set to DataGridViewAutoFilterColumnHeaderCell.
        /// <summary>
        /// This property always returns DataGridViewAutoFilterColumnHeaderCell.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Type DefaultHeaderCellType { get { return typeof(DataGridViewAutoFilterColumnHeaderCell); } }

        // Hide and throw exception if set to Automatic.
        /// <summary>
        /// Gets or sets a DataGridViewColumnSortMode representing the automatic sorting mode for the column.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Advanced),
        Browsable(false),
        DefaultValue(DataGridViewColumnSortMode.Programmatic)
        ]
        public new DataGridViewColumnSortMode SortMode
        {
            get { return base.SortMode; }
            set { 
                // Automatic is refused only while filtering is enabled; sorting in that case goes
                // through AutomaticSortingEnabled.
                if (value == DataGridViewColumnSortMode.Automatic && this.FilteringEnabled)
                    throw new InvalidOperationException("A SortMode value of Automatic is incompatible with the DataGridViewAutoFilterColumnHeaderCell type. Use the AutomaticSortingEnabled property instead.");
                base.SortMode = value; 
            }
        }

        // Expose DataGridViewAutoFilterColumnHeaderCell properties.
        // Filtering properties.
        /// <summary>
        /// Gets or sets a value indicating whether the column should include display filtering support.
        /// </summary>
        [DefaultValue(false)]
        public bool FilteringEnabled
        {
            // These properties forward to the header cell and throw InvalidCastException if
            // HeaderCell has been replaced with another type.
            get { return ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).FilteringEnabled; }
            set { ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).FilteringEnabled = value; }
        }

        // Sorting properties.
        /// <summary>
        /// Gets or sets a value indicating whether the automatic sorting feature is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool AutomaticSortingEnabled
        {
            get { return ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).AutomaticSortingEnabled; }
            set { ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).AutomaticSortingEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of lines to be displayed in the filtering drop-down list boxes.
        /// </summary>
        [DefaultValue(20)]
        public int DropDownListBoxMaxLines
        {
            get { return ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).DropDownListBoxMaxLines; }
            set { ((DataGridViewAutoFilterColumnHeaderCell)HeaderCell).DropDownListBoxMaxLines = value; }
        }

    }
}
