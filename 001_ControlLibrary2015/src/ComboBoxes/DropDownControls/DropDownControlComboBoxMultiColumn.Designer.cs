using ControlLibrary2015.ToolStripCustomItems;
using ControlLibrary2015.Extensions.Design;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    using ControlLibrary2015.Datagrids;
    partial class DropDownControlComboBoxMultiColumn
    {
        public DataGridViewEx dataGridViewEx1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DropDownControlComboBoxMultiColumn));
            this.sizingGrip1 = new SizingGrip();
            this.toolStripButton_Adaug = new ToolStripButtonEx();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripButton_SearchSettings = new ToolStripDropDownButtonEx();
            this.toolStripMenuItem_FilterWhenSearch = new ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CaseSensitive = new ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CautareExacta = new ToolStripMenuItem();
            this.toolStripMenuItem_StartsWith = new ToolStripMenuItem();
            this.toolStripMenuItem_Contains = new ToolStripMenuItem();
            this.toolStripMenuItem_EndsWith = new ToolStripMenuItem();
            this.toolStripSeparator_Coloane = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Coloane = new ToolStripMenuItem();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.sizingGrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // sizingGrip1
            // 
            this.sizingGrip1.AutoSize = false;
            this.sizingGrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Adaug,
            this.toolStripStatusLabel2,
            this.toolStripButton_SearchSettings});
            this.sizingGrip1.Location = new System.Drawing.Point(1, 232);
            this.sizingGrip1.Name = "sizingGrip1";
            this.sizingGrip1.Size = new System.Drawing.Size(174, 19);
            this.sizingGrip1.TabIndex = 1;
            this.sizingGrip1.Text = "sizingGrip1";
            // 
            // toolStripButton_Adaug
            // 
            this.toolStripButton_Adaug.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Adaug.Image")));
            this.toolStripButton_Adaug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Adaug.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButton_Adaug.Name = "toolStripButton_Adaug";
            this.toolStripButton_Adaug.Size = new System.Drawing.Size(62, 19);
            this.toolStripButton_Adaug.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.toolStripButton_Adaug.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.plus_add.svg";
            this.toolStripButton_Adaug.Text = "Adaug";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(68, 14);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // toolStripButton_SearchSettings
            // 
            this.toolStripButton_SearchSettings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton_SearchSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SearchSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_FilterWhenSearch,
            this.toolStripSeparator3,
            this.toolStripMenuItem_CaseSensitive,
            this.toolStripSeparator2,
            this.toolStripMenuItem_CautareExacta,
            this.toolStripMenuItem_StartsWith,
            this.toolStripMenuItem_Contains,
            this.toolStripMenuItem_EndsWith,
            this.toolStripSeparator_Coloane,
            this.toolStripMenuItem_Coloane});
            this.toolStripButton_SearchSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_SearchSettings.Image")));
            this.toolStripButton_SearchSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SearchSettings.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButton_SearchSettings.Name = "toolStripButton_SearchSettings";
            this.toolStripButton_SearchSettings.Size = new System.Drawing.Size(29, 19);
            this.toolStripButton_SearchSettings.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.toolStripButton_SearchSettings.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.search.svg";
            this.toolStripButton_SearchSettings.Text = "toolStripButton1";
            // 
            // toolStripMenuItem_FilterWhenSearch
            // 
            this.toolStripMenuItem_FilterWhenSearch.Name = "toolStripMenuItem_FilterWhenSearch";
            this.toolStripMenuItem_FilterWhenSearch.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_FilterWhenSearch.Text = "Filtreaza datele";
            this.toolStripMenuItem_FilterWhenSearch.Click += new System.EventHandler(this.toolStripMenuItem_FilterWhenSearch_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(292, 6);
            // 
            // toolStripMenuItem_CaseSensitive
            // 
            this.toolStripMenuItem_CaseSensitive.Name = "toolStripMenuItem_CaseSensitive";
            this.toolStripMenuItem_CaseSensitive.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_CaseSensitive.Text = "Distinctie intre caractere mari si mici";
            this.toolStripMenuItem_CaseSensitive.Click += new System.EventHandler(this.toolStripMenuItem_CaseSensitive_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(292, 6);
            // 
            // toolStripMenuItem_CautareExacta
            // 
            this.toolStripMenuItem_CautareExacta.Name = "toolStripMenuItem_CautareExacta";
            this.toolStripMenuItem_CautareExacta.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_CautareExacta.Text = "Cautare exacta";
            this.toolStripMenuItem_CautareExacta.Click += new System.EventHandler(this.toolStripMenuItem_CautareExacta_Click);
            // 
            // toolStripMenuItem_StartsWith
            // 
            this.toolStripMenuItem_StartsWith.Name = "toolStripMenuItem_StartsWith";
            this.toolStripMenuItem_StartsWith.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_StartsWith.Text = "Textul cautat incepe cu textul introdus";
            this.toolStripMenuItem_StartsWith.Click += new System.EventHandler(this.toolStripMenuItem_CautareExacta_Click);
            // 
            // toolStripMenuItem_Contains
            // 
            this.toolStripMenuItem_Contains.Name = "toolStripMenuItem_Contains";
            this.toolStripMenuItem_Contains.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_Contains.Text = "Textul cautat contine textul introdus";
            this.toolStripMenuItem_Contains.Click += new System.EventHandler(this.toolStripMenuItem_CautareExacta_Click);
            // 
            // toolStripMenuItem_EndsWith
            // 
            this.toolStripMenuItem_EndsWith.Name = "toolStripMenuItem_EndsWith";
            this.toolStripMenuItem_EndsWith.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_EndsWith.Text = "Textul cautat se termina cu textul introdus";
            this.toolStripMenuItem_EndsWith.Click += new System.EventHandler(this.toolStripMenuItem_CautareExacta_Click);
            // 
            // toolStripSeparator_Coloane
            // 
            this.toolStripSeparator_Coloane.Name = "toolStripSeparator_Coloane";
            this.toolStripSeparator_Coloane.Size = new System.Drawing.Size(292, 6);
            // 
            // toolStripMenuItem_Coloane
            // 
            this.toolStripMenuItem_Coloane.Name = "toolStripMenuItem_Coloane";
            this.toolStripMenuItem_Coloane.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem_Coloane.Text = "Coloane";
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllwaysPositionOnLastRow = false;
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewEx1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewEx1.Location = new System.Drawing.Point(1, 1);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewEx1.Size = new System.Drawing.Size(174, 231);
            this.dataGridViewEx1.TabIndex = 0;
            // 
            // DropDownControlComboBoxMultiColumn
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.sizingGrip1);
            this.Name = "DropDownControlComboBoxMultiColumn";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(176, 252);
            this.sizingGrip1.ResumeLayout(false);
            this.sizingGrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public SizingGrip sizingGrip1;
        public ToolStripButtonEx toolStripButton_Adaug;
        private ToolStripStatusLabel toolStripStatusLabel2;
        public ToolStripDropDownButtonEx toolStripButton_SearchSettings;
        private ToolStripMenuItem toolStripMenuItem_FilterWhenSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem_CaseSensitive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem_CautareExacta;
        private ToolStripMenuItem toolStripMenuItem_StartsWith;
        private ToolStripMenuItem toolStripMenuItem_Contains;
        private ToolStripMenuItem toolStripMenuItem_EndsWith;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_Coloane;
        public ToolStripMenuItem toolStripMenuItem_Coloane;
    }

    [System.ComponentModel.ToolboxItem(false)]
    public partial class DropDownControlComboBoxTextEditor : System.Windows.Forms.UserControl
    {
        private SizingGrip sizingGrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        public System.Windows.Forms.RichTextBox richTextBox;

        #region Properties Region
        private ComboBoxTextEditor _parentComboBox;

        internal ComboBoxTextEditor ParentCombobox
        {
            get { return _parentComboBox; }
        }

        #endregion

        #region Constructors Region

        public DropDownControlComboBoxTextEditor(ComboBoxTextEditor parentCombobox)
        {
            InitializeComponent();

            _parentComboBox = parentCombobox;
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.MaximumSize = new System.Drawing.Size(this.Size.Width * 3, this.Size.Height * 3);
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            //trebuie adaugat richTextBox-ul explicit la controls container-ul, altfel pierdem proprietatile 
            //setate in design-time legate de container care se creeaza
            if (DesignMode)
            {
                if (this.richTextBox.Site == null)
                {
                    this.Site.Container.Add(this.richTextBox);
                }
            }
        }

        #endregion

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (this.Parent != null)
            {
                var popup = this.Parent as PopupControl.Popup;
                if (popup != null && popup.ProcessResizing(ref m))
                    return;
            }

            if (m.Msg == 0x000F)
            {
                base.WndProc(ref m);
                this.DrawBorder(ParentCombobox.BorderColor, BorderStyle.FixedSingle);
                return;
            }

            base.WndProc(ref m);
        }



        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.sizingGrip1 = new ControlLibrary2015.ComboBoxes.DropDownControls.SizingGrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.sizingGrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.White;
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Location = new System.Drawing.Point(1, 1);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Size = new System.Drawing.Size(287, 181);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            // 
            // sizingGrip1
            // 
            this.sizingGrip1.BackColor = System.Drawing.Color.White;
            this.sizingGrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.sizingGrip1.Location = new System.Drawing.Point(1, 182);
            this.sizingGrip1.Name = "sizingGrip1";
            this.sizingGrip1.Size = new System.Drawing.Size(287, 22);
            this.sizingGrip1.TabIndex = 1;
            this.sizingGrip1.Text = "sizingGrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Gray;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(272, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "Apasa Ctrl + Enter pentru a incheia editarea";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DropDownControlComboBoxTextEditor
            // 
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.sizingGrip1);
            this.Name = "DropDownControlComboBoxTextEditor";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(289, 205);
            this.sizingGrip1.ResumeLayout(false);
            this.sizingGrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
