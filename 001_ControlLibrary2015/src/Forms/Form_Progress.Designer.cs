namespace ControlLibrary2015.Forms
{
    partial class Form_Progress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public ControlLibrary2015.UserControls.TableLayoutPanelEx tableLayoutPanel_ProgressPanelEx;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Progress));
            this.tableLayoutPanel_ProgressPanelEx = new ControlLibrary2015.UserControls.TableLayoutPanelEx();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_ProgressPanelEx
            // 
            this.tableLayoutPanel_ProgressPanelEx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tableLayoutPanel_ProgressPanelEx.AutoSize = true;
            this.tableLayoutPanel_ProgressPanelEx.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel_ProgressPanelEx.ColumnCount = 1;
            this.tableLayoutPanel_ProgressPanelEx.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_ProgressPanelEx.Location = new System.Drawing.Point(5, 0);
            this.tableLayoutPanel_ProgressPanelEx.MaximumSize = new System.Drawing.Size(410, 0);
            this.tableLayoutPanel_ProgressPanelEx.Name = "tableLayoutPanel_ProgressPanelEx";
            this.tableLayoutPanel_ProgressPanelEx.RowCount = 1;
            this.tableLayoutPanel_ProgressPanelEx.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_ProgressPanelEx.Size = new System.Drawing.Size(384, 0);
            this.tableLayoutPanel_ProgressPanelEx.TabIndex = 5;
            // 
            // Form_Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(394, 65);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel_ProgressPanelEx);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 50);
            this.Name = "Form_Progress";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "-";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
