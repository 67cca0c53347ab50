/*
 * Combines the toolbar control and a DataGridViewEx into one user control, and exposes both, plus
 * the grid's columns, to the designer.
 */
namespace ControlLibrary2015.UserControls
{
    using ControlLibrary2015.Datagrids;
    using ControlLibrary2015.Datagrids.DESIGN;
    using ControlLibrary2015.UserControls.DESIGN;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    [Designer(typeof(DesignTimeSuport_ControlDesigner))]
    public partial class DRADEREXControlEx : UserControl
    {
        public DRADEREXControlEx()
        {
            InitializeComponent();
            // This runs after InitializeComponent because both fields are created there; it makes
            // the toolbar's DataGridView refer to this control's grid.
            draderexControl1.DataGridView = extendedDataGridView1;
        }

        /// <summary>
        /// Content visibility makes the designer serialize the inner settings of the exposed child,
        /// not replace the child object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DRADEREXControl DRADEREXControl
        {
            get { return draderexControl1; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.DataGridViewComponentEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(ComponentEditor))]
        public DataGridViewEx DataGridView
        {
            get { return extendedDataGridView1; }
        }

        /// <summary>
        /// These are the grid's own columns, edited through UITypeEditor_DataGridViewColumns.
        /// </summary>
        [Editor(typeof(UITypeEditor_DataGridViewColumns), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DataGridViewColumnCollection Columns
        {
            get { return DataGridView.Columns; }
        }
    }
}
