using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Check box column whose header is a DataGridViewCheckBoxColumnHeaderCell, so the header can
    /// show a check box that checks every row.
    /// </summary>
    public class DataGridViewCheckBoxColumnEx : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoxColumnEx()
        {
            // Set here, because the designer reaches CheckBox before DefaultHeaderCellType.
            HeaderCell = new DataGridViewCheckBoxColumnHeaderCell();
        }

        /// <summary>
        /// The check box of the header cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckBox CheckBox
        {
            get { return ((DataGridViewCheckBoxColumnHeaderCell)HeaderCell).CheckBox; }
        }
    }
}
