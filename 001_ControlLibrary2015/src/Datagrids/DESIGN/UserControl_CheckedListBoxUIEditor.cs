/*
 * Drop-down editor body: a checked list filling the control, with a Reset button below it that
 * clears every check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.DESIGN
{
    [ToolboxItem(false)]
    public partial class UserControl_CheckedListBoxUIEditor : UserControl
    {
        public UserControl_CheckedListBoxUIEditor()
        {
            InitializeComponent();
        }

        private void toolStripButton_Reset_Click(object sender, EventArgs e)
        {
            // Only the check state of each item changes, so the items stay in the list and keep
            // their order.
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemCheckState(i, CheckState.Unchecked);
            }
        }
    }
}
