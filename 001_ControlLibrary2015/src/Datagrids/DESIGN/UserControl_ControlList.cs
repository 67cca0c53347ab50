/*
 * Designer drop-down that shows control names in a searchable grid and closes when a data row is
 * clicked.
 */
using ControlLibrary2015.Datagrids.Classes;

using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.DESIGN
{
    public partial class UserControl_ControlList : UserControl
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService _iwfes;
        public UserControl_ControlList(System.Windows.Forms.Design.IWindowsFormsEditorService iwfes)
        {
            this._iwfes = iwfes;
            InitializeComponent();
        }

        private void dataGridViewEx_ControlList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The header row gives RowIndex -1. Clicking it leaves the drop-down open, because
            // this handler is wired to CellClick.
            if (e.RowIndex < 0) return;

            _iwfes.CloseDropDown();
        }
    }
}
