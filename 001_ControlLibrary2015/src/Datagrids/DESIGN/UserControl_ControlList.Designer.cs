using ControlLibrary2015.Datagrids.Classes;

namespace ControlLibrary2015.Datagrids.DESIGN
{
    partial class UserControl_ControlList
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
            this.dataGridViewEx_ControlList = new DataGridViewEx();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDataGridViewSearch1 = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_ControlList)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewEx_ControlList
            // 
            this.dataGridViewEx_ControlList.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx_ControlList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewEx_ControlList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridViewEx_ControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEx_ControlList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEx_ControlList.Location = new System.Drawing.Point(0, 20);
            this.dataGridViewEx_ControlList.LookAndFeel.CurrentCellColor = System.Drawing.Color.LightSkyBlue;
            this.dataGridViewEx_ControlList.LookAndFeel.CurrentRowColor = System.Drawing.Color.LightSkyBlue;
            this.dataGridViewEx_ControlList.LookAndFeel.DrawColor = System.Drawing.Color.White;
            this.dataGridViewEx_ControlList.LookAndFeel.HoverEffect.HoverColor = System.Drawing.Color.LightSkyBlue;
            this.dataGridViewEx_ControlList.LookAndFeel.HoverEffect.ShowHoverEffect = true;
            this.dataGridViewEx_ControlList.Name = "dataGridViewEx_ControlList";
            this.dataGridViewEx_ControlList.RowHeadersVisible = false;
            this.dataGridViewEx_ControlList.Settings.SearchSettings.FilterWhenSearch = false;
            this.dataGridViewEx_ControlList.Size = new System.Drawing.Size(242, 282);
            this.dataGridViewEx_ControlList.TabIndex = 0;
            this.dataGridViewEx_ControlList.UseScrollBarHelperColumn = true;
            this.dataGridViewEx_ControlList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx_ControlList_CellContentClick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "name";
            this.Column1.HeaderText = "Control name";
            this.Column1.MinimumWidth = 100;
            this.Column1.Name = "Column1";
            // 
            // txtDataGridViewSearch1
            // 
            this.txtDataGridViewSearch1.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataGridViewSearch1.DataGridView = this.dataGridViewEx_ControlList;
            this.txtDataGridViewSearch1.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtDataGridViewSearch1.Location = new System.Drawing.Point(0, 0);
            this.txtDataGridViewSearch1.Name = "txtDataGridViewSearch1";
            this.txtDataGridViewSearch1.Size = new System.Drawing.Size(242, 20);
            this.txtDataGridViewSearch1.TabIndex = 1;
            // 
            // UserControl_ControlList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewEx_ControlList);
            this.Controls.Add(this.txtDataGridViewSearch1);
            this.Name = "UserControl_ControlList";
            this.Size = new System.Drawing.Size(242, 302);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_ControlList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch txtDataGridViewSearch1;
        public DataGridViewEx dataGridViewEx_ControlList;
    }
}
