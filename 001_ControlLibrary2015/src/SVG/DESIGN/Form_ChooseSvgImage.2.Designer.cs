using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.SVG.DESIGN
{
    partial class Form_ChooseSvgImage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.pictureBox_SvgImage = new System.Windows.Forms.PictureBox();
            this.lbl_AssemblyInfo = new System.Windows.Forms.Label();
            this.txtDataGridViewSearch1 = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
            this.dataGridViewEx_SvgResources = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_ResourceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.btn_Import = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton2 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton1 = new ControlLibrary2015.Buttons.VistaButton();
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
            // txtDataGridViewSearch1
            // 
            this.txtDataGridViewSearch1.DataGridView = this.dataGridViewEx_SvgResources;
            this.txtDataGridViewSearch1.Location = new System.Drawing.Point(10, 32);
            this.txtDataGridViewSearch1.Name = "txtDataGridViewSearch1";
            this.txtDataGridViewSearch1.Size = new System.Drawing.Size(256, 20);
            this.txtDataGridViewSearch1.TabIndex = 5;
            this.txtDataGridViewSearch1.UseEnterAsTab = false;
            // 
            // dataGridViewEx_SvgResources
            // 
            this.dataGridViewEx_SvgResources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewEx_SvgResources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_ResourceName,
            this.dataGridViewScrollBarHelperColumn1});
            this.dataGridViewEx_SvgResources.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewEx_SvgResources.Location = new System.Drawing.Point(10, 54);
            this.dataGridViewEx_SvgResources.Name = "dataGridViewEx_SvgResources";
            this.dataGridViewEx_SvgResources.RowTemplateEx.Height = 30;
            this.dataGridViewEx_SvgResources.Size = new System.Drawing.Size(256, 320);
            this.dataGridViewEx_SvgResources.TabIndex = 0;
            this.dataGridViewEx_SvgResources.UseScrollBarHelperColumn = true;
            this.dataGridViewEx_SvgResources.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEx_SvgResources_CellMouseDoubleClick);
            this.dataGridViewEx_SvgResources.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx_SvgResources_RowEnter);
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
            // vistaButton2
            // 
            this.vistaButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton2.Location = new System.Drawing.Point(510, 387);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(75, 26);
            this.vistaButton2.TabIndex = 3;
            this.vistaButton2.Text = "Cancel";
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vistaButton1.Location = new System.Drawing.Point(423, 387);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(75, 26);
            this.vistaButton1.TabIndex = 2;
            this.vistaButton1.Text = "Ok";
            // 
            // Form_ChooseSvgImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 423);
            this.Controls.Add(this.lbl_AssemblyInfo);
            this.Controls.Add(this.txtDataGridViewSearch1);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.pictureBox_SvgImage);
            this.Controls.Add(this.dataGridViewEx_SvgResources);
            this.Name = "Form_ChooseSvgImage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose SVG Image";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SvgImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx_SvgResources)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox pictureBox_SvgImage;
        private ControlLibrary2015.Buttons.VistaButton vistaButton1;
        private ControlLibrary2015.Buttons.VistaButton vistaButton2;
        private ControlLibrary2015.Buttons.VistaButton btn_Import;
        private ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch txtDataGridViewSearch1;
        private ControlLibrary2015.Datagrids.DataGridViewEx dataGridViewEx_SvgResources;
        private DataGridViewTextBoxColumn Column_ResourceName;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;
        private Label lbl_AssemblyInfo;
    }
}
