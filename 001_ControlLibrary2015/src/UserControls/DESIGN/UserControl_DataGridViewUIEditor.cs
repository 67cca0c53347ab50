/*
 * Drop-down editor content that lists the DataGridViews rows from DS_Tables under a title label.
 * It keeps the editor service passed to its constructor so that a row click can close the
 * drop-down.
 */
namespace ControlLibrary2015.UserControls.DESIGN
{
    using ControlLibrary2015.Datagrids;
    using ControlLibrary2015.Datasets_INTERNAL;
    using ControlLibrary2015.DESIGN;
    using ControlLibrary2015.Properties;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public partial class UserControl_DataGridViewUIEditor : System.Windows.Forms.UserControl
    {
        public Datasets_INTERNAL.DS_Tables ds_Tables;
        public System.Windows.Forms.BindingSource dataGridViewsBindingSource;
        IWindowsFormsEditorService _iwfes = null;

        public UserControl_DataGridViewUIEditor(IWindowsFormsEditorService iwfes)
            : base()
        {
            this.InitializeComponent();
            _iwfes = iwfes;
        }

        public string Title { get { return lbl_Title.Text; } set { lbl_Title.Text = value; } }

        private void dataGridViewEx1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so clicking a header leaves the drop-down open.
            if (e.RowIndex < 0)
            {
                return;
            }
            this._iwfes.CloseDropDown();
        }
    }
}
