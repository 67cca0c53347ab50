namespace ControlLibrary2015.Forms
{
    partial class Form_CustomCollectionVisualizer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ControlLibrary2015.Datagrids.DataGridViewEx dataGridViewEx_Data;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbl_Info;
        private System.Windows.Forms.Label label1;
        private TextBoxes.TextBoxEx txt_FiltreazaColoane;
        private System.Windows.Forms.Panel panel_Grid;
        private System.Windows.Forms.Panel panel_FiltreazaColoane;
        private TextBoxes.TextBoxDataGridViewSearch txtDataGridViewSearch1;
        private System.Windows.Forms.Panel panel_ExtraInfo;
        private ControlLibrary2015.Datagrids.DataGridViewEx dataGridViewEx_ExtraInfo;
        private System.Windows.Forms.Splitter splitter_ExtraInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Property;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Value;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbl_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_Grid = new System.Windows.Forms.Panel();
            this.txtDataGridViewSearch1 = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
            this.dataGridViewEx_Data = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.panel_FiltreazaColoane = new System.Windows.Forms.Panel();
            this.txt_FiltreazaColoane = new ControlLibrary2015.TextBoxes.TextBoxEx();
            this.panel_ExtraInfo = new System.Windows.Forms.Panel();
            this.dataGridViewEx_ExtraInfo = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_Property = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.splitter_ExtraInfo = new System.Windows.Forms.Splitter();
            this.statusStrip1.SuspendLayout();
            this.panel_Grid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_Data)).BeginInit();
            this.panel_FiltreazaColoane.SuspendLayout();
            this.panel_ExtraInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_ExtraInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Info});
            this.statusStrip1.Location = new System.Drawing.Point(0, 486);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(716, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lbl_Info
            // 
            this.lbl_Info.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(12, 17);
            this.lbl_Info.Text = "-";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(1, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Coloane";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_Grid
            // 
            this.panel_Grid.Controls.Add(this.txtDataGridViewSearch1);
            this.panel_Grid.Controls.Add(this.dataGridViewEx_Data);
            this.panel_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Grid.Location = new System.Drawing.Point(0, 187);
            this.panel_Grid.Name = "panel_Grid";
            this.panel_Grid.Size = new System.Drawing.Size(716, 299);
            this.panel_Grid.TabIndex = 5;
            // 
            // txtDataGridViewSearch1
            // 
            this.txtDataGridViewSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDataGridViewSearch1.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataGridViewSearch1.DataGridView = this.dataGridViewEx_Data;
            this.txtDataGridViewSearch1.Location = new System.Drawing.Point(1, 278);
            this.txtDataGridViewSearch1.Name = "txtDataGridViewSearch1";
            this.txtDataGridViewSearch1.Size = new System.Drawing.Size(715, 20);
            this.txtDataGridViewSearch1.TabIndex = 1;
            this.txtDataGridViewSearch1.UseEnterAsTab = false;
            // 
            // dataGridViewEx_Data
            // 
            this.dataGridViewEx_Data.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx_Data.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx_Data.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEx_Data.Location = new System.Drawing.Point(1, 1);
            this.dataGridViewEx_Data.Margin = new System.Windows.Forms.Padding(1, 1, 1, 21);
            this.dataGridViewEx_Data.Name = "dataGridViewEx_Data";
            this.dataGridViewEx_Data.RowTemplateEx.Height = 25;
            this.dataGridViewEx_Data.Size = new System.Drawing.Size(714, 277);
            this.dataGridViewEx_Data.TabIndex = 0;
            this.dataGridViewEx_Data.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewEx1_CellFormatting);
            this.dataGridViewEx_Data.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewEx_Data_DataError);
            // 
            // panel_FiltreazaColoane
            // 
            this.panel_FiltreazaColoane.Controls.Add(this.txt_FiltreazaColoane);
            this.panel_FiltreazaColoane.Controls.Add(this.label1);
            this.panel_FiltreazaColoane.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_FiltreazaColoane.Location = new System.Drawing.Point(0, 165);
            this.panel_FiltreazaColoane.Name = "panel_FiltreazaColoane";
            this.panel_FiltreazaColoane.Size = new System.Drawing.Size(716, 22);
            this.panel_FiltreazaColoane.TabIndex = 6;
            // 
            // txt_FiltreazaColoane
            // 
            this.txt_FiltreazaColoane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FiltreazaColoane.Location = new System.Drawing.Point(55, 2);
            this.txt_FiltreazaColoane.Name = "txt_FiltreazaColoane";
            this.txt_FiltreazaColoane.Size = new System.Drawing.Size(661, 20);
            this.txt_FiltreazaColoane.TabIndex = 4;
            this.txt_FiltreazaColoane.UseEnterAsTab = false;
            this.txt_FiltreazaColoane.TextChanged += new System.EventHandler(this.txtFiltreazaColoane_TextChanged);
            // 
            // panel_ExtraInfo
            // 
            this.panel_ExtraInfo.Controls.Add(this.dataGridViewEx_ExtraInfo);
            this.panel_ExtraInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ExtraInfo.Location = new System.Drawing.Point(0, 0);
            this.panel_ExtraInfo.Name = "panel_ExtraInfo";
            this.panel_ExtraInfo.Size = new System.Drawing.Size(716, 162);
            this.panel_ExtraInfo.TabIndex = 7;
            // 
            // dataGridViewEx_ExtraInfo
            // 
            this.dataGridViewEx_ExtraInfo.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx_ExtraInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEx_ExtraInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Property,
            this.Column_Value,
            this.dataGridViewScrollBarHelperColumn1});
            this.dataGridViewEx_ExtraInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEx_ExtraInfo.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEx_ExtraInfo.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewEx_ExtraInfo.Margin = new System.Windows.Forms.Padding(1, 1, 1, 21);
            this.dataGridViewEx_ExtraInfo.Name = "dataGridViewEx_ExtraInfo";
            this.dataGridViewEx_ExtraInfo.RowTemplateEx.Height = 25;
            this.dataGridViewEx_ExtraInfo.Size = new System.Drawing.Size(716, 162);
            this.dataGridViewEx_ExtraInfo.TabIndex = 1;
            this.dataGridViewEx_ExtraInfo.UseScrollBarHelperColumn = true;
            // 
            // Column_Property
            // 
            this.Column_Property.DataPropertyName = "property";
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Column_Property.DefaultCellStyle = dataGridViewCellStyle31;
            this.Column_Property.HeaderText = "Property";
            this.Column_Property.Name = "Column_Property";
            this.Column_Property.Width = 150;
            // 
            // Column_Value
            // 
            this.Column_Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Value.DataPropertyName = "value";
            this.Column_Value.HeaderText = "Value";
            this.Column_Value.MinimumWidth = 150;
            this.Column_Value.Name = "Column_Value";
            // 
            // dataGridViewScrollBarHelperColumn1
            // 
            this.dataGridViewScrollBarHelperColumn1.HeaderText = "";
            this.dataGridViewScrollBarHelperColumn1.Name = "dataGridViewScrollBarHelperColumn1";
            this.dataGridViewScrollBarHelperColumn1.ReadOnly = true;
            this.dataGridViewScrollBarHelperColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewScrollBarHelperColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewScrollBarHelperColumn1.Width = 17;
            // 
            // splitter_ExtraInfo
            // 
            this.splitter_ExtraInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter_ExtraInfo.Location = new System.Drawing.Point(0, 162);
            this.splitter_ExtraInfo.Name = "splitter_ExtraInfo";
            this.splitter_ExtraInfo.Size = new System.Drawing.Size(716, 3);
            this.splitter_ExtraInfo.TabIndex = 8;
            this.splitter_ExtraInfo.TabStop = false;
            // 
            // Form_CustomCollectionVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(716, 508);
            this.Controls.Add(this.panel_Grid);
            this.Controls.Add(this.panel_FiltreazaColoane);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitter_ExtraInfo);
            this.Controls.Add(this.panel_ExtraInfo);
            this.KeyPreview = true;
            this.Name = "Form_CustomCollectionVisualizer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Custom visualiser";
            this.Shown += new System.EventHandler(this.Form_DataSourceView_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel_Grid.ResumeLayout(false);
            this.panel_Grid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_Data)).EndInit();
            this.panel_FiltreazaColoane.ResumeLayout(false);
            this.panel_FiltreazaColoane.PerformLayout();
            this.panel_ExtraInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_ExtraInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
