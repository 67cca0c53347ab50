namespace IxmeRen.UserControls
{
    partial class UserControl_SimpleWait
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_Message;
        public ControlLibrary2015.Buttons.VistaButton vistaButton_Cancel;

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
            this.lbl_Message = new System.Windows.Forms.Label();
            this.vistaButton_Cancel = new ControlLibrary2015.Buttons.VistaButton();
            this.SuspendLayout();
            // 
            // lbl_Message
            // 
            this.lbl_Message.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbl_Message.Location = new System.Drawing.Point(4, 4);
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.Size = new System.Drawing.Size(376, 36);
            this.lbl_Message.TabIndex = 0;
            this.lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vistaButton_Cancel
            // 
            this.vistaButton_Cancel.Font = new System.Drawing.Font("Arial", 8F);
            this.vistaButton_Cancel.Location = new System.Drawing.Point(292, 44);
            this.vistaButton_Cancel.Name = "vistaButton_Cancel";
            this.vistaButton_Cancel.Size = new System.Drawing.Size(88, 30);
            this.vistaButton_Cancel.TabIndex = 1;
            this.vistaButton_Cancel.Text = "Renunt";
            this.vistaButton_Cancel.Click += new System.EventHandler(this.vistaButton_Cancel_Click);
            // 
            // UserControl_SimpleWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lbl_Message);
            this.Controls.Add(this.vistaButton_Cancel);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "UserControl_SimpleWait";
            this.Size = new System.Drawing.Size(384, 78);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
