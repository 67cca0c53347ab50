/*
 * Shows a popup grid of nine year buttons for a ComboBoxYears, with back and forward buttons to
 * page through years and a header button holding the current year. DisplayAndSelectYear fills the
 * grid, checks the button that matches the parent's SelectedYear and colours the current year.
 * Clicking any year button writes its text into the parent and closes the popup. WndProc lets a
 * hosting Popup handle resizing first and draws a border after normal painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.ComboBoxes;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Extensions.Design;
using ControlLibrary2015.PopupControl;
using ControlLibrary2015.RadioButtons;

namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    [ToolboxItem(false)]
    public class DropDownControlYears : UserControl
    {
        #region Public properties and fields

        private SizingGrip sizingGrip1;
        /// <summary>
        /// The year buttons are read by position in this panel's Controls collection, from index 0
        /// at the top left to 8 at the bottom right, in the order InitializeComponent adds them.
        /// </summary>
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Years;
        private ControlLibrary2015.Buttons.VistaButton btn_Back;
        private ControlLibrary2015.Buttons.VistaButton btn_Forward;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton3;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton8;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton7;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton5;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton4;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton2;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton1;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton6;
        private ControlLibrary2015.RadioButtons.VistaRadioButton vistaButton9;
        /// <summary>
        /// Its Text holds the current year, which the constructor sets and DisplayAndSelectYear
        /// parses.
        /// </summary>
        private ControlLibrary2015.Buttons.VistaButton vistaButton_AnCurent;

        /// <summary>
        /// Supplies SelectedYear and BorderColor, and receives the chosen year and the call that
        /// closes the popup.
        /// </summary>
        private ComboBoxYears _parentComboBox;
        internal ComboBoxYears ParentCombobox { get { return _parentComboBox; } }

        #endregion
        #region Methods

        /// <summary>
        /// Initializes the designer
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel_Years = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.vistaButton1 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton2 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton3 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton4 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton5 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton6 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton7 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton8 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton9 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.sizingGrip1 = new SizingGrip();
            this.vistaButton_AnCurent = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Forward = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Back = new ControlLibrary2015.Buttons.VistaButton();
            this.tableLayoutPanel_Years.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Years
            // 
            this.tableLayoutPanel_Years.ColumnCount = 3;
            this.tableLayoutPanel_Years.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton1, 0, 0);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton2, 1, 0);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton3, 2, 0);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton4, 0, 1);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton5, 1, 1);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton6, 2, 1);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton7, 0, 2);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton8, 1, 2);
            this.tableLayoutPanel_Years.Controls.Add(this.vistaButton9, 2, 2);
            this.tableLayoutPanel_Years.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Years.Location = new System.Drawing.Point(1, 46);
            this.tableLayoutPanel_Years.Name = "tableLayoutPanel_Years";
            this.tableLayoutPanel_Years.RowCount = 3;
            this.tableLayoutPanel_Years.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Years.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Years.Size = new System.Drawing.Size(274, 185);
            this.tableLayoutPanel_Years.TabIndex = 111;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.vistaButton_AnCurent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btn_Forward, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btn_Back, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(274, 45);
            this.tableLayoutPanel1.TabIndex = 112;
            // 
            // vistaButton1
            // 
            this.vistaButton1.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton1.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton1.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton1.Location = new System.Drawing.Point(0, 0);
            this.vistaButton1.LookAndFeel.PreventFocus = true;
            this.vistaButton1.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(90, 60);
            this.vistaButton1.TabIndex = 32;
            this.vistaButton1.TabStop = false;
            this.vistaButton1.Text = "2013";
            this.vistaButton1.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton2.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton2.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton2.Location = new System.Drawing.Point(91, 0);
            this.vistaButton2.LookAndFeel.PreventFocus = true;
            this.vistaButton2.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(90, 60);
            this.vistaButton2.TabIndex = 33;
            this.vistaButton2.TabStop = false;
            this.vistaButton2.Text = "2014";
            this.vistaButton2.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton3.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton3.Location = new System.Drawing.Point(182, 0);
            this.vistaButton3.LookAndFeel.PreventFocus = true;
            this.vistaButton3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(92, 60);
            this.vistaButton3.TabIndex = 44;
            this.vistaButton3.TabStop = false;
            this.vistaButton3.Text = "2015";
            this.vistaButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton4.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton4.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton4.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton4.Location = new System.Drawing.Point(0, 61);
            this.vistaButton4.LookAndFeel.PreventFocus = true;
            this.vistaButton4.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new System.Drawing.Size(90, 60);
            this.vistaButton4.TabIndex = 35;
            this.vistaButton4.TabStop = false;
            this.vistaButton4.Text = "2017";
            this.vistaButton4.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton4.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton5.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton5.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton5.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton5.Location = new System.Drawing.Point(91, 61);
            this.vistaButton5.LookAndFeel.PreventFocus = true;
            this.vistaButton5.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new System.Drawing.Size(90, 60);
            this.vistaButton5.TabIndex = 36;
            this.vistaButton5.TabStop = false;
            this.vistaButton5.Text = "2018";
            this.vistaButton5.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton5.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton6
            // 
            this.vistaButton6.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton6.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton6.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton6.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton6.Location = new System.Drawing.Point(182, 61);
            this.vistaButton6.LookAndFeel.PreventFocus = true;
            this.vistaButton6.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButton6.Name = "vistaButton6";
            this.vistaButton6.Size = new System.Drawing.Size(92, 60);
            this.vistaButton6.TabIndex = 45;
            this.vistaButton6.TabStop = false;
            this.vistaButton6.Text = "2019";
            this.vistaButton6.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton6.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton7
            // 
            this.vistaButton7.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton7.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton7.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton7.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton7.Location = new System.Drawing.Point(0, 122);
            this.vistaButton7.LookAndFeel.PreventFocus = true;
            this.vistaButton7.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButton7.Name = "vistaButton7";
            this.vistaButton7.Size = new System.Drawing.Size(90, 63);
            this.vistaButton7.TabIndex = 38;
            this.vistaButton7.TabStop = false;
            this.vistaButton7.Text = "2021";
            this.vistaButton7.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton7.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton8
            // 
            this.vistaButton8.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton8.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton8.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton8.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton8.Location = new System.Drawing.Point(91, 122);
            this.vistaButton8.LookAndFeel.PreventFocus = true;
            this.vistaButton8.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButton8.Name = "vistaButton8";
            this.vistaButton8.Size = new System.Drawing.Size(90, 63);
            this.vistaButton8.TabIndex = 42;
            this.vistaButton8.TabStop = false;
            this.vistaButton8.Text = "2022";
            this.vistaButton8.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton8.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton9
            // 
            this.vistaButton9.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton9.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton9.ForeColor = System.Drawing.Color.SteelBlue;
            this.vistaButton9.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton9.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton9.Location = new System.Drawing.Point(182, 122);
            this.vistaButton9.LookAndFeel.PreventFocus = true;
            this.vistaButton9.Margin = new System.Windows.Forms.Padding(0);
            this.vistaButton9.Name = "vistaButton9";
            this.vistaButton9.Size = new System.Drawing.Size(92, 63);
            this.vistaButton9.TabIndex = 46;
            this.vistaButton9.TabStop = false;
            this.vistaButton9.Text = "2023";
            this.vistaButton9.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton9.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // sizingGrip1
            // 
            this.sizingGrip1.BackColor = System.Drawing.Color.Transparent;
            this.sizingGrip1.Location = new System.Drawing.Point(1, 231);
            this.sizingGrip1.Name = "sizingGrip1";
            this.sizingGrip1.Size = new System.Drawing.Size(274, 22);
            this.sizingGrip1.TabIndex = 1;
            this.sizingGrip1.Text = "sizingGrip1";
            // 
            // vistaButton_AnCurent
            // 
            this.vistaButton_AnCurent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton_AnCurent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_AnCurent.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton_AnCurent.ForeColor = System.Drawing.Color.SteelBlue;
            this.vistaButton_AnCurent.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_AnCurent.ImageSize = new System.Drawing.Size(16, 16);
            this.vistaButton_AnCurent.Location = new System.Drawing.Point(91, 0);
            this.vistaButton_AnCurent.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.vistaButton_AnCurent.LookAndFeel.ButtonColor = System.Drawing.Color.Transparent;
            this.vistaButton_AnCurent.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.vistaButton_AnCurent.LookAndFeel.PreventFocus = true;
            this.vistaButton_AnCurent.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButton_AnCurent.Name = "vistaButton_AnCurent";
            this.vistaButton_AnCurent.Size = new System.Drawing.Size(90, 44);
            this.vistaButton_AnCurent.TabIndex = 4;
            this.vistaButton_AnCurent.TabStop = false;
            this.vistaButton_AnCurent.Text = "2023";
            this.vistaButton_AnCurent.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // btn_Forward
            // 
            this.btn_Forward.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Forward.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Forward.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Forward.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Forward.Location = new System.Drawing.Point(182, 0);
            this.btn_Forward.LookAndFeel.ButtonColor = System.Drawing.Color.Transparent;
            this.btn_Forward.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Forward.LookAndFeel.PreventFocus = true;
            this.btn_Forward.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Forward.Name = "btn_Forward";
            this.btn_Forward.Size = new System.Drawing.Size(92, 44);
            this.btn_Forward.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Forward.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_right.svg";
            this.btn_Forward.TabIndex = 3;
            this.btn_Forward.TabStop = false;
            this.btn_Forward.Text = "";
            this.btn_Forward.Click += new System.EventHandler(this.btn_Forward_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Back.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Back.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Back.Location = new System.Drawing.Point(0, 0);
            this.btn_Back.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.btn_Back.LookAndFeel.ButtonColor = System.Drawing.Color.Transparent;
            this.btn_Back.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Back.LookAndFeel.PreventFocus = true;
            this.btn_Back.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(90, 44);
            this.btn_Back.SVGImage.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_Back.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.caret_left.svg";
            this.btn_Back.TabIndex = 2;
            this.btn_Back.TabStop = false;
            this.btn_Back.Text = "";
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // DropDownControlYears
            // 
            this.Controls.Add(this.tableLayoutPanel_Years);
            this.Controls.Add(this.sizingGrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DropDownControlYears";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(276, 254);
            this.tableLayoutPanel_Years.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Public designer-safe constructor
        /// </summary>
        public DropDownControlYears(ComboBoxYears parentCombobox)
        {
            InitializeComponent();
            _parentComboBox = parentCombobox;

            MinimumSize = new Size(10, 10);
            // Limits growth to three times the designer size, so 828 by 762 pixels.
            MaximumSize = new Size(Size.Width * 3, Size.Height * 3);
            DoubleBuffered = true;
            ResizeRedraw = true;

            if (DesignMode && tableLayoutPanel_Years.Site == null)
            {
                this.Site.Container.Add(tableLayoutPanel_Years);
            }
            vistaButton_AnCurent.Text = DateTime.Now.Year.ToString();
        }

        /// <summary>
        /// displays the next/prev years and selects the year that match the input parameter
        /// </summary>
        internal void DisplayAndSelectYear(int baseYear)
        {
            if (baseYear == 0) { baseYear = DateTime.Now.Year; }

            VistaRadioButton vButton;
            int anCurent = int.Parse(vistaButton_AnCurent.Text);
            // Keeps the current year in view when the base is at most eight years before it. With
            // a current year of 2024, base 2020 becomes 2024 and the grid shows 2016 to 2024,
            // while base 2010 stays and the grid shows 2002 to 2010.
            if (baseYear < anCurent && (anCurent - baseYear) <= 8) { baseYear = anCurent; }

            for (int i = 0; i < 9; i++)
            {
                vButton = tableLayoutPanel_Years.Controls[i] as VistaRadioButton;
                // Cell i shows baseYear - 8 + i, so the last cell shows baseYear itself.
                vButton.Text = (baseYear - 8 + i).ToString();

                if (_parentComboBox.SelectedYear.ToString() == vButton.Text)
                { vButton.Checked = true; }
                else { vButton.Checked = false; }

                if (vButton.Text == vistaButton_AnCurent.Text)
                {
                    vButton.ForeColor = Color.SteelBlue;
                }
                else
                {
                    vButton.ForeColor = DEFAULT_VALUES.DefaultCheckBoxLook.ForeColor;
                }
            }
        }

        /// <summary>
        /// This will intercept any resizing attempt if the property for resizing is switched off
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (this.Parent != null)
            {
                // A message that the Popup handles for resizing is not passed on to base.
                if (this.Parent is Popup && ((Popup)this.Parent).ProcessResizing(ref m))
                {
                    return;
                }
            }
            // The border is drawn after the base paint so it stays on top.
            if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                base.WndProc(ref m);
                DesignExtensions.DrawBorder(this, ParentCombobox.BorderColor, BorderStyle.FixedSingle, 1);
                return;
            }
            base.WndProc(ref m);
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Passes one less than the first cell, so the new grid ends just before the old one:
            // 2016..2024 becomes 2007..2015.
            DisplayAndSelectYear(int.Parse(tableLayoutPanel_Years.Controls[0].Text) - 1);
        }

        private void btn_Forward_Click(object sender, EventArgs e)
        {
            // The last cell plus nine makes the new grid start right after the old one: 2016..2024
            // becomes 2025..2033.
            DisplayAndSelectYear(int.Parse(tableLayoutPanel_Years.Controls[8].Text) + 9);
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // All nine year buttons and the current-year button share this handler, and the
            // clicked button's text becomes the combo box text.
            _parentComboBox.Text = (sender as VistaButtonBase).Text;
            _parentComboBox.ClosePopup();
        }
        #endregion
    }
}
