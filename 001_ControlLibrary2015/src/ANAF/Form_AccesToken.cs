using System;
using System.Windows.Forms;

namespace ControlLibrary2015.ANAF
{
    /// <summary>
    /// Asks for the SPV token of a CUI: Accept (OK) takes the pasted tokens, Genereaza (Retry)
    /// leaves the OAUTH2 flow to the caller, Renunt (Cancel) keeps Token invalid.
    /// </summary>
    public partial class Form_AccesToken : Form
    {
        public OAUTH2.Token Token { get; private set; } = new OAUTH2.Token() { IsValid = false, ErrorMessage = "Operatia a fost anulata." };

        public Form_AccesToken(string cui)
        {
            InitializeComponent();

            this.label_Info.Text = "Token-ul de acces SPV pentru CUI-ul " + cui + ":";
        }

        private void txt_AccesToken_TextChanged(object sender, EventArgs e)
        {
            this.vistaButton_Accept.Enabled = this.txt_AccesToken.Text.Trim() != string.Empty;
        }

        private void vistaButton_Accept_Click(object sender, EventArgs e)
        {
            this.Token = new OAUTH2.Token()
            {
                AccessToken = this.txt_AccesToken.Text.Trim(),
                RefreshToken = this.txt_RefreshToken.Text.Trim()
            };

            this.DialogResult = DialogResult.OK;
        }
    }
}
