namespace ControlLibrary2015.UserControls
{
    using ControlLibrary2015.Datagrids;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;

    partial class DRADEREXControlEx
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlLibrary2015.UserControls.DRADEREXControlEx));
            this.draderexControl1 = new ControlLibrary2015.UserControls.DRADEREXControl();
            this.extendedDataGridView1 = new ControlLibrary2015.Datagrids.DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView1)).BeginInit();
            this.draderexControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedDataGridView1
            // 
            this.extendedDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedDataGridView1.Location = new System.Drawing.Point(0, 26);
            this.extendedDataGridView1.Name = "extendedDataGridView1";
            this.extendedDataGridView1.Size = new System.Drawing.Size(570, 273);
            this.extendedDataGridView1.TabIndex = 1;
            // 
            // draderexControl1
            // 
            this.draderexControl1.ButtonAdd.Font = new System.Drawing.Font("Arial", 8F);
            this.draderexControl1.ButtonAdd.ForeColor = System.Drawing.Color.Blue;
            this.draderexControl1.ButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Add.Image")));
            this.draderexControl1.ButtonAdd.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonAdd.Location = new System.Drawing.Point(0, 0);
            this.draderexControl1.ButtonAdd.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonAdd.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonAdd.Name = "btn_Add";
            this.draderexControl1.ButtonAdd.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.draderexControl1.ButtonAdd.Size = new System.Drawing.Size(70, 26);
            this.draderexControl1.ButtonAdd.TabIndex = 2;
            this.draderexControl1.ButtonAdd.TabStop = false;
            this.draderexControl1.ButtonAdd.Text = "&Adaug";
            // 
            // draderexControl1.ButtonCopy
            // 
            this.draderexControl1.ButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Copy.Image")));
            this.draderexControl1.ButtonCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.draderexControl1.ButtonCopy.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonCopy.Location = new System.Drawing.Point(272, 0);
            this.draderexControl1.ButtonCopy.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonCopy.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonCopy.Name = "btn_Copy";
            this.draderexControl1.ButtonCopy.Size = new System.Drawing.Size(26, 26);
            this.draderexControl1.ButtonCopy.TabIndex = 0;
            this.draderexControl1.ButtonCopy.TabStop = false;
            // 
            // draderexControl1.ButtonDelete
            // 
            this.draderexControl1.ButtonDelete.Font = new System.Drawing.Font("Arial", 8F);
            this.draderexControl1.ButtonDelete.ForeColor = System.Drawing.Color.Blue;
            this.draderexControl1.ButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Delete.Image")));
            this.draderexControl1.ButtonDelete.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonDelete.Location = new System.Drawing.Point(142, 0);
            this.draderexControl1.ButtonDelete.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonDelete.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonDelete.Name = "btn_Delete";
            this.draderexControl1.ButtonDelete.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.draderexControl1.ButtonDelete.Size = new System.Drawing.Size(70, 26);
            this.draderexControl1.ButtonDelete.TabIndex = 0;
            this.draderexControl1.ButtonDelete.TabStop = false;
            this.draderexControl1.ButtonDelete.Text = "&Sterg";
            // 
            // draderexControl1.ButtonEdit
            // 
            this.draderexControl1.ButtonEdit.Font = new System.Drawing.Font("Arial", 8F);
            this.draderexControl1.ButtonEdit.ForeColor = System.Drawing.Color.Blue;
            this.draderexControl1.ButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Edit.Image")));
            this.draderexControl1.ButtonEdit.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonEdit.Location = new System.Drawing.Point(71, 0);
            this.draderexControl1.ButtonEdit.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonEdit.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonEdit.Name = "btn_Edit";
            this.draderexControl1.ButtonEdit.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.draderexControl1.ButtonEdit.Size = new System.Drawing.Size(70, 26);
            this.draderexControl1.ButtonEdit.TabIndex = 0;
            this.draderexControl1.ButtonEdit.TabStop = false;
            this.draderexControl1.ButtonEdit.Text = "&Modific";
            // 
            // draderexControl1.ButtonExport
            // 
            this.draderexControl1.ButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Export.Image")));
            this.draderexControl1.ButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.draderexControl1.ButtonExport.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonExport.Location = new System.Drawing.Point(245, 0);
            this.draderexControl1.ButtonExport.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonExport.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonExport.Name = "btn_Export";
            this.draderexControl1.ButtonExport.Size = new System.Drawing.Size(26, 26);
            this.draderexControl1.ButtonExport.TabIndex = 0;
            this.draderexControl1.ButtonExport.TabStop = false;
            // 
            // draderexControl1.ButtonLink
            // 
            this.draderexControl1.ButtonLink.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Link.Image")));
            this.draderexControl1.ButtonLink.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.draderexControl1.ButtonLink.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonLink.ImageTransparentColor = System.Drawing.Color.White;
            this.draderexControl1.ButtonLink.Location = new System.Drawing.Point(326, 0);
            this.draderexControl1.ButtonLink.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonLink.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonLink.Name = "btn_Link";
            this.draderexControl1.ButtonLink.Size = new System.Drawing.Size(26, 26);
            this.draderexControl1.ButtonLink.TabIndex = 0;
            this.draderexControl1.ButtonLink.TabStop = false;
            // 
            // draderexControl1.ButtonPaste
            // 
            this.draderexControl1.ButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Paste.Image")));
            this.draderexControl1.ButtonPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.draderexControl1.ButtonPaste.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonPaste.Location = new System.Drawing.Point(299, 0);
            this.draderexControl1.ButtonPaste.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonPaste.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonPaste.Name = "btn_Paste";
            this.draderexControl1.ButtonPaste.Size = new System.Drawing.Size(26, 26);
            this.draderexControl1.ButtonPaste.TabIndex = 0;
            this.draderexControl1.ButtonPaste.TabStop = false;
            // 
            // draderexControl1.ButtonSearch
            // 
            this.draderexControl1.ButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("draderexControl1.btn_Search.Image")));
            this.draderexControl1.ButtonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.draderexControl1.ButtonSearch.ImageSize = new System.Drawing.Size(18, 18);
            this.draderexControl1.ButtonSearch.ImageTransparentColor = System.Drawing.Color.White;
            this.draderexControl1.ButtonSearch.Location = new System.Drawing.Point(218, 1);
            this.draderexControl1.ButtonSearch.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.draderexControl1.ButtonSearch.LookAndFeel.PreventFocus = true;
            this.draderexControl1.ButtonSearch.Name = "btn_Search";
            this.draderexControl1.ButtonSearch.Size = new System.Drawing.Size(26, 24);
            this.draderexControl1.ButtonSearch.TabIndex = 3;
            this.draderexControl1.ButtonSearch.TabStop = false;
            // 
            // draderexControl1
            // 
            this.draderexControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.draderexControl1.Location = new System.Drawing.Point(0, 0);
            this.draderexControl1.Margin = new System.Windows.Forms.Padding(0);
            this.draderexControl1.Name = "draderexControl1";
            this.draderexControl1.Size = new System.Drawing.Size(570, 26);
            this.draderexControl1.TabIndex = 2;
            // 
            // DRADEREXControlEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedDataGridView1);
            this.Controls.Add(this.draderexControl1);
            this.Name = "DRADEREXControlEx";
            this.Size = new System.Drawing.Size(570, 299);
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView1)).EndInit();
            this.draderexControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public DataGridViewEx extendedDataGridView1;
        public DRADEREXControl draderexControl1;
    }
}
