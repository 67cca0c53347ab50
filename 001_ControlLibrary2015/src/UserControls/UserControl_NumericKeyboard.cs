/*
 * Lays out a 365-pixel touch keypad as a 4x4 grid of equal 25% cells holding digits 0-9, minus,
 * dot, clear, backspace and a two-row Enter key, with no click handlers attached here. A
 * TableLayoutPanel subclass also ties its maximum width to its parent's.
 */
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Panels;

namespace ControlLibrary2015.UserControls
{
    /// <summary>
    /// U ovoj formi je samo ono bitno. U roditeljskoj formi se poziva
    /// logika.
    /// </summary>
    public class UserControl_NumericKeyboard : UserControl
    {
        private System.ComponentModel.IContainer components;
        private PanelEx panel_NumericKeyboard;
        private TableLayoutPanel tableLayoutPanel_Keyboard;
        private VistaButton vistaButtonEnter;
        private VistaButton vistaButtonBackspace;
        private VistaButton vistaButtonDeleteAll;
        private VistaButton vistaButtonDot;
        private VistaButton vistaButtonMinus;
        private VistaButton vistaButton9;
        private VistaButton vistaButton8;
        private VistaButton vistaButton7;
        private VistaButton vistaButton6;
        private VistaButton vistaButton5;
        private VistaButton vistaButton4;
        private VistaButton vistaButton3;
        private VistaButton vistaButton0;
        /// <summary>
        /// Despite the numbers in their names, vistaButton16 shows "1" and vistaButton17 shows "2".
        /// </summary>
        private VistaButton vistaButton16;
        private VistaButton vistaButton17;

