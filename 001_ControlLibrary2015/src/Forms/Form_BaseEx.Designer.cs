using ControlLibrary2015.Buttons;

namespace ControlLibrary2015.Forms
{
    partial class Form_BaseEx
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_Title;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private VistaButton btn_Minimize;
        private VistaButton btn_Maximize;
        private VistaButton btn_Close;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.PictureBox btn_Icon;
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
            this.panel_Title = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_Minimize = new VistaButton();
            this.btn_Maximize = new VistaButton();
            this.btn_Close = new VistaButton();
            this.btn_Icon = new System.Windows.Forms.PictureBox();
            this.panel_Title.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Title
            // 
            this.panel_Title.BackColor = System.Drawing.Color.White;
            this.panel_Title.Controls.Add(this.lbl_Title);
            this.panel_Title.Controls.Add(this.flowLayoutPanel1);
            this.panel_Title.Controls.Add(this.btn_Icon);
            this.panel_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Title.Location = new System.Drawing.Point(1, 1);
            this.panel_Title.Name = "panel_Title";
            this.panel_Title.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.panel_Title.Size = new System.Drawing.Size(518, 32);
            this.panel_Title.TabIndex = 1;
            // 
            // lbl_Title
            // 
            this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Title.Location = new System.Drawing.Point(33, 1);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbl_Title.Size = new System.Drawing.Size(388, 31);
            this.lbl_Title.TabIndex = 4;
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Title.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbl_Title_MouseDoubleClick);
            this.lbl_Title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Title_MouseMove);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.btn_Minimize);
            this.flowLayoutPanel1.Controls.Add(this.btn_Maximize);
            this.flowLayoutPanel1.Controls.Add(this.btn_Close);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(421, 1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(96, 31);
            this.flowLayoutPanel1.TabIndex = 5;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // btn_Minimize
            // 
            this.btn_Minimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Minimize.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_Minimize.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Minimize.Location = new System.Drawing.Point(0, 0);
            this.btn_Minimize.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.btn_Minimize.LookAndFeel.DrawBorder = EDrawBorder.False;
            this.btn_Minimize.LookAndFeel.DrawButtonColor = false;
            this.btn_Minimize.LookAndFeel.PreventFocus = true;
            this.btn_Minimize.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Minimize.Name = "btn_Minimize";
            this.btn_Minimize.Padding = new System.Windows.Forms.Padding(2, 2, 2, 4);
            this.btn_Minimize.Size = new System.Drawing.Size(32, 32);
            this.btn_Minimize.SVGImage.FillColor = System.Drawing.Color.Gray;
            this.btn_Minimize.SVGImage.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Minimize.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.window_minimize.svg";
            this.btn_Minimize.TabIndex = 0;
            this.btn_Minimize.TabStop = false;
            this.btn_Minimize.Text = "";
            this.btn_Minimize.Click += new System.EventHandler(this.btn_Minimize_Click);
            // 
            // btn_Maximize
            // 
            this.btn_Maximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Maximize.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Maximize.ImageSize = new System.Drawing.Size(14, 14);
            this.btn_Maximize.Location = new System.Drawing.Point(32, 0);
            this.btn_Maximize.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.btn_Maximize.LookAndFeel.DrawBorder = EDrawBorder.False;
            this.btn_Maximize.LookAndFeel.DrawButtonColor = false;
            this.btn_Maximize.LookAndFeel.PreventFocus = true;
            this.btn_Maximize.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Maximize.Name = "btn_Maximize";
            this.btn_Maximize.Size = new System.Drawing.Size(32, 32);
            this.btn_Maximize.SVGImage.FillColor = System.Drawing.Color.Gray;
            this.btn_Maximize.SVGImage.ImageSize = new System.Drawing.Size(14, 14);
            this.btn_Maximize.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.window_maximize.svg";
            this.btn_Maximize.TabIndex = 1;
            this.btn_Maximize.TabStop = false;
            this.btn_Maximize.Text = "";
            this.btn_Maximize.Click += new System.EventHandler(this.btn_Maximize_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Close.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Close.Location = new System.Drawing.Point(64, 0);
            this.btn_Close.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.btn_Close.LookAndFeel.DrawBorder = EDrawBorder.False;
            this.btn_Close.LookAndFeel.DrawButtonColor = false;
            this.btn_Close.LookAndFeel.HoverColor = System.Drawing.Color.Red;
            this.btn_Close.LookAndFeel.PreventFocus = true;
            this.btn_Close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(32, 32);
            this.btn_Close.SVGImage.FillColor = System.Drawing.Color.Gray;
            this.btn_Close.SVGImage.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Close.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_xmark.svg";
            this.btn_Close.TabIndex = 2;
            this.btn_Close.TabStop = false;
            this.btn_Close.Text = "";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            this.btn_Close.MouseEnter += new System.EventHandler(this.btn_Close_MouseEnter);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            // 
            // btn_Icon
            // 
            this.btn_Icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Icon.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Icon.Location = new System.Drawing.Point(1, 1);
            this.btn_Icon.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Icon.Name = "btn_Icon";
            this.btn_Icon.Size = new System.Drawing.Size(32, 31);
            this.btn_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btn_Icon.TabIndex = 5;
            this.btn_Icon.TabStop = false;
            this.btn_Icon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Title_MouseMove);
            // 
            // Form_BaseEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(520, 461);
            this.ControlBox = false;
            this.Controls.Add(this.panel_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Form_BaseEx";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.panel_Title.ResumeLayout(false);
            this.panel_Title.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Icon)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
