namespace ControlLibrary2015.SVG.DESIGN
{
    partial class Form_ChooseSVGImage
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
            this.pictureBox_SvgImage = new System.Windows.Forms.PictureBox();
            this.lbl_AssemblyInfo = new System.Windows.Forms.Label();
            this.txt_DataGridViewSearch = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
            this.dataGridViewEx_SvgResources = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_ResourceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.btn_Import = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Cancel = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_OK = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_DeleteSVGResource = new ControlLibrary2015.Buttons.VistaButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SvgImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_SvgResources)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_SvgImage
            // 
            this.pictureBox_SvgImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_SvgImage.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pictureBox_SvgImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_SvgImage.Location = new System.Drawing.Point(270, 32);
            this.pictureBox_SvgImage.Name = "pictureBox_SvgImage";
            this.pictureBox_SvgImage.Size = new System.Drawing.Size(318, 342);
            this.pictureBox_SvgImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_SvgImage.TabIndex = 1;
            this.pictureBox_SvgImage.TabStop = false;
            // 
            // lbl_AssemblyInfo
            // 
            this.lbl_AssemblyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AssemblyInfo.Location = new System.Drawing.Point(12, 7);
            this.lbl_AssemblyInfo.Name = "lbl_AssemblyInfo";
            this.lbl_AssemblyInfo.Size = new System.Drawing.Size(576, 19);
            this.lbl_AssemblyInfo.TabIndex = 6;
            this.lbl_AssemblyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_DataGridViewSearch
            // 
            this.txt_DataGridViewSearch.BackColor = System.Drawing.SystemColors.Window;
            this.txt_DataGridViewSearch.DataGridView = this.dataGridViewEx_SvgResources;
            this.txt_DataGridViewSearch.Location = new System.Drawing.Point(10, 32);
            this.txt_DataGridViewSearch.Name = "txt_DataGridViewSearch";
            this.txt_DataGridViewSearch.PlaceHolder = "search resource name";
            this.txt_DataGridViewSearch.Size = new System.Drawing.Size(256, 20);
            this.txt_DataGridViewSearch.TabIndex = 5;
            this.txt_DataGridViewSearch.UseEnterAsTab = false;
            // 
            // dataGridViewEx_SvgResources
            // 
            this.dataGridViewEx_SvgResources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewEx_SvgResources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_ResourceName,
            this.dataGridViewScrollBarHelperColumn1});
            this.dataGridViewEx_SvgResources.AllwaysPositionOnLastRow = false;
            this.dataGridViewEx_SvgResources.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEx_SvgResources.Location = new System.Drawing.Point(10, 54);
            this.dataGridViewEx_SvgResources.Name = "dataGridViewEx_SvgResources";
            this.dataGridViewEx_SvgResources.RowTemplateEx.Height = 30;
            this.dataGridViewEx_SvgResources.Size = new System.Drawing.Size(256, 320);
            this.dataGridViewEx_SvgResources.TabIndex = 0;
            this.dataGridViewEx_SvgResources.UseScrollBarHelperColumn = true;
            this.dataGridViewEx_SvgResources.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEx_SvgResources_CellMouseDoubleClick);
            this.dataGridViewEx_SvgResources.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx_SvgResources_RowEnter);
            this.dataGridViewEx_SvgResources.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewEx_SvgResources_KeyDown);
            // 
            // Column_ResourceName
            // 
            this.Column_ResourceName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_ResourceName.DataPropertyName = "name";
            this.Column_ResourceName.HeaderText = "Resource name";
            this.Column_ResourceName.MinimumWidth = 100;
            this.Column_ResourceName.Name = "Column_ResourceName";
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
            // btn_Import
            // 
            this.btn_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Import.Location = new System.Drawing.Point(10, 387);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 26);
            this.btn_Import.TabIndex = 4;
            this.btn_Import.Text = "Import ...";
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // vistaButton_Cancel
            // 
            this.vistaButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton_Cancel.Location = new System.Drawing.Point(510, 387);
            this.vistaButton_Cancel.Name = "vistaButton_Cancel";
            this.vistaButton_Cancel.Size = new System.Drawing.Size(75, 26);
            this.vistaButton_Cancel.TabIndex = 3;
            this.vistaButton_Cancel.Text = "Cancel";
            // 
            // vistaButton_OK
            // 
            this.vistaButton_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vistaButton_OK.Location = new System.Drawing.Point(423, 387);
            this.vistaButton_OK.Name = "vistaButton_OK";
            this.vistaButton_OK.Size = new System.Drawing.Size(75, 26);
            this.vistaButton_OK.TabIndex = 2;
            this.vistaButton_OK.Text = "Ok";
            this.vistaButton_OK.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton_DeleteSVGResource
            // 
            this.vistaButton_DeleteSVGResource.ForeColor = System.Drawing.Color.Crimson;
            this.vistaButton_DeleteSVGResource.Location = new System.Drawing.Point(426, 7);
            this.vistaButton_DeleteSVGResource.Name = "vistaButton_DeleteSVGResource";
            this.vistaButton_DeleteSVGResource.Size = new System.Drawing.Size(162, 23);
            this.vistaButton_DeleteSVGResource.TabIndex = 8;
            this.vistaButton_DeleteSVGResource.Text = "Remove from resources";
            this.vistaButton_DeleteSVGResource.Click += new System.EventHandler(this.vistaButton_DeleteSVGResource_Click);
            // 
            // Form_ChooseSVGImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vistaButton_Cancel;
            this.ClientSize = new System.Drawing.Size(595, 423);
            this.Controls.Add(this.vistaButton_DeleteSVGResource);
            this.Controls.Add(this.lbl_AssemblyInfo);
            this.Controls.Add(this.txt_DataGridViewSearch);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.vistaButton_Cancel);
            this.Controls.Add(this.vistaButton_OK);
            this.Controls.Add(this.pictureBox_SvgImage);
            this.Controls.Add(this.dataGridViewEx_SvgResources);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Form_ChooseSVGImage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose SVG Image";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SvgImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_SvgResources)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ControlLibrary2015.Datagrids.DataGridViewEx dataGridViewEx_SvgResources;
        private System.Windows.Forms.PictureBox pictureBox_SvgImage;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_OK;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Cancel;
        private ControlLibrary2015.Buttons.VistaButton btn_Import;
        private ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch txt_DataGridViewSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ResourceName;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;
        private System.Windows.Forms.Label lbl_AssemblyInfo;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_DeleteSVGResource;
    }
}