        /// <summary>
        /// OVA FORMA SE KORISTI KAO KONTROLNI KORISNIČKI PANEL SA BROJKAMA 1-0,
        /// KOJE SU SADA VELIKE I OLAKŠAVAJU KONTAKT PRSTA SA MONITOROM.
        /// </summary>
        public UserControl_NumericKeyboard()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on managed disposal, while base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter sits at column 3, row 2 with a row span of 2, so it fills 92x183 down the right
        /// edge beside 9 and dot.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_NumericKeyboard = new PanelEx();
            this.tableLayoutPanel_Keyboard = new TableLayoutPanel();
            this.vistaButtonEnter = new VistaButton();
            this.vistaButtonBackspace = new VistaButton();
            this.vistaButtonDeleteAll = new VistaButton();
            this.vistaButtonDot = new VistaButton();
            this.vistaButtonMinus = new VistaButton();
            this.vistaButton9 = new VistaButton();
            this.vistaButton8 = new VistaButton();
            this.vistaButton7 = new VistaButton();
            this.vistaButton6 = new VistaButton();
            this.vistaButton5 = new VistaButton();
            this.vistaButton4 = new VistaButton();
            this.vistaButton3 = new VistaButton();
            this.vistaButton0 = new VistaButton();
            this.vistaButton16 = new VistaButton();
            this.vistaButton17 = new VistaButton();
            this.panel_NumericKeyboard.SuspendLayout();
            this.tableLayoutPanel_Keyboard.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_NumericKeyboard
            // 
            this.panel_NumericKeyboard.BorderColor = SystemColors.Control;
            this.panel_NumericKeyboard.Controls.Add(this.tableLayoutPanel_Keyboard);
            this.panel_NumericKeyboard.Dock = DockStyle.Fill;
            this.panel_NumericKeyboard.Location = new Point(0, 0);
            this.panel_NumericKeyboard.Name = "panel_NumericKeyboard";
            this.panel_NumericKeyboard.Size = new Size(365, 365);
            this.panel_NumericKeyboard.TabIndex = 206;
            this.panel_NumericKeyboard.TabStop = true;
            // 
            // tableLayoutPanel_Keyboard
            // 
            this.tableLayoutPanel_Keyboard.ColumnCount = 4;
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButtonEnter, 3, 2);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButtonBackspace, 3, 1);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButtonDeleteAll, 3, 0);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButtonDot, 2, 3);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButtonMinus, 1, 3);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton9, 2, 2);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton8, 1, 2);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton7, 0, 2);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton6, 2, 1);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton5, 1, 1);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton4, 0, 1);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton3, 2, 0);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton0, 0, 3);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton16, 0, 0);
            this.tableLayoutPanel_Keyboard.Controls.Add(this.vistaButton17, 1, 0);
            this.tableLayoutPanel_Keyboard.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Keyboard.Location = new Point(0, 0);
            this.tableLayoutPanel_Keyboard.Name = "tableLayoutPanel_Keyboard";
            this.tableLayoutPanel_Keyboard.RowCount = 4;
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.Size = new Size(365, 365);
            this.tableLayoutPanel_Keyboard.TabIndex = 110;
            // 
            // vistaButtonEnter
            // 
            this.vistaButtonEnter.Cursor = Cursors.Hand;
            this.vistaButtonEnter.Dock = DockStyle.Fill;
            this.vistaButtonEnter.Font = new Font("Arial", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonEnter.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButtonEnter.ImageSize = new Size(32, 32);
            this.vistaButtonEnter.Location = new Point(273, 182);
            this.vistaButtonEnter.LookAndFeel.PreventFocus = true;
            this.vistaButtonEnter.Margin = new Padding(0);
            this.vistaButtonEnter.Name = "vistaButtonEnter";
            this.tableLayoutPanel_Keyboard.SetRowSpan(this.vistaButtonEnter, 2);
            this.vistaButtonEnter.Size = new Size(92, 183);
            this.vistaButtonEnter.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.enter.svg";
            this.vistaButtonEnter.TabIndex = 45;
            this.vistaButtonEnter.TabStop = false;
            this.vistaButtonEnter.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButtonBackspace
            // 
            this.vistaButtonBackspace.Cursor = Cursors.Hand;
            this.vistaButtonBackspace.Dock = DockStyle.Fill;
            this.vistaButtonBackspace.Font = new Font("Arial", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonBackspace.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButtonBackspace.Location = new Point(273, 91);
            this.vistaButtonBackspace.LookAndFeel.PreventFocus = true;
            this.vistaButtonBackspace.Margin = new Padding(0, 0, 0, 1);
            this.vistaButtonBackspace.Name = "vistaButtonBackspace";
            this.vistaButtonBackspace.Size = new Size(92, 90);
            this.vistaButtonBackspace.SVGImage.ImageSize = new Size(24, 24);
            this.vistaButtonBackspace.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.delete_one_char.svg";
            this.vistaButtonBackspace.TabIndex = 44;
            this.vistaButtonBackspace.TabStop = false;
            this.vistaButtonBackspace.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButtonDeleteAll
            // 
            this.vistaButtonDeleteAll.Cursor = Cursors.Hand;
            this.vistaButtonDeleteAll.Dock = DockStyle.Fill;
            this.vistaButtonDeleteAll.Font = new Font("Arial", 20F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonDeleteAll.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButtonDeleteAll.ImageSize = new Size(42, 42);
            this.vistaButtonDeleteAll.Location = new Point(273, 0);
            this.vistaButtonDeleteAll.LookAndFeel.PreventFocus = true;
            this.vistaButtonDeleteAll.Margin = new Padding(0, 0, 0, 1);
            this.vistaButtonDeleteAll.Name = "vistaButtonDeleteAll";
            this.vistaButtonDeleteAll.Size = new Size(92, 90);
            this.vistaButtonDeleteAll.SVGImage.ImageSize = new Size(42, 42);
            this.vistaButtonDeleteAll.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.C_letter.svg";
            this.vistaButtonDeleteAll.TabIndex = 43;
            this.vistaButtonDeleteAll.TabStop = false;
            this.vistaButtonDeleteAll.Text = "";
            this.vistaButtonDeleteAll.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButtonDot
            // 
            this.vistaButtonDot.Cursor = Cursors.Hand;
            this.vistaButtonDot.Dock = DockStyle.Fill;
            this.vistaButtonDot.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonDot.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButtonDot.ImageSize = new Size(32, 32);
            this.vistaButtonDot.Location = new Point(182, 273);
            this.vistaButtonDot.LookAndFeel.PreventFocus = true;
            this.vistaButtonDot.Margin = new Padding(0, 0, 1, 0);
            this.vistaButtonDot.Name = "vistaButtonDot";
            this.vistaButtonDot.Size = new Size(90, 92);
            this.vistaButtonDot.TabIndex = 42;
            this.vistaButtonDot.TabStop = false;
            this.vistaButtonDot.Text = ".";
            this.vistaButtonDot.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButtonMinus
            // 
            this.vistaButtonMinus.Cursor = Cursors.Hand;
            this.vistaButtonMinus.Dock = DockStyle.Fill;
            this.vistaButtonMinus.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonMinus.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButtonMinus.ImageSize = new Size(32, 32);
            this.vistaButtonMinus.Location = new Point(91, 273);
            this.vistaButtonMinus.LookAndFeel.PreventFocus = true;
            this.vistaButtonMinus.Margin = new Padding(0, 0, 1, 0);
            this.vistaButtonMinus.Name = "vistaButtonMinus";
            this.vistaButtonMinus.Size = new Size(90, 92);
            this.vistaButtonMinus.TabIndex = 38;
            this.vistaButtonMinus.TabStop = false;
            this.vistaButtonMinus.Text = "-";
            this.vistaButtonMinus.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton9
            // 
            this.vistaButton9.Cursor = Cursors.Hand;
            this.vistaButton9.Dock = DockStyle.Fill;
            this.vistaButton9.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton9.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton9.ImageSize = new Size(32, 32);
            this.vistaButton9.Location = new Point(182, 182);
            this.vistaButton9.LookAndFeel.PreventFocus = true;
            this.vistaButton9.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton9.Name = "vistaButton9";
            this.vistaButton9.Size = new Size(90, 90);
            this.vistaButton9.TabIndex = 36;
            this.vistaButton9.TabStop = false;
            this.vistaButton9.Text = "9";
            this.vistaButton9.TextGlow.OutLineColor = Color.Black;
            this.vistaButton9.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton8
            // 
            this.vistaButton8.Cursor = Cursors.Hand;
            this.vistaButton8.Dock = DockStyle.Fill;
            this.vistaButton8.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton8.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton8.ImageSize = new Size(32, 32);
            this.vistaButton8.Location = new Point(91, 182);
            this.vistaButton8.LookAndFeel.PreventFocus = true;
            this.vistaButton8.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton8.Name = "vistaButton8";
            this.vistaButton8.Size = new Size(90, 90);
            this.vistaButton8.TabIndex = 35;
            this.vistaButton8.TabStop = false;
            this.vistaButton8.Text = "8";
            this.vistaButton8.TextGlow.OutLineColor = Color.Black;
            this.vistaButton8.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton7
            // 
            this.vistaButton7.Cursor = Cursors.Hand;
            this.vistaButton7.Dock = DockStyle.Fill;
            this.vistaButton7.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton7.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton7.ImageSize = new Size(32, 32);
            this.vistaButton7.Location = new Point(0, 182);
            this.vistaButton7.LookAndFeel.PreventFocus = true;
            this.vistaButton7.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton7.Name = "vistaButton7";
            this.vistaButton7.Size = new Size(90, 90);
            this.vistaButton7.TabIndex = 34;
            this.vistaButton7.TabStop = false;
            this.vistaButton7.Text = "7";
            this.vistaButton7.TextGlow.OutLineColor = Color.Black;
            this.vistaButton7.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton6
            // 
            this.vistaButton6.Cursor = Cursors.Hand;
            this.vistaButton6.Dock = DockStyle.Fill;
            this.vistaButton6.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton6.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton6.ImageSize = new Size(32, 32);
            this.vistaButton6.Location = new Point(182, 91);
            this.vistaButton6.LookAndFeel.PreventFocus = true;
            this.vistaButton6.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton6.Name = "vistaButton6";
            this.vistaButton6.Size = new Size(90, 90);
            this.vistaButton6.TabIndex = 33;
            this.vistaButton6.TabStop = false;
            this.vistaButton6.Text = "6";
            this.vistaButton6.TextGlow.OutLineColor = Color.Black;
            this.vistaButton6.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton5
            // 
            this.vistaButton5.Cursor = Cursors.Hand;
            this.vistaButton5.Dock = DockStyle.Fill;
            this.vistaButton5.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton5.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton5.ImageSize = new Size(32, 32);
            this.vistaButton5.Location = new Point(91, 91);
            this.vistaButton5.LookAndFeel.PreventFocus = true;
            this.vistaButton5.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new Size(90, 90);
            this.vistaButton5.TabIndex = 32;
            this.vistaButton5.TabStop = false;
            this.vistaButton5.Text = "5";
            this.vistaButton5.TextGlow.OutLineColor = Color.Black;
            this.vistaButton5.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton4
            // 
            this.vistaButton4.Cursor = Cursors.Hand;
            this.vistaButton4.Dock = DockStyle.Fill;
            this.vistaButton4.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton4.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton4.ImageSize = new Size(32, 32);
            this.vistaButton4.Location = new Point(0, 91);
            this.vistaButton4.LookAndFeel.PreventFocus = true;
            this.vistaButton4.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(90, 90);
            this.vistaButton4.TabIndex = 31;
            this.vistaButton4.TabStop = false;
            this.vistaButton4.Text = "4";
            this.vistaButton4.TextGlow.OutLineColor = Color.Black;
            this.vistaButton4.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton3
            // 
            this.vistaButton3.Cursor = Cursors.Hand;
            this.vistaButton3.Dock = DockStyle.Fill;
            this.vistaButton3.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton3.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton3.ImageSize = new Size(32, 32);
            this.vistaButton3.Location = new Point(182, 0);
            this.vistaButton3.LookAndFeel.PreventFocus = true;
            this.vistaButton3.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(90, 90);
            this.vistaButton3.TabIndex = 30;
            this.vistaButton3.TabStop = false;
            this.vistaButton3.Text = "3";
            this.vistaButton3.TextGlow.OutLineColor = Color.Black;
            this.vistaButton3.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton0
            // 
            this.vistaButton0.Cursor = Cursors.Hand;
            this.vistaButton0.Dock = DockStyle.Fill;
            this.vistaButton0.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton0.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton0.ImageSize = new Size(32, 32);
            this.vistaButton0.Location = new Point(0, 273);
            this.vistaButton0.LookAndFeel.PreventFocus = true;
            this.vistaButton0.Margin = new Padding(0, 0, 1, 0);
            this.vistaButton0.Name = "vistaButton0";
            this.vistaButton0.Size = new Size(90, 92);
            this.vistaButton0.TabIndex = 37;
            this.vistaButton0.TabStop = false;
            this.vistaButton0.Text = "0";
            this.vistaButton0.TextGlow.OutLineColor = Color.Black;
            this.vistaButton0.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton16
            // 
            this.vistaButton16.Cursor = Cursors.Hand;
            this.vistaButton16.Dock = DockStyle.Fill;
            this.vistaButton16.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton16.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton16.ImageSize = new Size(32, 32);
            this.vistaButton16.Location = new Point(0, 0);
            this.vistaButton16.LookAndFeel.PreventFocus = true;
            this.vistaButton16.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton16.Name = "vistaButton16";
            this.vistaButton16.Size = new Size(90, 90);
            this.vistaButton16.TabIndex = 28;
            this.vistaButton16.TabStop = false;
            this.vistaButton16.Text = "1";
            this.vistaButton16.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // vistaButton17
            // 
            this.vistaButton17.Cursor = Cursors.Hand;
            this.vistaButton17.Dock = DockStyle.Fill;
            this.vistaButton17.Font = new Font("Arial", 25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton17.ImageAlign = ContentAlignment.MiddleCenter;
            this.vistaButton17.ImageSize = new Size(32, 32);
            this.vistaButton17.Location = new Point(91, 0);
            this.vistaButton17.LookAndFeel.PreventFocus = true;
            this.vistaButton17.Margin = new Padding(0, 0, 1, 1);
            this.vistaButton17.Name = "vistaButton17";
            this.vistaButton17.Size = new Size(90, 90);
            this.vistaButton17.TabIndex = 29;
            this.vistaButton17.TabStop = false;
            this.vistaButton17.Text = "2";
            this.vistaButton17.TextGlow.OutLineColor = Color.Black;
            this.vistaButton17.TextImageRelation = TextImageRelation.TextBeforeImage;
            // 
            // UserControl_NumericKeyboard
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.panel_NumericKeyboard);
            this.Name = "UserControl_NumericKeyboard";
            this.Size = new Size(365, 365);
            this.panel_NumericKeyboard.ResumeLayout(false);
            this.tableLayoutPanel_Keyboard.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    //--------------------------------------------------------------------------------------
    public class
        TableLayoutPanelEx : TableLayoutPanel //using Forms reqired for TableLayoutPanelEx
    {
        /// <summary>
        /// prazan prostor ispod table panela je ispunjen pozadinskom bojom,
        /// ovaj override stvara utisak da je list stalno ispunjen, dakle pozadina panela je ista
        /// </summary>
        public override System.Drawing.Size MaximumSize
        {
            // With a parent, width is capped to the parent's width and height 0 leaves height
            // unlimited; without one the stored value applies.
            get { return Parent != null ? new System.Drawing.Size(Parent.Width, 0) : base.MaximumSize; }
            set { base.MaximumSize = value; }
        }
    }
}
