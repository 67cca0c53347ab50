using System;

namespace ControlLibrary2015.X509Certificate
{
	partial class Form_GetPin
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lbl_Name;
		private System.Windows.Forms.Label lbl_Issuer;
		private System.Windows.Forms.Label lbl_Valid;
		private System.Windows.Forms.TextBox txt_PIN;
		private System.Windows.Forms.Label lbl_PIN;
		private System.Windows.Forms.ComboBox comboBox_CertificateType;
		private System.Windows.Forms.Label lbl_CertificateType;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;

		private Buttons.VistaButton vistaButton_Renunt;
		private Buttons.VistaButton vistaButton_Accept;
		private float initialFloatLayoutPanelHeight = 0;
		private System.Windows.Forms.Label lbl_CertificateIndex;
		private System.Windows.Forms.ComboBox comboBox_CertificateIndex;
		private System.Windows.Forms.Label lbl_InfoCertificateIndex;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		public Form_GetPin(X509Certificate2Ex certificat, bool showSmartCardTypeOptions = true)
		{
			InitializeComponent();
			helpProvider.HelpNamespace = ControlLibrary2015.Functions.GetHelpNamespace();

			this.lbl_Name.Text = Functions.CertificateFriendlyName(certificat.SelectedCertificate);
			this.lbl_Issuer.Text = Functions.CertificateIssuerFriendlyName(certificat.SelectedCertificate);
			this.lbl_Valid.Text = certificat.SelectedCertificate.NotBefore.ToString("dd.MM.yyyy HH:mm:ss") + " - " + certificat.SelectedCertificate.NotAfter.ToString("dd.MM.yyyy HH:mm:ss");


			this.txt_PIN.Text = certificat.Pin;
			this.comboBox_CertificateType.SelectedItem = certificat.CertificateType;

			if (comboBox_CertificateType.SelectedItem == null)
			{
				comboBox_CertificateType.SelectedIndex = 1;
			}
			this.comboBox_CertificateIndex.SelectedItem = certificat.CertificateIndex.ToString();
			initialFloatLayoutPanelHeight = (float)tableLayoutPanel1.Height;
			if (!showSmartCardTypeOptions)
			{
				tableLayoutPanel1.AutoSize = true;
				comboBox_CertificateType.Visible = false;
				lbl_CertificateType.Visible = false;

				comboBox_CertificateIndex.Visible = false;
				lbl_CertificateIndex.Visible = false;
				lbl_InfoCertificateIndex.Visible = false;
			}



		}

		private void Form_GetPin_Shown(object sender, EventArgs e)
		{
			txt_PIN.Focus();

			this.Height = (int)((float)this.Height - (initialFloatLayoutPanelHeight - (float)tableLayoutPanel1.Height));
		}

		public string PIN
		{
			get
			{
				return txt_PIN.Text;
			}
		}

		public string SmartCardType
		{
			get
			{
				return comboBox_CertificateType.SelectedItem.ToString();
			}
		}

		public int CertificateIndex
		{
			get
			{
				return int.Parse(comboBox_CertificateIndex.SelectedItem.ToString());
			}
		}

