namespace ControlLibrary2015.Buttons.DESIGN
{
    partial class UserControl_BorderStyleUIEditor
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
            this.checkBox_Left = new System.Windows.Forms.CheckBox();
            this.checkBox_Top = new System.Windows.Forms.CheckBox();
            this.checkBox_Right = new System.Windows.Forms.CheckBox();
            this.checkBox_Bottom = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox_Left
            // 
            this.checkBox_Left.AutoSize = true;
            this.checkBox_Left.Location = new System.Drawing.Point(6, 37);
            this.checkBox_Left.Name = "checkBox_Left";
            this.checkBox_Left.Size = new System.Drawing.Size(58, 17);
            this.checkBox_Left.TabIndex = 0;
            this.checkBox_Left.Text = "Stanga";
            // 
            // checkBox_Top
            // 
            this.checkBox_Top.AutoSize = true;
            this.checkBox_Top.Location = new System.Drawing.Point(56, 8);
            this.checkBox_Top.Name = "checkBox_Top";
            this.checkBox_Top.Size = new System.Drawing.Size(44, 17);
            this.checkBox_Top.TabIndex = 1;
            this.checkBox_Top.Text = "Sus";
            // 
            // checkBox_Right
            // 
            this.checkBox_Right.AutoSize = true;
            this.checkBox_Right.Location = new System.Drawing.Point(96, 37);
            this.checkBox_Right.Name = "checkBox_Right";
            this.checkBox_Right.Size = new System.Drawing.Size(63, 17);
            this.checkBox_Right.TabIndex = 2;
            this.checkBox_Right.Text = "Dreapta";
            // 
            // checkBox_Bottom
            // 
            this.checkBox_Bottom.AutoSize = true;
            this.checkBox_Bottom.Location = new System.Drawing.Point(56, 66);
            this.checkBox_Bottom.Name = "checkBox_Bottom";
            this.checkBox_Bottom.Size = new System.Drawing.Size(42, 17);
            this.checkBox_Bottom.TabIndex = 3;
            this.checkBox_Bottom.Text = "Jos";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(50, 92);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(60, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // UserControl_BorderStyleUIEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_Left);
            this.Controls.Add(this.checkBox_Top);
            this.Controls.Add(this.checkBox_Right);
            this.Controls.Add(this.checkBox_Bottom);
            this.Controls.Add(this.button_OK);
            this.Name = "UserControl_BorderStyleUIEditor";
            this.Size = new System.Drawing.Size(165, 122);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox_Left;
        private System.Windows.Forms.CheckBox checkBox_Top;
        private System.Windows.Forms.CheckBox checkBox_Right;
        private System.Windows.Forms.CheckBox checkBox_Bottom;
        private System.Windows.Forms.Button button_OK;
    }
}
