namespace ControlLibrary2015.Forms
{
    partial class Form_DataSourceView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbl_Info;
        private ControlLibrary2015.ToolStripCustomItems.ToolStripButtonEx toolStripButton1;
        public Datagrids.DataGridViewEx dataGridViewEx_SourceView;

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
            ControlLibrary2015.Datagrids.Classes.FooterRow footerRow2 = new ControlLibrary2015.Datagrids.Classes.FooterRow();
            ControlLibrary2015.Datagrids.Classes.ComputedColumn computedColumn2 = new ControlLibrary2015.Datagrids.Classes.ComputedColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripButton1 = new ControlLibrary2015.ToolStripCustomItems.ToolStripButtonEx();
            this.lbl_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.dataGridViewEx_SourceView = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_SourceView)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.lbl_Info});
            this.statusStrip1.Location = new System.Drawing.Point(0, 428);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(800, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(73, 20);
            this.toolStripButton1.Text = "Show errors";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // lbl_Info
            // 
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(12, 17);
            this.lbl_Info.Text = "-";
            // 
            // dataGridViewEx_SourceView
            // 
            this.dataGridViewEx_SourceView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx_SourceView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx_SourceView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEx_SourceView.ColumnHeadersDefaultCellStyleEx.Font = new System.Drawing.Font("Arial", 7F);
            this.dataGridViewEx_SourceView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            computedColumn2.FooterRow = footerRow2;
            computedColumn2.IsSearchColumn = true;
            computedColumn2.Name = "ComputedColumn1";
            footerRow2.Columns.Add(computedColumn2);
            footerRow2.Name = "FooterRow1";
            this.dataGridViewEx_SourceView.FooterRows.Add(footerRow2);
            this.dataGridViewEx_SourceView.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewEx_SourceView.Margin = new System.Windows.Forms.Padding(1, 1, 1, 21);
            this.dataGridViewEx_SourceView.Name = "dataGridViewEx_SourceView";
            this.dataGridViewEx_SourceView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEx_SourceView.RowTemplateEx.Height = 25;
            this.dataGridViewEx_SourceView.Size = new System.Drawing.Size(800, 408);
            this.dataGridViewEx_SourceView.TabIndex = 0;
            this.dataGridViewEx_SourceView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewEx1_DataError);
            // 
            // Form_DataSourceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.CloseOnEscape = true;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dataGridViewEx_SourceView);
            this.Name = "Form_DataSourceView";
            this.ShowIcon = false;
            this.Text = "Source view";
            this.Shown += new System.EventHandler(this.Form_DataSourceView_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_SourceView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
