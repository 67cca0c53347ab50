namespace ControlLibrary2015.UserControls
{
    partial class DRADEREXControl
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
            this.btn_Add = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Edit = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Delete = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Search = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Export = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Copy = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Paste = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Link = new ControlLibrary2015.Buttons.VistaButton();
            this.txt_Search = new ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch();
            this.SuspendLayout();
            // 
            // btn_Add
            // 
            this.btn_Add.Font = new System.Drawing.Font("Arial", 8F);
            this.btn_Add.ForeColor = System.Drawing.Color.Blue;
            this.btn_Add.Image = global::ControlLibrary2015.Properties.Resources.add;
            this.btn_Add.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Add.Location = new System.Drawing.Point(0, 0);
            this.btn_Add.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Add.LookAndFeel.PreventFocus = true;
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.btn_Add.Size = new System.Drawing.Size(70, 26);
            this.btn_Add.TabIndex = 2;
            this.btn_Add.TabStop = false;
            this.btn_Add.Text = "&Adaug";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.Font = new System.Drawing.Font("Arial", 8F);
            this.btn_Edit.ForeColor = System.Drawing.Color.Blue;
            this.btn_Edit.Image = global::ControlLibrary2015.Properties.Resources.pen_yellow;
            this.btn_Edit.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Edit.Location = new System.Drawing.Point(71, 0);
            this.btn_Edit.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Edit.LookAndFeel.PreventFocus = true;
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.btn_Edit.Size = new System.Drawing.Size(70, 26);
            this.btn_Edit.TabIndex = 0;
            this.btn_Edit.TabStop = false;
            this.btn_Edit.Text = "&Modific";
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.Font = new System.Drawing.Font("Arial", 8F);
            this.btn_Delete.ForeColor = System.Drawing.Color.Blue;
            this.btn_Delete.Image = global::ControlLibrary2015.Properties.Resources.minus;
            this.btn_Delete.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Delete.Location = new System.Drawing.Point(142, 0);
            this.btn_Delete.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Delete.LookAndFeel.PreventFocus = true;
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.btn_Delete.Size = new System.Drawing.Size(70, 26);
            this.btn_Delete.TabIndex = 0;
            this.btn_Delete.TabStop = false;
            this.btn_Delete.Text = "&Sterg";
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Search
            // 
            this.btn_Search.Image = global::ControlLibrary2015.Properties.Resources.search;
            this.btn_Search.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Search.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Search.ImageTransparentColor = System.Drawing.Color.White;
            this.btn_Search.Location = new System.Drawing.Point(218, 1);
            this.btn_Search.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Search.LookAndFeel.PreventFocus = true;
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(26, 24);
            this.btn_Search.TabIndex = 3;
            this.btn_Search.TabStop = false;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // btn_Export
            // 
            this.btn_Export.Image = global::ControlLibrary2015.Properties.Resources.excel;
            this.btn_Export.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Export.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Export.Location = new System.Drawing.Point(245, 0);
            this.btn_Export.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Export.LookAndFeel.PreventFocus = true;
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(26, 26);
            this.btn_Export.TabIndex = 0;
            this.btn_Export.TabStop = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Copy
            // 
            this.btn_Copy.Image = global::ControlLibrary2015.Properties.Resources.copy;
            this.btn_Copy.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Copy.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Copy.Location = new System.Drawing.Point(272, 0);
            this.btn_Copy.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Copy.LookAndFeel.PreventFocus = true;
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Size = new System.Drawing.Size(26, 26);
            this.btn_Copy.TabIndex = 0;
            this.btn_Copy.TabStop = false;
            this.btn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
            // 
            // btn_Paste
            // 
            this.btn_Paste.Image = global::ControlLibrary2015.Properties.Resources.paste1;
            this.btn_Paste.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Paste.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Paste.Location = new System.Drawing.Point(299, 0);
            this.btn_Paste.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Paste.LookAndFeel.PreventFocus = true;
            this.btn_Paste.Name = "btn_Paste";
            this.btn_Paste.Size = new System.Drawing.Size(26, 26);
            this.btn_Paste.TabIndex = 0;
            this.btn_Paste.TabStop = false;
            this.btn_Paste.Click += new System.EventHandler(this.btn_Paste_Click);
            // 
            // btn_Link
            // 
            this.btn_Link.Image = global::ControlLibrary2015.Properties.Resources.LINK;
            this.btn_Link.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Link.ImageSize = new System.Drawing.Size(18, 18);
            this.btn_Link.ImageTransparentColor = System.Drawing.Color.White;
            this.btn_Link.Location = new System.Drawing.Point(326, 0);
            this.btn_Link.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Link.LookAndFeel.PreventFocus = true;
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(26, 26);
            this.btn_Link.TabIndex = 0;
            this.btn_Link.TabStop = false;
            // 
            // txt_Search
            // 
            this.txt_Search.Location = new System.Drawing.Point(358, 3);
            this.txt_Search.Name = "txt_Search";
            this.txt_Search.Size = new System.Drawing.Size(150, 20);
            this.txt_Search.TabIndex = 1;
            // 
            // DRADEREXControl
            // 
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.btn_Edit);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.btn_Export);
            this.Controls.Add(this.btn_Copy);
            this.Controls.Add(this.btn_Paste);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.txt_Search);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DRADEREXControl";
            this.Size = new System.Drawing.Size(570, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ControlLibrary2015.Buttons.VistaButton btn_Add;
        private ControlLibrary2015.Buttons.VistaButton btn_Edit;
        private ControlLibrary2015.Buttons.VistaButton btn_Delete;
        private ControlLibrary2015.Buttons.VistaButton btn_Search;
        private ControlLibrary2015.Buttons.VistaButton btn_Export;
        private ControlLibrary2015.Buttons.VistaButton btn_Copy;
        private ControlLibrary2015.Buttons.VistaButton btn_Paste;
        private ControlLibrary2015.Buttons.VistaButton btn_Link;
        private ControlLibrary2015.TextBoxes.TextBoxDataGridViewSearch txt_Search;
    }
}
