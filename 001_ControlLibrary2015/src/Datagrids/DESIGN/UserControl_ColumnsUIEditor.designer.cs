namespace ControlLibrary2015.Datagrids.DESIGN
{
	partial class UserControl_ColumnsUIEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public DataGridViewEx extendedDataGridView_DataGridColumns;
        private System.Windows.Forms.BindingSource columnsBindingSource;
        public ControlLibrary2015.Datasets_INTERNAL.DS_Tables ds_Tables;
        private System.Windows.Forms.Label lbl_Title;
		private DataGridViewCheckBoxColumnEx Column_Use;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private System.Windows.Forms.DataGridViewTextBoxColumn Source;
		private DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;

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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.columnsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ds_Tables = new ControlLibrary2015.Datasets_INTERNAL.DS_Tables();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.extendedDataGridView_DataGridColumns = new ControlLibrary2015.Datagrids.DataGridViewEx();
			this.Column_Use = new DataGridViewCheckBoxColumnEx();
			this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
			((System.ComponentModel.ISupportInitialize)(this.columnsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ds_Tables)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_DataGridColumns)).BeginInit();
			this.SuspendLayout();
			// 
			// columnsBindingSource
			// 
			this.columnsBindingSource.DataMember = "Columns";
			this.columnsBindingSource.DataSource = this.ds_Tables;
			// 
			// ds_Tables
			// 
			this.ds_Tables.DataSetName = "DS_Tables";
			this.ds_Tables.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// lbl_Title
			// 
			this.lbl_Title.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_Title.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Title.Location = new System.Drawing.Point(0, 0);
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.Size = new System.Drawing.Size(612, 25);
			this.lbl_Title.TabIndex = 1;
			this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// extendedDataGridView_DataGridColumns
			// 
			this.extendedDataGridView_DataGridColumns.BackgroundColor = System.Drawing.Color.White;
			this.extendedDataGridView_DataGridColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.extendedDataGridView_DataGridColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Use,
            this.ColumnIndex,
            this.Column1,
            this.Column4,
            this.Column2,
            this.Column3,
            this.Source,
            this.dataGridViewScrollBarHelperColumn1});
			this.extendedDataGridView_DataGridColumns.DataSource = this.columnsBindingSource;
			this.extendedDataGridView_DataGridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedDataGridView_DataGridColumns.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.extendedDataGridView_DataGridColumns.Location = new System.Drawing.Point(0, 25);
			this.extendedDataGridView_DataGridColumns.LookAndFeel.DrawColor = System.Drawing.Color.White;
			this.extendedDataGridView_DataGridColumns.LookAndFeel.HoverEffect.HoverColor = System.Drawing.Color.LightSkyBlue;
			this.extendedDataGridView_DataGridColumns.LookAndFeel.HoverEffect.ShowHoverEffect = true;
			this.extendedDataGridView_DataGridColumns.Name = "extendedDataGridView_DataGridColumns";
			this.extendedDataGridView_DataGridColumns.RowHeadersVisible = false;
			this.extendedDataGridView_DataGridColumns.RowTemplateEx.Height = 25;
			this.extendedDataGridView_DataGridColumns.Size = new System.Drawing.Size(612, 330);
			this.extendedDataGridView_DataGridColumns.TabIndex = 0;
			this.extendedDataGridView_DataGridColumns.UseScrollBarHelperColumn = true;
			this.extendedDataGridView_DataGridColumns.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.extendedDataGridView_DataGridColumns_CellContentClick);
			// 
			// Column_Use
			// 
			this.Column_Use.CheckBox.AutoSize = true;
			this.Column_Use.CheckBox.BackColor = System.Drawing.Color.Transparent;
			this.Column_Use.CheckBox.Location = new System.Drawing.Point(10, 4);
			this.Column_Use.CheckBox.Name = "";
			this.Column_Use.CheckBox.Size = new System.Drawing.Size(15, 14);
			this.Column_Use.CheckBox.TabIndex = 4;
			this.Column_Use.CheckBox.UseVisualStyleBackColor = false;
			this.Column_Use.CheckBox.Visible = false;
			this.Column_Use.DataPropertyName = "Use";
			this.Column_Use.DefaultHeaderCellType = typeof(ControlLibrary2015.Datagrids.DataGridViewCheckBoxColumnHeaderCell);
			this.Column_Use.HeaderText = "";
			this.Column_Use.Name = "Column_Use";
			this.Column_Use.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column_Use.Width = 30;
			// 
			// ColumnIndex
			// 
			this.ColumnIndex.DataPropertyName = "Index";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnIndex.DefaultCellStyle = dataGridViewCellStyle2;
			this.ColumnIndex.HeaderText = "Index";
			this.ColumnIndex.Name = "ColumnIndex";
			this.ColumnIndex.Width = 40;
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column1.DataPropertyName = "Name";
			this.Column1.HeaderText = "Column name";
			this.Column1.MinimumWidth = 100;
			this.Column1.Name = "Column1";
			// 
			// Column4
			// 
			this.Column4.DataPropertyName = "HeaderText";
			this.Column4.HeaderText = "Header text";
			this.Column4.Name = "Column4";
			// 
			// Column2
			// 
			this.Column2.DataPropertyName = "DataPropertyName";
			this.Column2.HeaderText = "DataPropertyName";
			this.Column2.Name = "Column2";
			this.Column2.Width = 110;
			// 
			// Column3
			// 
			this.Column3.DataPropertyName = "CellFormat";
			this.Column3.HeaderText = "Format";
			this.Column3.Name = "Column3";
			this.Column3.Width = 50;
			// 
			// Source
			// 
			this.Source.DataPropertyName = "Source";
			this.Source.HeaderText = "Source";
			this.Source.MinimumWidth = 100;
			this.Source.Name = "Source";
			this.Source.Width = 125;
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
			// UserControl_ColumnsUIEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedDataGridView_DataGridColumns);
			this.Controls.Add(this.lbl_Title);
			this.Name = "UserControl_ColumnsUIEditor";
			this.Size = new System.Drawing.Size(612, 355);
			((System.ComponentModel.ISupportInitialize)(this.columnsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ds_Tables)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_DataGridColumns)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
