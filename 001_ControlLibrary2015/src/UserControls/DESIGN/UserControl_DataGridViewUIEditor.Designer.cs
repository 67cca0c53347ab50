namespace ControlLibrary2015.UserControls.DESIGN
{
    using ControlLibrary2015.Datagrids;
    using System.Windows.Forms;

    partial class UserControl_DataGridViewUIEditor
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewEx1 = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_DataGridViewEx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_DataSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_DataMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.ds_Tables = new ControlLibrary2015.Datasets_INTERNAL.DS_Tables();
            this.dataGridViewsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lbl_Title = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Tables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewEx1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_DataGridViewEx,
            this.Column_DataSource,
            this.Column_DataMember,
            this.dataGridViewScrollBarHelperColumn1});
            this.dataGridViewEx1.DataSource = this.dataGridViewsBindingSource;
            this.dataGridViewEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEx1.Location = new System.Drawing.Point(0, 25);
            this.dataGridViewEx1.LookAndFeel.DrawColor = System.Drawing.Color.White;
            this.dataGridViewEx1.LookAndFeel.HoverEffect.HoverColor = System.Drawing.Color.LightSkyBlue;
            this.dataGridViewEx1.LookAndFeel.HoverEffect.ShowHoverEffect = true;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.Size = new System.Drawing.Size(562, 253);
            this.dataGridViewEx1.TabIndex = 3;
            this.dataGridViewEx1.UseScrollBarHelperColumn = true;
            this.dataGridViewEx1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellClick);
            // 
            // Column_DataGridViewEx
            // 
            this.Column_DataGridViewEx.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_DataGridViewEx.DataPropertyName = "Name";
            this.Column_DataGridViewEx.HeaderText = "DataGridViewEx";
            this.Column_DataGridViewEx.Name = "Column_DataGridViewEx";
            // 
            // Column_DataSource
            // 
            this.Column_DataSource.DataPropertyName = "DataSource";
            this.Column_DataSource.HeaderText = "DataSource";
            this.Column_DataSource.Name = "Column_DataSource";
            this.Column_DataSource.Width = 120;
            // 
            // Column_DataMember
            // 
            this.Column_DataMember.DataPropertyName = "DataMember";
            this.Column_DataMember.HeaderText = "DataMember";
            this.Column_DataMember.MinimumWidth = 120;
            this.Column_DataMember.Name = "Column_DataMember";
            this.Column_DataMember.Width = 120;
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
            // ds_Tables
            // 
            this.ds_Tables.DataSetName = "DS_Tables";
            this.ds_Tables.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dataGridViewsBindingSource
            // 
            this.dataGridViewsBindingSource.DataMember = "DataGridViews";
            this.dataGridViewsBindingSource.DataSource = this.ds_Tables;
            // 
            // lbl_Title
            // 
            this.lbl_Title.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Title.Font = new System.Drawing.Font("Arial", 11F);
            this.lbl_Title.Location = new System.Drawing.Point(0, 0);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(562, 25);
            this.lbl_Title.TabIndex = 2;
            this.lbl_Title.Text = "Alege DataGridView-ul aferent";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserControl_DataGridViewUIEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.lbl_Title);
            this.Name = "UserControl_DataGridViewUIEditor";
            this.Size = new System.Drawing.Size(562, 278);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Tables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewsBindingSource)).EndInit();
            // After EndInit: Mono binds the DataSource only then and refuses a Sort before.
            this.dataGridViewsBindingSource.Sort = "Name asc";
            this.ResumeLayout(false);

        }
        #endregion

        Label lbl_Title;
        Datagrids.DataGridViewEx dataGridViewEx1;
        private DataGridViewTextBoxColumn Column_DataGridViewEx;
        private DataGridViewTextBoxColumn Column_DataSource;
        private DataGridViewTextBoxColumn Column_DataMember;
        private DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;
    }
}
