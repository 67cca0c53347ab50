namespace ControlLibrary2015.Forms
{
    partial class Form_ShowError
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
            this.panelEx2 = new ControlLibrary2015.Panels.PanelEx();
            this.richTextBox_Details = new System.Windows.Forms.RichTextBox();
            this.panelEx1 = new ControlLibrary2015.Panels.PanelEx();
            this.label_Message = new System.Windows.Forms.Label();
            this.label_Icon = new System.Windows.Forms.Label();
            this.panel_LeftPadding = new System.Windows.Forms.Panel();
            this.vistaButton_Accept = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Details = new ControlLibrary2015.Buttons.VistaButton();
            this.panelEx2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx2
            // 
            this.panelEx2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEx2.Controls.Add(this.richTextBox_Details);
            this.panelEx2.Location = new System.Drawing.Point(11, 150);
            this.panelEx2.Margin = new System.Windows.Forms.Padding(2);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(343, 0);
            this.panelEx2.TabIndex = 9;
            this.panelEx2.TabStop = true;
            // 
            // richTextBox_Details
            // 
            this.richTextBox_Details.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox_Details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_Details.Location = new System.Drawing.Point(0, 0);
            this.richTextBox_Details.Name = "richTextBox_Details";
            this.richTextBox_Details.ReadOnly = true;
            this.richTextBox_Details.Size = new System.Drawing.Size(341, 0);
            this.richTextBox_Details.TabIndex = 3;
            this.richTextBox_Details.TabStop = false;
            this.richTextBox_Details.Text = "";
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.label_Message);
            this.panelEx1.Controls.Add(this.label_Icon);
            this.panelEx1.Controls.Add(this.panel_LeftPadding);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(366, 100);
            this.panelEx1.TabIndex = 8;
            this.panelEx1.TabStop = true;
            // 
            // label_Message
            // 
            this.label_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Message.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label_Message.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label_Message.Location = new System.Drawing.Point(57, 0);
            this.label_Message.Margin = new System.Windows.Forms.Padding(3);
            this.label_Message.Name = "label_Message";
            this.label_Message.Padding = new System.Windows.Forms.Padding(15, 11, 11, 11);
            this.label_Message.Size = new System.Drawing.Size(309, 100);
            this.label_Message.TabIndex = 5;
            this.label_Message.Text = "mesaj de eroare";
            this.label_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_Message.Paint += new System.Windows.Forms.PaintEventHandler(this.label_Message_Paint);
            // 
            // label_Icon
            // 
            this.label_Icon.Dock = System.Windows.Forms.DockStyle.Left;
            this.label_Icon.Location = new System.Drawing.Point(17, 0);
            this.label_Icon.Margin = new System.Windows.Forms.Padding(0);
            this.label_Icon.Name = "label_Icon";
            this.label_Icon.Padding = new System.Windows.Forms.Padding(8, 11, 0, 11);
            this.label_Icon.Size = new System.Drawing.Size(40, 100);
            this.label_Icon.TabIndex = 6;
            // 
            // panel_LeftPadding
            // 
            this.panel_LeftPadding.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_LeftPadding.Location = new System.Drawing.Point(0, 0);
            this.panel_LeftPadding.Name = "panel_LeftPadding";
            this.panel_LeftPadding.Size = new System.Drawing.Size(17, 100);
            this.panel_LeftPadding.TabIndex = 8;
            // 
            // vistaButton_Accept
            // 
            this.vistaButton_Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Accept.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Accept.Location = new System.Drawing.Point(279, 107);
            this.vistaButton_Accept.Name = "vistaButton_Accept";
            this.vistaButton_Accept.Size = new System.Drawing.Size(75, 34);
            this.vistaButton_Accept.TabIndex = 7;
            this.vistaButton_Accept.Text = "&Accept";
            this.vistaButton_Accept.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // vistaButton_Details
            // 
            this.vistaButton_Details.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Details.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Details.Location = new System.Drawing.Point(198, 107);
            this.vistaButton_Details.Name = "vistaButton_Details";
            this.vistaButton_Details.Size = new System.Drawing.Size(75, 34);
            this.vistaButton_Details.TabIndex = 6;
            this.vistaButton_Details.Text = "&Detalii";
            this.vistaButton_Details.Click += new System.EventHandler(this.btnShowDetails_Click);
            // 
            // Form_ShowError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 147);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.vistaButton_Accept);
            this.Controls.Add(this.vistaButton_Details);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ShowError";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form_ShowError_Load);
            this.panelEx2.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ControlLibrary2015.Buttons.VistaButton vistaButton_Details;
        private System.Windows.Forms.RichTextBox richTextBox_Details;
        private System.Windows.Forms.Label label_Message;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Accept;
        private Panels.PanelEx panelEx1;
        private System.Windows.Forms.Label label_Icon;
        private System.Windows.Forms.Panel panel_LeftPadding;
        private Panels.PanelEx panelEx2;
    }
}
