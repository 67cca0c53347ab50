using System;
using System.Threading;
using System.Windows.Forms;

namespace IxmeRen.UserControls
{
    /// <summary>
    /// Asteptare simpla: un mesaj si butonul Renunt, care anuleaza sursa data si inchide fereastra.
    /// </summary>
    public partial class UserControl_SimpleWait : UserControl
    {
        private CancellationTokenSource _cancellationTokenSource = null;

        public UserControl_SimpleWait(CancellationTokenSource cancellationTokenSource, string message)
        {
            InitializeComponent();
            _cancellationTokenSource = cancellationTokenSource;
            lbl_Message.Text = message;
        }

        private void vistaButton_Cancel_Click(object sender, EventArgs e)
        {
            _cancellationTokenSource?.Cancel();
            FindForm()?.Close();
        }
    }
}
