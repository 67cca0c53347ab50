using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.Buttons.DESIGN
{
    /// <summary>
    /// Drop-down of UITypeEditor_BorderStyle: one check box per side of the button border. OK or
    /// Enter closes the drop-down.
    /// </summary>
    [ToolboxItem(false)]
    public partial class UserControl_BorderStyleUIEditor : UserControl
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// editorService may be null; then OK and Enter leave the drop-down open, though Enter is
        /// still consumed.
        /// </summary>
        public UserControl_BorderStyleUIEditor(IWindowsFormsEditorService editorService)
        {
            InitializeComponent();
            _editorService = editorService;
        }

        public bool DrawLeftBorder
        {
            get { return checkBox_Left.Checked; }
            set { checkBox_Left.Checked = value; }
        }

        public bool DrawTopBorder
        {
            get { return checkBox_Top.Checked; }
            set { checkBox_Top.Checked = value; }
        }

        public bool DrawRightBorder
        {
            get { return checkBox_Right.Checked; }
            set { checkBox_Right.Checked = value; }
        }

        public bool DrawBottomBorder
        {
            get { return checkBox_Bottom.Checked; }
            set { checkBox_Bottom.Checked = value; }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            _editorService?.CloseDropDown();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Returning true stops Enter here, so it only closes the drop-down and is not passed
            // on to the parent's dialog-key handling.
            if (keyData == Keys.Enter)
            {
                _editorService?.CloseDropDown();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
