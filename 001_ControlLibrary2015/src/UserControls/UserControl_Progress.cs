using System;
using System.Threading;
using System.Windows.Forms;

namespace ControlLibrary2015.UserControls
{
    /// <summary>
    /// Afisare progres: titlu, mesaj, bara de progres, progres pe fisier si jurnal.
    /// </summary>
    public partial class UserControl_Progress : UserControl
    {
        private CancellationTokenSource _cancelationTokenSource = null;

        public UserControl_Progress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cu o sursa de anulare se afiseaza butonul Renunt.
        /// </summary>
        public CancellationTokenSource CancelationTokenSource
        {
            get
            {
                return _cancelationTokenSource;
            }
            set
            {
                _cancelationTokenSource = value;
                btn_Renunt.Visible = value != null;
            }
        }

        public void ShowButtons()
        {
            btn_Renunt.Visible = false;
            btn_Inchide.Visible = true;
        }

        public void AddProgress(Action action)
        {
            Invoke(action);
        }

        private void btn_Renunt_Click(object sender, EventArgs e)
        {
            CancelationTokenSource?.Cancel();
        }

        private void btn_Inchide_Click(object sender, EventArgs e)
        {
            FindForm()?.Close();
        }
    }
}
