namespace ControlLibrary2015.ComboBoxes.DropDownControls
{
    using ControlLibrary2015.Buttons;
    using ControlLibrary2015.Extensions.Design;
    using ControlLibrary2015.PopupControl;
    using ControlLibrary2015.RadioButtons;

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DEFAULT_VALUES = global::ControlLibrary2015.DESIGN.DEFAULT_VALUES;

    /// <summary>
    /// Used in combination with <see cref="ControlLibrary2015.ComboBoxMonths"/> whenever the Dropdown mode is set to see the Months of the year.
    /// </summary>
    [ToolboxItem(false)]
    public class DropDownControlMonths : UserControl
    {
        SizingGrip sizingGrip1;
        private RadioButtons.VistaRadioButton vistaButton3;
        private RadioButtons.VistaRadioButton vistaButton8;
        private RadioButtons.VistaRadioButton vistaButton7;
        private RadioButtons.VistaRadioButton vistaButton5;
        private RadioButtons.VistaRadioButton vistaButton4;
        private RadioButtons.VistaRadioButton vistaButton2;
        private RadioButtons.VistaRadioButton vistaButton1;
        private RadioButtons.VistaRadioButton vistaButton6;
        private RadioButtons.VistaRadioButton vistaButton9;
        private RadioButtons.VistaRadioButton vistaRadioButton1;
        private RadioButtons.VistaRadioButton vistaRadioButton2;
        private RadioButtons.VistaRadioButton vistaRadioButton3;
        /// <summary>
        /// Designer table
        /// </summary>
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Months;
        private ComboBoxMonths _parentComboBox;

