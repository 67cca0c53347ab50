namespace ControlLibrary2015.CrystalReports
{
    partial class ProprietatiReper
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_Descriere = new System.Windows.Forms.Label();
            this.label_Text = new System.Windows.Forms.Label();
            this.textBoxEx_Text = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.label_Aliniere = new System.Windows.Forms.Label();
            this.comboBox_Aliniere = new System.Windows.Forms.ComboBox();
            this.label_Font = new System.Windows.Forms.Label();
            this.textBoxEx_Font = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.label_NumarZecimale = new System.Windows.Forms.Label();
            this.textBoxEx_NumarZecimale = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.label_Latime = new System.Windows.Forms.Label();
            this.textBoxEx_Latime = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.label_Inaltime = new System.Windows.Forms.Label();
            this.textBoxEx_Inaltime = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.chk_Afiseaza = new System.Windows.Forms.CheckBox();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.vistaButton_Inchide = new ControlLibrary2015.Buttons.VistaButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.label_Descriere, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label_Text, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx_Text, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_Aliniere, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBox_Aliniere, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_Font, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx_Font, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_NumarZecimale, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx_NumarZecimale, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_Latime, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx_Latime, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_Inaltime, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx_Inaltime, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.chk_Afiseaza, 0, 7);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 215);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label_Descriere
            // 
            this.label_Descriere.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label_Descriere, 2);
            this.label_Descriere.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.label_Descriere.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.label_Descriere.MaximumSize = new System.Drawing.Size(234, 0);
            this.label_Descriere.Name = "label_Descriere";
            this.label_Descriere.TabIndex = 0;
            // 
            // label_Text
            // 
            this.label_Text.AutoSize = true;
            this.label_Text.Name = "label_Text";
            this.label_Text.TabIndex = 1;
            this.label_Text.Text = "Text";
            // 
            // textBoxEx_Text
            // 
            this.textBoxEx_Text.Multiline = true;
            this.textBoxEx_Text.Name = "textBoxEx_Text";
            this.textBoxEx_Text.Size = new System.Drawing.Size(144, 40);
            this.textBoxEx_Text.TabIndex = 2;
            this.textBoxEx_Text.Validated += new System.EventHandler(this.textBoxEx_Text_Validated);
            // 
            // label_Aliniere
            // 
            this.label_Aliniere.AutoSize = true;
            this.label_Aliniere.Name = "label_Aliniere";
            this.label_Aliniere.TabIndex = 3;
            this.label_Aliniere.Text = "Aliniere";
            // 
            // comboBox_Aliniere
            // 
            this.comboBox_Aliniere.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Aliniere.Name = "comboBox_Aliniere";
            this.comboBox_Aliniere.Size = new System.Drawing.Size(144, 21);
            this.comboBox_Aliniere.TabIndex = 4;
            this.comboBox_Aliniere.SelectedIndexChanged += new System.EventHandler(this.comboBox_Aliniere_SelectedIndexChanged);
            // 
            // label_Font
            // 
            this.label_Font.AutoSize = true;
            this.label_Font.Name = "label_Font";
            this.label_Font.TabIndex = 5;
            this.label_Font.Text = "Font";
            // 
            // textBoxEx_Font
            // 
            this.textBoxEx_Font.Name = "textBoxEx_Font";
            this.textBoxEx_Font.Size = new System.Drawing.Size(144, 20);
            this.textBoxEx_Font.TabIndex = 6;
            this.textBoxEx_Font.Validated += new System.EventHandler(this.textBoxEx_Font_Validated);
            // 
            // label_NumarZecimale
            // 
            this.label_NumarZecimale.AutoSize = true;
            this.label_NumarZecimale.Name = "label_NumarZecimale";
            this.label_NumarZecimale.TabIndex = 7;
            this.label_NumarZecimale.Text = "Numar zecimale";
            // 
            // textBoxEx_NumarZecimale
            // 
            this.textBoxEx_NumarZecimale.Name = "textBoxEx_NumarZecimale";
            this.textBoxEx_NumarZecimale.Size = new System.Drawing.Size(60, 20);
            this.textBoxEx_NumarZecimale.TabIndex = 8;
            this.textBoxEx_NumarZecimale.Validated += new System.EventHandler(this.textBoxEx_NumarZecimale_Validated);
            // 
            // label_Latime
            // 
            this.label_Latime.AutoSize = true;
            this.label_Latime.Name = "label_Latime";
            this.label_Latime.TabIndex = 9;
            this.label_Latime.Text = "Latime";
            // 
            // textBoxEx_Latime
            // 
            this.textBoxEx_Latime.Name = "textBoxEx_Latime";
            this.textBoxEx_Latime.Size = new System.Drawing.Size(60, 20);
            this.textBoxEx_Latime.TabIndex = 10;
            this.textBoxEx_Latime.Validated += new System.EventHandler(this.textBoxEx_Dimensiune_Validated);
            // 
            // label_Inaltime
            // 
            this.label_Inaltime.AutoSize = true;
            this.label_Inaltime.Name = "label_Inaltime";
            this.label_Inaltime.TabIndex = 11;
            this.label_Inaltime.Text = "Inaltime";
            // 
            // textBoxEx_Inaltime
            // 
            this.textBoxEx_Inaltime.Name = "textBoxEx_Inaltime";
            this.textBoxEx_Inaltime.Size = new System.Drawing.Size(60, 20);
            this.textBoxEx_Inaltime.TabIndex = 12;
            this.textBoxEx_Inaltime.Validated += new System.EventHandler(this.textBoxEx_Dimensiune_Validated);
            // 
            // chk_Afiseaza
            // 
            this.chk_Afiseaza.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chk_Afiseaza, 2);
            this.chk_Afiseaza.Name = "chk_Afiseaza";
            this.chk_Afiseaza.TabIndex = 13;
            this.chk_Afiseaza.Text = "Nu se afiseaza";
            this.chk_Afiseaza.CheckedChanged += new System.EventHandler(this.chk_Afiseaza_CheckedChanged);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.vistaButton_Inchide);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 220);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(240, 30);
            this.panel_Bottom.TabIndex = 1;
            // 
            // vistaButton_Inchide
            // 
            this.vistaButton_Inchide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Inchide.Location = new System.Drawing.Point(156, 3);
            this.vistaButton_Inchide.Name = "vistaButton_Inchide";
            this.vistaButton_Inchide.Size = new System.Drawing.Size(80, 24);
            this.vistaButton_Inchide.TabIndex = 0;
            this.vistaButton_Inchide.Text = "Inchide";
            this.vistaButton_Inchide.Click += new System.EventHandler(this.vistaButton_Inchide_Click);
            // 
            // ProprietatiReper
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel_Bottom);
            this.Font = new System.Drawing.Font("Arial", 8.25F);
            this.Name = "ProprietatiReper";
            this.Size = new System.Drawing.Size(242, 252);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.Label label_Descriere;
        private System.Windows.Forms.Label label_Text;
        public ControlLibrary2015.TextBoxes.TextBoxEx textBoxEx_Text;
        private System.Windows.Forms.Label label_Aliniere;
        public System.Windows.Forms.ComboBox comboBox_Aliniere;
        private System.Windows.Forms.Label label_Font;
        public ControlLibrary2015.TextBoxes.TextBoxEx textBoxEx_Font;
        private System.Windows.Forms.Label label_NumarZecimale;
        public ControlLibrary2015.TextBoxes.TextBoxEx textBoxEx_NumarZecimale;
        private System.Windows.Forms.Label label_Latime;
        public ControlLibrary2015.TextBoxes.TextBoxEx textBoxEx_Latime;
        private System.Windows.Forms.Label label_Inaltime;
        public ControlLibrary2015.TextBoxes.TextBoxEx textBoxEx_Inaltime;
        public System.Windows.Forms.CheckBox chk_Afiseaza;
        public System.Windows.Forms.Panel panel_Bottom;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Inchide;
    }
}
