namespace ControlLibrary2015.ANAF
{
    partial class Form_AccesToken
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Info = new System.Windows.Forms.Label();
            this.label_AccesToken = new System.Windows.Forms.Label();
            this.txt_AccesToken = new System.Windows.Forms.TextBox();
            this.label_RefreshToken = new System.Windows.Forms.Label();
            this.txt_RefreshToken = new System.Windows.Forms.TextBox();
            this.vistaButton_Genereaza = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Accept = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Renunt = new ControlLibrary2015.Buttons.VistaButton();
            this.SuspendLayout();
            // 
            // label_Info
            // 
            this.label_Info.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label_Info.Location = new System.Drawing.Point(12, 9);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(436, 20);
            this.label_Info.TabIndex = 0;
            // 
            // label_AccesToken
            // 
            this.label_AccesToken.Font = new System.Drawing.Font("Arial", 8F);
            this.label_AccesToken.Location = new System.Drawing.Point(12, 38);
            this.label_AccesToken.Name = "label_AccesToken";
            this.label_AccesToken.Size = new System.Drawing.Size(90, 18);
            this.label_AccesToken.TabIndex = 1;
            this.label_AccesToken.Text = "Token acces:";
            // 
            // txt_AccesToken
            // 
            this.txt_AccesToken.Location = new System.Drawing.Point(108, 35);
            this.txt_AccesToken.Name = "txt_AccesToken";
            this.txt_AccesToken.Size = new System.Drawing.Size(340, 20);
            this.txt_AccesToken.TabIndex = 2;
            this.txt_AccesToken.TextChanged += new System.EventHandler(this.txt_AccesToken_TextChanged);
            // 
            // label_RefreshToken
            // 
            this.label_RefreshToken.Font = new System.Drawing.Font("Arial", 8F);
            this.label_RefreshToken.Location = new System.Drawing.Point(12, 66);
            this.label_RefreshToken.Name = "label_RefreshToken";
            this.label_RefreshToken.Size = new System.Drawing.Size(90, 18);
            this.label_RefreshToken.TabIndex = 3;
            this.label_RefreshToken.Text = "Token refresh:";
            // 
            // txt_RefreshToken
            // 
            this.txt_RefreshToken.Location = new System.Drawing.Point(108, 63);
            this.txt_RefreshToken.Name = "txt_RefreshToken";
            this.txt_RefreshToken.Size = new System.Drawing.Size(340, 20);
            this.txt_RefreshToken.TabIndex = 4;
            // 
            // vistaButton_Genereaza
            // 
            this.vistaButton_Genereaza.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.vistaButton_Genereaza.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Genereaza.Location = new System.Drawing.Point(12, 98);
            this.vistaButton_Genereaza.Name = "vistaButton_Genereaza";
            this.vistaButton_Genereaza.Size = new System.Drawing.Size(120, 30);
            this.vistaButton_Genereaza.TabIndex = 5;
            this.vistaButton_Genereaza.Text = "&Genereaza token";
            // 
            // vistaButton_Accept
            // 
            this.vistaButton_Accept.Enabled = false;
            this.vistaButton_Accept.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Accept.Location = new System.Drawing.Point(292, 98);
            this.vistaButton_Accept.Name = "vistaButton_Accept";
            this.vistaButton_Accept.Size = new System.Drawing.Size(75, 30);
            this.vistaButton_Accept.TabIndex = 6;
            this.vistaButton_Accept.Text = "&Accept";
            this.vistaButton_Accept.Click += new System.EventHandler(this.vistaButton_Accept_Click);
            // 
            // vistaButton_Renunt
            // 
            this.vistaButton_Renunt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton_Renunt.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Renunt.Location = new System.Drawing.Point(373, 98);
            this.vistaButton_Renunt.Name = "vistaButton_Renunt";
            this.vistaButton_Renunt.Size = new System.Drawing.Size(75, 30);
            this.vistaButton_Renunt.TabIndex = 7;
            this.vistaButton_Renunt.Text = "&Renunt";
            // 
            // Form_AccesToken
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vistaButton_Renunt;
            this.ClientSize = new System.Drawing.Size(460, 140);
            this.Controls.Add(this.label_Info);
            this.Controls.Add(this.label_AccesToken);
            this.Controls.Add(this.txt_AccesToken);
            this.Controls.Add(this.label_RefreshToken);
            this.Controls.Add(this.txt_RefreshToken);
            this.Controls.Add(this.vistaButton_Genereaza);
            this.Controls.Add(this.vistaButton_Accept);
            this.Controls.Add(this.vistaButton_Renunt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AccesToken";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Token acces SPV";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Label label_AccesToken;
        private System.Windows.Forms.TextBox txt_AccesToken;
        private System.Windows.Forms.Label label_RefreshToken;
        private System.Windows.Forms.TextBox txt_RefreshToken;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Genereaza;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Accept;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Renunt;
    }
}