        internal ComboBoxMonths ParentCombobox
        {
            get { return _parentComboBox; }
        }
        private void InitializeComponent()
        {
            this.tableLayoutPanel_Months = new System.Windows.Forms.TableLayoutPanel();
            this.vistaButton1 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton2 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton3 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaRadioButton1 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaRadioButton2 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaRadioButton3 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton9 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton8 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton7 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton6 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton5 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.vistaButton4 = new ControlLibrary2015.RadioButtons.VistaRadioButton();
            this.sizingGrip1 = new ControlLibrary2015.ComboBoxes.DropDownControls.SizingGrip();
            this.tableLayoutPanel_Months.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Months
            // 
            this.tableLayoutPanel_Months.ColumnCount = 3;
            this.tableLayoutPanel_Months.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel_Months.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel_Months.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton1, 0, 0);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton2, 1, 0);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton3, 2, 0);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaRadioButton1, 0, 3);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaRadioButton2, 1, 3);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaRadioButton3, 2, 3);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton9, 2, 2);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton8, 1, 2);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton7, 0, 2);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton6, 2, 1);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton5, 1, 1);
            this.tableLayoutPanel_Months.Controls.Add(this.vistaButton4, 0, 1);
            this.tableLayoutPanel_Months.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Months.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel_Months.Name = "tableLayoutPanel_Months";
            this.tableLayoutPanel_Months.RowCount = 4;
            this.tableLayoutPanel_Months.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Months.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Months.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Months.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Months.Size = new System.Drawing.Size(388, 235);
            this.tableLayoutPanel_Months.TabIndex = 111;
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
            this.vistaButton1.Size = new System.Drawing.Size(128, 57);
            this.vistaButton1.TabIndex = 32;
            this.vistaButton1.TabStop = false;
            this.vistaButton1.Text = "Ianuarie";
            this.vistaButton1.TextCustom.Text = "1";
            this.vistaButton1.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton1.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton2.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton2.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton2.Location = new System.Drawing.Point(129, 0);
            this.vistaButton2.LookAndFeel.PreventFocus = true;
            this.vistaButton2.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(128, 57);
            this.vistaButton2.TabIndex = 33;
            this.vistaButton2.TabStop = false;
            this.vistaButton2.Text = "Februarie";
            this.vistaButton2.TextCustom.Text = "2";
            this.vistaButton2.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton2.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton3.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton3.Location = new System.Drawing.Point(258, 0);
            this.vistaButton3.LookAndFeel.PreventFocus = true;
            this.vistaButton3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(130, 57);
            this.vistaButton3.TabIndex = 44;
            this.vistaButton3.TabStop = false;
            this.vistaButton3.Text = "Martie";
            this.vistaButton3.TextCustom.Text = "3";
            this.vistaButton3.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaRadioButton1
            // 
            this.vistaRadioButton1.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaRadioButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaRadioButton1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaRadioButton1.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaRadioButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaRadioButton1.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaRadioButton1.Location = new System.Drawing.Point(0, 174);
            this.vistaRadioButton1.LookAndFeel.PreventFocus = true;
            this.vistaRadioButton1.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaRadioButton1.Name = "vistaRadioButton1";
            this.vistaRadioButton1.Size = new System.Drawing.Size(128, 60);
            this.vistaRadioButton1.TabIndex = 46;
            this.vistaRadioButton1.TabStop = false;
            this.vistaRadioButton1.Text = "Octombrie";
            this.vistaRadioButton1.TextCustom.Text = "10";
            this.vistaRadioButton1.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaRadioButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaRadioButton1.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaRadioButton2
            // 
            this.vistaRadioButton2.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaRadioButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaRadioButton2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaRadioButton2.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaRadioButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaRadioButton2.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaRadioButton2.Location = new System.Drawing.Point(129, 174);
            this.vistaRadioButton2.LookAndFeel.PreventFocus = true;
            this.vistaRadioButton2.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaRadioButton2.Name = "vistaRadioButton2";
            this.vistaRadioButton2.Size = new System.Drawing.Size(128, 60);
            this.vistaRadioButton2.TabIndex = 46;
            this.vistaRadioButton2.TabStop = false;
            this.vistaRadioButton2.Text = "Noiembrie";
            this.vistaRadioButton2.TextCustom.Text = "11";
            this.vistaRadioButton2.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaRadioButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaRadioButton2.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaRadioButton3
            // 
            this.vistaRadioButton3.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaRadioButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaRadioButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaRadioButton3.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaRadioButton3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaRadioButton3.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaRadioButton3.Location = new System.Drawing.Point(258, 174);
            this.vistaRadioButton3.LookAndFeel.PreventFocus = true;
            this.vistaRadioButton3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaRadioButton3.Name = "vistaRadioButton3";
            this.vistaRadioButton3.Size = new System.Drawing.Size(130, 60);
            this.vistaRadioButton3.TabIndex = 46;
            this.vistaRadioButton3.TabStop = false;
            this.vistaRadioButton3.Text = "Decembrie";
            this.vistaRadioButton3.TextCustom.Text = "12";
            this.vistaRadioButton3.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaRadioButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaRadioButton3.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton9
            // 
            this.vistaButton9.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton9.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton9.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton9.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton9.Location = new System.Drawing.Point(258, 116);
            this.vistaButton9.LookAndFeel.PreventFocus = true;
            this.vistaButton9.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButton9.Name = "vistaButton9";
            this.vistaButton9.Size = new System.Drawing.Size(130, 57);
            this.vistaButton9.TabIndex = 46;
            this.vistaButton9.TabStop = false;
            this.vistaButton9.Text = "Septembrie";
            this.vistaButton9.TextCustom.Text = "9";
            this.vistaButton9.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton9.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton9.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton8
            // 
            this.vistaButton8.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton8.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton8.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton8.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton8.Location = new System.Drawing.Point(129, 116);
            this.vistaButton8.LookAndFeel.PreventFocus = true;
            this.vistaButton8.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton8.Name = "vistaButton8";
            this.vistaButton8.Size = new System.Drawing.Size(128, 57);
            this.vistaButton8.TabIndex = 42;
            this.vistaButton8.TabStop = false;
            this.vistaButton8.Text = "August";
            this.vistaButton8.TextCustom.Text = "8";
            this.vistaButton8.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton8.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton8.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton7
            // 
            this.vistaButton7.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton7.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton7.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton7.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton7.Location = new System.Drawing.Point(0, 116);
            this.vistaButton7.LookAndFeel.PreventFocus = true;
            this.vistaButton7.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton7.Name = "vistaButton7";
            this.vistaButton7.Size = new System.Drawing.Size(128, 57);
            this.vistaButton7.TabIndex = 38;
            this.vistaButton7.TabStop = false;
            this.vistaButton7.Text = "Iulie";
            this.vistaButton7.TextCustom.Text = "7";
            this.vistaButton7.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton7.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton7.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton6
            // 
            this.vistaButton6.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton6.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton6.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton6.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton6.Location = new System.Drawing.Point(258, 58);
            this.vistaButton6.LookAndFeel.PreventFocus = true;
            this.vistaButton6.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButton6.Name = "vistaButton6";
            this.vistaButton6.Size = new System.Drawing.Size(130, 57);
            this.vistaButton6.TabIndex = 45;
            this.vistaButton6.TabStop = false;
            this.vistaButton6.Text = "Iunie";
            this.vistaButton6.TextCustom.Text = "6";
            this.vistaButton6.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton6.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton6.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton5.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton5.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton5.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton5.Location = new System.Drawing.Point(129, 58);
            this.vistaButton5.LookAndFeel.PreventFocus = true;
            this.vistaButton5.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new System.Drawing.Size(128, 57);
            this.vistaButton5.TabIndex = 36;
            this.vistaButton5.TabStop = false;
            this.vistaButton5.Text = "Mai";
            this.vistaButton5.TextCustom.Text = "5";
            this.vistaButton5.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton5.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton5.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.Appearance = System.Windows.Forms.Appearance.Normal;
            this.vistaButton4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton4.Font = new System.Drawing.Font("Arial", 10F);
            this.vistaButton4.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton4.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton4.Location = new System.Drawing.Point(0, 58);
            this.vistaButton4.LookAndFeel.PreventFocus = true;
            this.vistaButton4.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new System.Drawing.Size(128, 57);
            this.vistaButton4.TabIndex = 35;
            this.vistaButton4.TabStop = false;
            this.vistaButton4.Text = "Aprilie";
            this.vistaButton4.TextCustom.Text = "4";
            this.vistaButton4.TextCustom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton4.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton4.Click += new System.EventHandler(this.vistaButton_Months_Click);
            // 
            // sizingGrip1
            // 
            this.sizingGrip1.BackColor = System.Drawing.Color.Transparent;
            this.sizingGrip1.Location = new System.Drawing.Point(1, 236);
            this.sizingGrip1.Name = "sizingGrip1";
            this.sizingGrip1.Size = new System.Drawing.Size(388, 22);
            this.sizingGrip1.TabIndex = 1;
            this.sizingGrip1.Text = "sizingGrip1";
            // 
            // DropDownControlMonths
            // 
            this.Controls.Add(this.tableLayoutPanel_Months);
            this.Controls.Add(this.sizingGrip1);
            this.Name = "DropDownControlMonths";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(390, 259);
            this.tableLayoutPanel_Months.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Initializes a new DropDown Months for the specified <see cref="ControlLibrary2015.ComboBoxMonths"/>.
        /// </summary>
        /// <param name="parentCombobox"></param>
        public DropDownControlMonths(ComboBoxMonths parentCombobox)
        {
            InitializeComponent();

            //set the parrent combobox
            _parentComboBox = parentCombobox;

            //set size constraints            
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.MaximumSize = new System.Drawing.Size(this.Size.Width * 3, this.Size.Height * 3);
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            if (this.DesignMode && tableLayoutPanel_Months.Site == null)
                this.Site.Container.Add(tableLayoutPanel_Months);
        }


        internal void SelectMonth(int month)
        {
            if (month < 1 || month > 12)
                return;

            VistaRadioButton button;
            int actualMonth = DateTime.Now.Month;

            for (int i = 0; i < 12; i++)
            {
                button = tableLayoutPanel_Months.Controls[i] as VistaRadioButton;

                if (int.Parse(button.TextCustom.Text) == month)
                    button.Checked = true;
                else
                    button.Checked = false;

                if (int.Parse(button.TextCustom.Text) == actualMonth)
                    button.ForeColor = System.Drawing.Color.SteelBlue;
                else
                    button.ForeColor = DEFAULT_VALUES.DefaultCheckBoxLook.ForeColor;
            }
        }

        /// <summary>
        /// Override, mostly used for resizing handling, but also paints the border
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (this.Parent != null)
            {
                Popup popup = this.Parent as Popup;
                if (popup != null)
                {
                    if (popup.ProcessResizing(ref m)) return;
                }
            }

            if (m.Msg == 0xf)
            {
                base.WndProc(ref m);
                DesignExtensions.DrawBorder(this, ParentCombobox.BorderColor, BorderStyle.FixedSingle, 1);
                return;
            }

            base.WndProc(ref m);
        }

        private void vistaButton_Months_Click(object sender, EventArgs e)
        {
            _parentComboBox.Text = (sender as VistaButtonBase).Text;
            _parentComboBox.SelectedMonth = int.Parse((sender as VistaButtonBase).TextCustom.Text);
            _parentComboBox.ClosePopup();
        }

    }
}
