namespace ControlLibrary2015.Forms
{
    partial class Form_ViesRequest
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
            this.label_Tara = new System.Windows.Forms.Label();
            this.lbl_Tara = new System.Windows.Forms.Label();
            this.label_CodFiscal = new System.Windows.Forms.Label();
            this.lbl_CodFiscal = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.vistaButton_Renunt = new ControlLibrary2015.Buttons.VistaButton();
            this.SuspendLayout();
            // 
            // label_Info
            // 
            this.label_Info.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label_Info.Location = new System.Drawing.Point(12, 9);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(316, 20);
            this.label_Info.TabIndex = 0;
            this.label_Info.Text = "Se verifica codul de TVA in VIES...";
            // 
            // label_Tara
            // 
            this.label_Tara.Font = new System.Drawing.Font("Arial", 8F);
            this.label_Tara.Location = new System.Drawing.Point(12, 34);
            this.label_Tara.Name = "label_Tara";
            this.label_Tara.Size = new System.Drawing.Size(80, 18);
            this.label_Tara.TabIndex = 1;
            this.label_Tara.Text = "Tara:";
            // 
            // lbl_Tara
            // 
            this.lbl_Tara.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.lbl_Tara.Location = new System.Drawing.Point(98, 34);
            this.lbl_Tara.Name = "lbl_Tara";
            this.lbl_Tara.Size = new System.Drawing.Size(230, 18);
            this.lbl_Tara.TabIndex = 2;
            // 
            // label_CodFiscal
            // 
            this.label_CodFiscal.Font = new System.Drawing.Font("Arial", 8F);
            this.label_CodFiscal.Location = new System.Drawing.Point(12, 56);
            this.label_CodFiscal.Name = "label_CodFiscal";
            this.label_CodFiscal.Size = new System.Drawing.Size(80, 18);
            this.label_CodFiscal.TabIndex = 3;
            this.label_CodFiscal.Text = "Cod fiscal:";
            // 
            // lbl_CodFiscal
            // 
            this.lbl_CodFiscal.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.lbl_CodFiscal.Location = new System.Drawing.Point(98, 56);
            this.lbl_CodFiscal.Name = "lbl_CodFiscal";
            this.lbl_CodFiscal.Size = new System.Drawing.Size(230, 18);
            this.lbl_CodFiscal.TabIndex = 4;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(15, 84);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(313, 12);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 5;
            // 
            // vistaButton_Renunt
            // 
            this.vistaButton_Renunt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Renunt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton_Renunt.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Renunt.Location = new System.Drawing.Point(253, 104);
            this.vistaButton_Renunt.Name = "vistaButton_Renunt";
            this.vistaButton_Renunt.Size = new System.Drawing.Size(75, 30);
            this.vistaButton_Renunt.TabIndex = 6;
            this.vistaButton_Renunt.Text = "&Renunt";
            // 
            // Form_ViesRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vistaButton_Renunt;
            this.ClientSize = new System.Drawing.Size(340, 144);
            this.ControlBox = false;
            this.Controls.Add(this.label_Info);
            this.Controls.Add(this.label_Tara);
            this.Controls.Add(this.lbl_Tara);
            this.Controls.Add(this.label_CodFiscal);
            this.Controls.Add(this.lbl_CodFiscal);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.vistaButton_Renunt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ViesRequest";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VIES";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Label label_Tara;
        public System.Windows.Forms.Label lbl_Tara;
        private System.Windows.Forms.Label label_CodFiscal;
        public System.Windows.Forms.Label lbl_CodFiscal;
        private System.Windows.Forms.ProgressBar progressBar;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Renunt;
    }
}
