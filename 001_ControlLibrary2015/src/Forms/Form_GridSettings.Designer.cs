namespace ControlLibrary2015.Forms
{
    partial class Form_GridSettings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.extendedDataGridView_SetariColoane = new ControlLibrary2015.Datagrids.DataGridViewEx();
            this.Column_Nume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Ok = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewScrollBarHelperColumn1 = new ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vistaButton_Renunt = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Reset = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Salvez = new ControlLibrary2015.Buttons.VistaButton();
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_SetariColoane)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // extendedDataGridView_SetariColoane
            //
            this.extendedDataGridView_SetariColoane.AllowUserToAddRows = false;
            this.extendedDataGridView_SetariColoane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.extendedDataGridView_SetariColoane.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.extendedDataGridView_SetariColoane.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.extendedDataGridView_SetariColoane.ColumnHeadersHeight = 25;
            this.extendedDataGridView_SetariColoane.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Nume,
            this.Column_Ok,
            this.dataGridViewScrollBarHelperColumn1});
            this.extendedDataGridView_SetariColoane.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.extendedDataGridView_SetariColoane.Location = new System.Drawing.Point(14, 12);
            this.extendedDataGridView_SetariColoane.Name = "extendedDataGridView_SetariColoane";
            this.extendedDataGridView_SetariColoane.RowHeadersVisible = false;
            this.extendedDataGridView_SetariColoane.RowTemplateEx.Height = 25;
            this.extendedDataGridView_SetariColoane.Settings.SearchSettings.SearchColumns.Add("header_text");
            this.extendedDataGridView_SetariColoane.Settings.SearchSettings.SearchColumns.Add("visible");
            this.extendedDataGridView_SetariColoane.Size = new System.Drawing.Size(248, 326);
            this.extendedDataGridView_SetariColoane.TabIndex = 0;
            this.extendedDataGridView_SetariColoane.UseScrollBarHelperColumn = true;
            this.extendedDataGridView_SetariColoane.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.extendedDataGridView_SetariColoane_CellClick);
            this.extendedDataGridView_SetariColoane.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.extendedDataGridView_SetariColoane_CellFormatting);
            this.extendedDataGridView_SetariColoane.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.extendedDataGridView_SetariColoane_CellPainting);
            this.extendedDataGridView_SetariColoane.RequestCustomColor += new ControlLibrary2015.Datagrids.CustomColorEventHandler(this.extendedDataGridView_SetariColoane_RequestCustomColor_1);
            //
            // Column_Nume
            //
            this.Column_Nume.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Nume.DataPropertyName = "header_text";
            this.Column_Nume.HeaderText = "Nume";
            this.Column_Nume.MinimumWidth = 100;
            this.Column_Nume.Name = "Column_Nume";
            //
            // Column_Ok
            //
            this.Column_Ok.DataPropertyName = "visible";
            this.Column_Ok.HeaderText = "ok";
            this.Column_Ok.MinimumWidth = 30;
            this.Column_Ok.Name = "Column_Ok";
            this.Column_Ok.ReadOnly = true;
            this.Column_Ok.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column_Ok.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column_Ok.Width = 30;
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
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.vistaButton_Renunt);
            this.panel1.Controls.Add(this.vistaButton_Reset);
            this.panel1.Controls.Add(this.vistaButton_Salvez);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 342);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(274, 47);
            this.panel1.TabIndex = 1;
            //
            // vistaButton_Renunt
            //
            this.vistaButton_Renunt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Renunt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vistaButton_Renunt.Location = new System.Drawing.Point(187, 5);
            this.vistaButton_Renunt.Name = "vistaButton_Renunt";
            this.vistaButton_Renunt.Size = new System.Drawing.Size(78, 35);
            this.vistaButton_Renunt.TabIndex = 0;
            this.vistaButton_Renunt.Text = "&Renunt";
            this.vistaButton_Renunt.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Renunt.TextCustom.Text = null;
            this.vistaButton_Renunt.Click += new System.EventHandler(this.vistaButton_Renunt_Click);
            //
            // vistaButton_Reset
            //
            this.vistaButton_Reset.Location = new System.Drawing.Point(10, 5);
            this.vistaButton_Reset.Name = "vistaButton_Reset";
            this.vistaButton_Reset.Size = new System.Drawing.Size(78, 35);
            this.vistaButton_Reset.TabIndex = 0;
            this.vistaButton_Reset.Text = "Reseteaza setari";
            this.vistaButton_Reset.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Reset.TextCustom.Text = null;
            this.vistaButton_Reset.Click += new System.EventHandler(this.vistaButton_Reset_Click);
            //
            // vistaButton_Salvez
            //
            this.vistaButton_Salvez.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_Salvez.Location = new System.Drawing.Point(108, 5);
            this.vistaButton_Salvez.Name = "vistaButton_Salvez";
            this.vistaButton_Salvez.Size = new System.Drawing.Size(78, 35);
            this.vistaButton_Salvez.TabIndex = 0;
            this.vistaButton_Salvez.Text = "&Accept";
            this.vistaButton_Salvez.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Salvez.TextCustom.Text = null;
            this.vistaButton_Salvez.Click += new System.EventHandler(this.vistaButton_Salvez_Click);
            //
            // Form_GridSettings
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.vistaButton_Renunt;
            this.ClientSize = new System.Drawing.Size(274, 389);
            this.ControlBox = false;
            this.Controls.Add(this.extendedDataGridView_SetariColoane);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(275, 405);
            this.Name = "Form_GridSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Coloane";
            this.Load += new System.EventHandler(this.Form_GridSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.extendedDataGridView_SetariColoane)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ControlLibrary2015.Datagrids.DataGridViewEx extendedDataGridView_SetariColoane;
        private System.Windows.Forms.Panel panel1;
        private System.Data.DataTable dtSettings = new System.Data.DataTable();
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Renunt;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Reset;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Salvez;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Nume;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Ok;
        private ControlLibrary2015.Datagrids.DataGridViewScrollBarHelperColumn dataGridViewScrollBarHelperColumn1;
    }


}