		private void vistaButton_Accept_Click(object sender, EventArgs e)
		{
			if (comboBox_CertificateType.SelectedIndex == 0)
			{
				System.Windows.Forms.MessageBox.Show("Alegeti tipul certificatului.", ControlLibrary2015.Functions.ProgramName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				comboBox_CertificateType.DroppedDown = true;
				comboBox_CertificateType.Focus();
				return;
			}

			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void tableLayoutPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_GetPin));
			this.lbl_Name = new System.Windows.Forms.Label();
			this.lbl_Issuer = new System.Windows.Forms.Label();
			this.lbl_Valid = new System.Windows.Forms.Label();
			this.txt_PIN = new System.Windows.Forms.TextBox();
			this.lbl_PIN = new System.Windows.Forms.Label();
			this.comboBox_CertificateType = new System.Windows.Forms.ComboBox();
			this.lbl_CertificateType = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.vistaButton_Renunt = new ControlLibrary2015.Buttons.VistaButton();
			this.vistaButton_Accept = new ControlLibrary2015.Buttons.VistaButton();
			this.lbl_CertificateIndex = new System.Windows.Forms.Label();
			this.comboBox_CertificateIndex = new System.Windows.Forms.ComboBox();
			this.lbl_InfoCertificateIndex = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_Name
			// 
			this.lbl_Name.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.Location = new System.Drawing.Point(109, 3);
			this.lbl_Name.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(218, 22);
			this.lbl_Name.TabIndex = 2;
			this.lbl_Name.Text = "----";
			this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl_Issuer
			// 
			this.lbl_Issuer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_Issuer.AutoSize = true;
			this.lbl_Issuer.Location = new System.Drawing.Point(109, 31);
			this.lbl_Issuer.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_Issuer.Name = "lbl_Issuer";
			this.lbl_Issuer.Size = new System.Drawing.Size(218, 22);
			this.lbl_Issuer.TabIndex = 2;
			this.lbl_Issuer.Text = "----";
			this.lbl_Issuer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl_Valid
			// 
			this.lbl_Valid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_Valid.AutoSize = true;
			this.lbl_Valid.Location = new System.Drawing.Point(109, 59);
			this.lbl_Valid.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_Valid.Name = "lbl_Valid";
			this.lbl_Valid.Size = new System.Drawing.Size(218, 22);
			this.lbl_Valid.TabIndex = 2;
			this.lbl_Valid.Text = "----";
			this.lbl_Valid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_PIN
			// 
			this.txt_PIN.Location = new System.Drawing.Point(109, 115);
			this.txt_PIN.Name = "txt_PIN";
			this.txt_PIN.PasswordChar = '*';
			this.txt_PIN.Size = new System.Drawing.Size(218, 20);
			this.txt_PIN.TabIndex = 3;
			// 
			// lbl_PIN
			// 
			this.lbl_PIN.AutoSize = true;
			this.lbl_PIN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_PIN.Location = new System.Drawing.Point(3, 115);
			this.lbl_PIN.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_PIN.Name = "lbl_PIN";
			this.lbl_PIN.Size = new System.Drawing.Size(100, 20);
			this.lbl_PIN.TabIndex = 4;
			this.lbl_PIN.Text = "PIN";
			this.lbl_PIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox_CertificateType
			// 
			this.comboBox_CertificateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_CertificateType.FormattingEnabled = true;
			this.comboBox_CertificateType.Items.AddRange(new object[] {
            "*autodetect",
            "aladdin",
            "athena",
            "cryptoID",
            "epass3000",
            "gemalto",
            "oberthur",
            "safeNet",
            "schlumberger"});
			this.comboBox_CertificateType.Location = new System.Drawing.Point(109, 87);
			this.comboBox_CertificateType.Name = "comboBox_CertificateType";
			this.comboBox_CertificateType.Size = new System.Drawing.Size(122, 22);
			this.comboBox_CertificateType.TabIndex = 5;
			// 
			// lbl_CertificateType
			// 
			this.lbl_CertificateType.AutoSize = true;
			this.lbl_CertificateType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_CertificateType.Location = new System.Drawing.Point(3, 87);
			this.lbl_CertificateType.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_CertificateType.Name = "lbl_CertificateType";
			this.lbl_CertificateType.Size = new System.Drawing.Size(100, 22);
			this.lbl_CertificateType.TabIndex = 6;
			this.lbl_CertificateType.Text = "Tip smartcard";
			this.lbl_CertificateType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 59);
			this.label2.Margin = new System.Windows.Forms.Padding(3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 22);
			this.label2.TabIndex = 9;
			this.label2.Text = "Valabilitate";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 31);
			this.label3.Margin = new System.Windows.Forms.Padding(3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 22);
			this.label3.TabIndex = 8;
			this.label3.Text = "Emitent";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 3);
			this.label5.Margin = new System.Windows.Forms.Padding(3);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 22);
			this.label5.TabIndex = 7;
			this.label5.Text = "Nume";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vistaButton_Renunt
			// 
			this.vistaButton_Renunt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vistaButton_Renunt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vistaButton_Renunt.Font = new System.Drawing.Font("Arial", 9F);
			this.vistaButton_Renunt.ImageSize = new System.Drawing.Size(16, 16);
			this.vistaButton_Renunt.Location = new System.Drawing.Point(252, 262);
			this.vistaButton_Renunt.Name = "vistaButton_Renunt";
			this.vistaButton_Renunt.Padding = new System.Windows.Forms.Padding(4);
			this.vistaButton_Renunt.Size = new System.Drawing.Size(90, 30);
			this.vistaButton_Renunt.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
			this.vistaButton_Renunt.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_xmark.svg";
			this.vistaButton_Renunt.TabIndex = 11;
			this.vistaButton_Renunt.Text = "&Renunt";
			this.vistaButton_Renunt.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
			this.vistaButton_Renunt.TextCustom.Text = null;
			this.vistaButton_Renunt.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// vistaButton_Accept
			// 
			this.vistaButton_Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vistaButton_Accept.Font = new System.Drawing.Font("Arial", 9F);
			this.vistaButton_Accept.Location = new System.Drawing.Point(160, 262);
			this.vistaButton_Accept.Name = "vistaButton_Accept";
			this.vistaButton_Accept.Padding = new System.Windows.Forms.Padding(4);
			this.vistaButton_Accept.Size = new System.Drawing.Size(90, 30);
			this.vistaButton_Accept.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
			this.vistaButton_Accept.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_check.svg";
			this.vistaButton_Accept.TabIndex = 10;
			this.vistaButton_Accept.Text = "&Accept";
			this.vistaButton_Accept.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
			this.vistaButton_Accept.TextCustom.Text = null;
			this.vistaButton_Accept.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.vistaButton_Accept.Click += new System.EventHandler(this.vistaButton_Accept_Click);
			// 
			// lbl_CertificateIndex
			// 
			this.lbl_CertificateIndex.AutoSize = true;
			this.lbl_CertificateIndex.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_CertificateIndex.ForeColor = System.Drawing.Color.Crimson;
			this.lbl_CertificateIndex.Location = new System.Drawing.Point(3, 141);
			this.lbl_CertificateIndex.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_CertificateIndex.Name = "lbl_CertificateIndex";
			this.lbl_CertificateIndex.Size = new System.Drawing.Size(100, 22);
			this.lbl_CertificateIndex.TabIndex = 12;
			this.lbl_CertificateIndex.Text = "Index certificat";
			this.lbl_CertificateIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox_CertificateIndex
			// 
			this.comboBox_CertificateIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_CertificateIndex.FormattingEnabled = true;
			this.comboBox_CertificateIndex.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
			this.comboBox_CertificateIndex.Location = new System.Drawing.Point(109, 141);
			this.comboBox_CertificateIndex.Name = "comboBox_CertificateIndex";
			this.comboBox_CertificateIndex.Size = new System.Drawing.Size(121, 22);
			this.comboBox_CertificateIndex.TabIndex = 13;
			// 
			// lbl_InfoCertificateIndex
			// 
			this.lbl_InfoCertificateIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.lbl_InfoCertificateIndex, 2);
			this.lbl_InfoCertificateIndex.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_InfoCertificateIndex.ForeColor = System.Drawing.Color.Crimson;
			this.lbl_InfoCertificateIndex.Location = new System.Drawing.Point(3, 169);
			this.lbl_InfoCertificateIndex.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_InfoCertificateIndex.Name = "lbl_InfoCertificateIndex";
			this.lbl_InfoCertificateIndex.Size = new System.Drawing.Size(324, 57);
			this.lbl_InfoCertificateIndex.TabIndex = 14;
			this.lbl_InfoCertificateIndex.Text = "(modificati numai daca nu functioneaza semnarea declaratiilor si aveti mai multe certificate instalate pe acelasi token)";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.42321F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.57679F));
			this.tableLayoutPanel1.Controls.Add(this.label5, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lbl_InfoCertificateIndex, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.lbl_Name, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBox_CertificateIndex, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lbl_CertificateIndex, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.lbl_Issuer, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lbl_Valid, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.txt_PIN, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.lbl_CertificateType, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lbl_PIN, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.comboBox_CertificateType, 1, 3);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(330, 229);
			this.tableLayoutPanel1.TabIndex = 15;
			this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
			// 
			// Form_GetPin
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.vistaButton_Renunt;
			this.ClientSize = new System.Drawing.Size(354, 304);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.vistaButton_Renunt);
			this.Controls.Add(this.vistaButton_Accept);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "23");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_GetPin";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Introduceti PIN-ul certificatului";
			this.Shown += new System.EventHandler(this.Form_GetPin_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
