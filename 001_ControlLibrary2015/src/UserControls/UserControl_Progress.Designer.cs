namespace ControlLibrary2015.UserControls
{
    partial class UserControl_Progress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Progress;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Buttons;
        public System.Windows.Forms.Label lbl_Info_Title;
        public System.Windows.Forms.Label lbl_Info_1;
        public ControlLibrary2015.ProgressBars.ProgressBarEx progressBarEx1;
        public System.Windows.Forms.Panel panel_ExtraProgress;
        public System.Windows.Forms.Label lbl_ExtraProgress;
        public ControlLibrary2015.ProgressBars.ProgressBarEx progressBarEx_ExtraProgress;
        public System.Windows.Forms.RichTextBox txt_Progress;
        private System.Windows.Forms.Button btn_Inchide;
        private System.Windows.Forms.Button btn_Renunt;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel_Progress = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Info_Title = new System.Windows.Forms.Label();
            this.lbl_Info_1 = new System.Windows.Forms.Label();
            this.progressBarEx1 = new ControlLibrary2015.ProgressBars.ProgressBarEx();
            this.panel_ExtraProgress = new System.Windows.Forms.Panel();
            this.lbl_ExtraProgress = new System.Windows.Forms.Label();
            this.progressBarEx_ExtraProgress = new ControlLibrary2015.ProgressBars.ProgressBarEx();
            this.txt_Progress = new System.Windows.Forms.RichTextBox();
            this.flowLayoutPanel_Buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_Inchide = new System.Windows.Forms.Button();
            this.btn_Renunt = new System.Windows.Forms.Button();
            this.flowLayoutPanel_Progress.SuspendLayout();
            this.panel_ExtraProgress.SuspendLayout();
            this.flowLayoutPanel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_Progress
            // 
            this.flowLayoutPanel_Progress.AutoSize = true;
            this.flowLayoutPanel_Progress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel_Progress.Controls.Add(this.lbl_Info_Title);
            this.flowLayoutPanel_Progress.Controls.Add(this.lbl_Info_1);
            this.flowLayoutPanel_Progress.Controls.Add(this.progressBarEx1);
            this.flowLayoutPanel_Progress.Controls.Add(this.panel_ExtraProgress);
            this.flowLayoutPanel_Progress.Controls.Add(this.txt_Progress);
            this.flowLayoutPanel_Progress.Controls.Add(this.flowLayoutPanel_Buttons);
            this.flowLayoutPanel_Progress.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel_Progress.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel_Progress.Name = "flowLayoutPanel_Progress";
            this.flowLayoutPanel_Progress.Size = new System.Drawing.Size(384, 200);
            this.flowLayoutPanel_Progress.TabIndex = 0;
            this.flowLayoutPanel_Progress.WrapContents = false;
            // 
            // lbl_Info_Title
            // 
            this.lbl_Info_Title.AutoSize = true;
            this.lbl_Info_Title.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbl_Info_Title.MaximumSize = new System.Drawing.Size(376, 0);
            this.lbl_Info_Title.MinimumSize = new System.Drawing.Size(376, 18);
            this.lbl_Info_Title.Name = "lbl_Info_Title";
            this.lbl_Info_Title.TabIndex = 0;
            // 
            // lbl_Info_1
            // 
            this.lbl_Info_1.AutoSize = true;
            this.lbl_Info_1.MaximumSize = new System.Drawing.Size(376, 0);
            this.lbl_Info_1.MinimumSize = new System.Drawing.Size(376, 16);
            this.lbl_Info_1.Name = "lbl_Info_1";
            this.lbl_Info_1.TabIndex = 1;
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(376, 24);
            this.progressBarEx1.TabIndex = 2;
            // 
            // panel_ExtraProgress
            // 
            this.panel_ExtraProgress.Controls.Add(this.progressBarEx_ExtraProgress);
            this.panel_ExtraProgress.Controls.Add(this.lbl_ExtraProgress);
            this.panel_ExtraProgress.Name = "panel_ExtraProgress";
            this.panel_ExtraProgress.Size = new System.Drawing.Size(376, 54);
            this.panel_ExtraProgress.TabIndex = 3;
            this.panel_ExtraProgress.Visible = false;
            // 
            // lbl_ExtraProgress
            // 
            this.lbl_ExtraProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_ExtraProgress.Name = "lbl_ExtraProgress";
            this.lbl_ExtraProgress.Size = new System.Drawing.Size(376, 32);
            this.lbl_ExtraProgress.TabIndex = 0;
            // 
            // progressBarEx_ExtraProgress
            // 
            this.progressBarEx_ExtraProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarEx_ExtraProgress.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.progressBarEx_ExtraProgress.Name = "progressBarEx_ExtraProgress";
            this.progressBarEx_ExtraProgress.Size = new System.Drawing.Size(376, 18);
            this.progressBarEx_ExtraProgress.TabIndex = 1;
            // 
            // txt_Progress
            // 
            this.txt_Progress.BackColor = System.Drawing.Color.White;
            this.txt_Progress.Name = "txt_Progress";
            this.txt_Progress.ReadOnly = true;
            this.txt_Progress.Size = new System.Drawing.Size(376, 90);
            this.txt_Progress.TabIndex = 4;
            this.txt_Progress.TabStop = false;
            this.txt_Progress.Text = "";
            // 
            // flowLayoutPanel_Buttons
            // 
            this.flowLayoutPanel_Buttons.AutoSize = true;
            this.flowLayoutPanel_Buttons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel_Buttons.Controls.Add(this.btn_Inchide);
            this.flowLayoutPanel_Buttons.Controls.Add(this.btn_Renunt);
            this.flowLayoutPanel_Buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel_Buttons.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel_Buttons.MinimumSize = new System.Drawing.Size(382, 0);
            this.flowLayoutPanel_Buttons.Name = "flowLayoutPanel_Buttons";
            this.flowLayoutPanel_Buttons.TabIndex = 5;
            // 
            // btn_Inchide
            // 
            this.btn_Inchide.Name = "btn_Inchide";
            this.btn_Inchide.Size = new System.Drawing.Size(90, 26);
            this.btn_Inchide.TabIndex = 0;
            this.btn_Inchide.Text = "Inchide";
            this.btn_Inchide.Visible = false;
            this.btn_Inchide.Click += new System.EventHandler(this.btn_Inchide_Click);
            // 
            // btn_Renunt
            // 
            this.btn_Renunt.Name = "btn_Renunt";
            this.btn_Renunt.Size = new System.Drawing.Size(90, 26);
            this.btn_Renunt.TabIndex = 1;
            this.btn_Renunt.Text = "Renunt";
            this.btn_Renunt.Visible = false;
            this.btn_Renunt.Click += new System.EventHandler(this.btn_Renunt_Click);
            // 
            // UserControl_Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel_Progress);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "UserControl_Progress";
            this.Size = new System.Drawing.Size(384, 200);
            this.flowLayoutPanel_Progress.ResumeLayout(false);
            this.flowLayoutPanel_Progress.PerformLayout();
            this.panel_ExtraProgress.ResumeLayout(false);
            this.flowLayoutPanel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
