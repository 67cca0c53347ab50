using System.Windows.Forms;

namespace ControlLibrary2015.Forms
{
    /// <summary>
    /// Shown while VIES is queried; Renunt closes it with DialogResult.Cancel.
    /// </summary>
    public partial class Form_ViesRequest : Form
    {
        public Form_ViesRequest()
        {
            InitializeComponent();
        }
    }
}
