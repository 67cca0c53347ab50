namespace ControlLibrary2015.Forms
{
    partial class Form_VirtualKeyboard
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_VirtualKeyboard));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel_NewNumericKeyboard = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_Keyboard = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Title = new System.Windows.Forms.Panel();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Icon = new System.Windows.Forms.PictureBox();
            this.btn_DefaultValues = new ControlLibrary2015.Buttons.VistaButton();
            this.panel_AlfanumericKeyboard = new ControlLibrary2015.Panels.PanelEx();
            this.panel_Digits = new System.Windows.Forms.Panel();
            this.vistaButton_Digit_1 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_9 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_2 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_3 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_6 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_5 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_0 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_Minus = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_4 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_7 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Digit_8 = new ControlLibrary2015.Buttons.VistaButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.vistaButton_Letter_P = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Escape = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_N = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Alt = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_B = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_Q = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_V = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_W = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_C = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_E = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_X = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_R = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_J = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_T = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_H = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_Y = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Space = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_G = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_U = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton44 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_F = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_K = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton43 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_D = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_M = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_S = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_I = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Tab = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_A = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_Z = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_CapsLock = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_L = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Right = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Shift = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Letter_O = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Down = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Left = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Ctrl = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_Up = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_EnterMare = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_BackSpace = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_KeyboardLayout = new ControlLibrary2015.Buttons.VistaButton();
            this.btn_Close = new ControlLibrary2015.Buttons.VistaButton();
            this.panel_NumericKeyboard = new ControlLibrary2015.Panels.PanelEx();
            this.vistaButton_DeleteAll = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton2 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton11 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton50 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton12 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton13 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_EnterMic = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton14 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton15 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton47 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton10 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton35 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton46 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton45 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton1 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButtonEnter = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButtonBackspace = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButtonDeleteAll = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButtonDot = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButtonMinus = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton9 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton8 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton7 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton6 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton5 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton4 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton3 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton0 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton16 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton17 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton55 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton18 = new ControlLibrary2015.Buttons.VistaButton();
            this.contextMenuStripEx_KeyboardLayout = new ControlLibrary2015.Menus.ContextMenuStripEx(this.components);
            this.toolStripMenuItem_CuTastaturaNumerica = new ControlLibrary2015.Menus.ToolStripMenuItemCustomText();
            this.toolStripMenuItem_NumaiTastaturaNumerica = new ControlLibrary2015.Menus.ToolStripMenuItemCustomText();
            this.panel_NewNumericKeyboard.SuspendLayout();
            this.tableLayoutPanel_Keyboard.SuspendLayout();
            this.panel_Title.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Icon)).BeginInit();
            this.panel_AlfanumericKeyboard.SuspendLayout();
            this.panel_Digits.SuspendLayout();
            this.panel_NumericKeyboard.SuspendLayout();
            this.contextMenuStripEx_KeyboardLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_NewNumericKeyboard
            // 
            this.panel_NewNumericKeyboard.BackColor = System.Drawing.Color.White;
            this.panel_NewNumericKeyboard.Controls.Add(this.tableLayoutPanel_Keyboard);
            this.panel_NewNumericKeyboard.Location = new System.Drawing.Point(343, 30);
            this.panel_NewNumericKeyboard.Name = "panel_NewNumericKeyboard";
            this.panel_NewNumericKeyboard.Size = new System.Drawing.Size(347, 344);
            this.panel_NewNumericKeyboard.TabIndex = 205;
            this.panel_NewNumericKeyboard.Visible = false;
            // 
            // tableLayoutPanel_Keyboard
            // 
            this.tableLayoutPanel_Keyboard.ColumnCount = 4;
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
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
            this.tableLayoutPanel_Keyboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Keyboard.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Keyboard.Name = "tableLayoutPanel_Keyboard";
            this.tableLayoutPanel_Keyboard.RowCount = 4;
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Keyboard.Size = new System.Drawing.Size(347, 344);
            this.tableLayoutPanel_Keyboard.TabIndex = 110;
            // 
            // panel_Title
            // 
            this.panel_Title.BackColor = System.Drawing.Color.White;
            this.panel_Title.Controls.Add(this.lbl_Title);
            this.panel_Title.Controls.Add(this.flowLayoutPanel1);
            this.panel_Title.Controls.Add(this.btn_Icon);
            this.panel_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Title.Location = new System.Drawing.Point(0, 0);
            this.panel_Title.Name = "panel_Title";
            this.panel_Title.Size = new System.Drawing.Size(797, 32);
            this.panel_Title.TabIndex = 207;
            // 
            // lbl_Title
            // 
            this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Title.Location = new System.Drawing.Point(32, 0);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbl_Title.Size = new System.Drawing.Size(690, 32);
            this.lbl_Title.TabIndex = 4;
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Title_MouseMove);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.btn_KeyboardLayout);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.btn_Close);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(722, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(75, 32);
            this.flowLayoutPanel1.TabIndex = 5;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(35, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(5, 32);
            this.label3.TabIndex = 205;
            // 
            // btn_Icon
            // 
            this.btn_Icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Icon.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Icon.Location = new System.Drawing.Point(0, 0);
            this.btn_Icon.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Icon.Name = "btn_Icon";
            this.btn_Icon.Size = new System.Drawing.Size(32, 32);
            this.btn_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btn_Icon.TabIndex = 5;
            this.btn_Icon.TabStop = false;
            this.btn_Icon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_Title_MouseMove);
            // 
            // btn_DefaultValues
            // 
            this.btn_DefaultValues.Location = new System.Drawing.Point(269, 1);
            this.btn_DefaultValues.Name = "btn_DefaultValues";
            this.btn_DefaultValues.Size = new System.Drawing.Size(71, 28);
            this.btn_DefaultValues.TabIndex = 187;
            this.btn_DefaultValues.TabStop = false;
            this.btn_DefaultValues.Text = "DEFAULT";
            this.btn_DefaultValues.Visible = false;
            // 
            // panel_AlfanumericKeyboard
            // 
            this.panel_AlfanumericKeyboard.Controls.Add(this.panel_Digits);
            this.panel_AlfanumericKeyboard.Controls.Add(this.label2);
            this.panel_AlfanumericKeyboard.Controls.Add(this.label1);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_P);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Escape);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_N);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Alt);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_B);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_Q);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_V);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_W);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_C);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_E);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_X);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_R);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_J);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_T);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_H);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_Y);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Space);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_G);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_U);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton44);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_F);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_K);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton43);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_D);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_M);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_S);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_I);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Tab);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_A);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_Z);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_CapsLock);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_L);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Right);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Shift);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Letter_O);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Down);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Left);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Ctrl);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_Up);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_EnterMare);
            this.panel_AlfanumericKeyboard.Controls.Add(this.vistaButton_BackSpace);
            this.panel_AlfanumericKeyboard.Location = new System.Drawing.Point(0, 30);
            this.panel_AlfanumericKeyboard.Margin = new System.Windows.Forms.Padding(1);
            this.panel_AlfanumericKeyboard.Name = "panel_AlfanumericKeyboard";
            this.panel_AlfanumericKeyboard.PreventFocus = true;
            this.panel_AlfanumericKeyboard.Size = new System.Drawing.Size(797, 305);
            this.panel_AlfanumericKeyboard.TabIndex = 198;
            // 
            // panel_Digits
            // 
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_1);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_9);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_2);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_3);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_6);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_5);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_0);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_Minus);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_4);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_7);
            this.panel_Digits.Controls.Add(this.vistaButton_Digit_8);
            this.panel_Digits.Location = new System.Drawing.Point(62, 1);
            this.panel_Digits.Name = "panel_Digits";
            this.panel_Digits.Size = new System.Drawing.Size(670, 60);
            this.panel_Digits.TabIndex = 189;
            // 
            // vistaButton_Digit_1
            // 
            this.vistaButton_Digit_1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_1.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_1.Location = new System.Drawing.Point(0, 0);
            this.vistaButton_Digit_1.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_1.Name = "vistaButton_Digit_1";
            this.vistaButton_Digit_1.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_1.TabIndex = 143;
            this.vistaButton_Digit_1.TabStop = false;
            this.vistaButton_Digit_1.Tag = "1";
            this.vistaButton_Digit_1.Text = "1";
            this.vistaButton_Digit_1.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_1.TextCustom.Text = "!";
            this.vistaButton_Digit_1.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_9
            // 
            this.vistaButton_Digit_9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_9.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_9.Location = new System.Drawing.Point(488, 0);
            this.vistaButton_Digit_9.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_9.Name = "vistaButton_Digit_9";
            this.vistaButton_Digit_9.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_9.TabIndex = 150;
            this.vistaButton_Digit_9.TabStop = false;
            this.vistaButton_Digit_9.Tag = "9";
            this.vistaButton_Digit_9.Text = "9";
            this.vistaButton_Digit_9.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_9.TextCustom.Text = "(";
            this.vistaButton_Digit_9.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_2
            // 
            this.vistaButton_Digit_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_2.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_2.Location = new System.Drawing.Point(61, 0);
            this.vistaButton_Digit_2.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_2.Name = "vistaButton_Digit_2";
            this.vistaButton_Digit_2.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_2.TabIndex = 144;
            this.vistaButton_Digit_2.TabStop = false;
            this.vistaButton_Digit_2.Tag = "2";
            this.vistaButton_Digit_2.Text = "2";
            this.vistaButton_Digit_2.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_2.TextCustom.Text = "@";
            this.vistaButton_Digit_2.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_3
            // 
            this.vistaButton_Digit_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_3.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_3.Location = new System.Drawing.Point(122, 0);
            this.vistaButton_Digit_3.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_3.Name = "vistaButton_Digit_3";
            this.vistaButton_Digit_3.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_3.TabIndex = 145;
            this.vistaButton_Digit_3.TabStop = false;
            this.vistaButton_Digit_3.Tag = "3";
            this.vistaButton_Digit_3.Text = "3";
            this.vistaButton_Digit_3.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_3.TextCustom.Text = "#";
            this.vistaButton_Digit_3.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_6
            // 
            this.vistaButton_Digit_6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_6.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_6.Location = new System.Drawing.Point(305, 0);
            this.vistaButton_Digit_6.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_6.Name = "vistaButton_Digit_6";
            this.vistaButton_Digit_6.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_6.TabIndex = 147;
            this.vistaButton_Digit_6.TabStop = false;
            this.vistaButton_Digit_6.Tag = "6";
            this.vistaButton_Digit_6.Text = "6";
            this.vistaButton_Digit_6.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_6.TextCustom.Text = "^";
            this.vistaButton_Digit_6.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_5
            // 
            this.vistaButton_Digit_5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_5.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_5.Location = new System.Drawing.Point(244, 0);
            this.vistaButton_Digit_5.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_5.Name = "vistaButton_Digit_5";
            this.vistaButton_Digit_5.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_5.TabIndex = 186;
            this.vistaButton_Digit_5.TabStop = false;
            this.vistaButton_Digit_5.Tag = "5";
            this.vistaButton_Digit_5.Text = "5";
            this.vistaButton_Digit_5.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_5.TextCustom.Text = "%";
            this.vistaButton_Digit_5.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_0
            // 
            this.vistaButton_Digit_0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_0.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_0.Location = new System.Drawing.Point(549, 0);
            this.vistaButton_Digit_0.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_0.Name = "vistaButton_Digit_0";
            this.vistaButton_Digit_0.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_0.TabIndex = 142;
            this.vistaButton_Digit_0.TabStop = false;
            this.vistaButton_Digit_0.Tag = "0";
            this.vistaButton_Digit_0.Text = "0";
            this.vistaButton_Digit_0.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_0.TextCustom.Text = ")";
            this.vistaButton_Digit_0.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_Minus
            // 
            this.vistaButton_Digit_Minus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_Minus.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_Minus.Location = new System.Drawing.Point(610, 0);
            this.vistaButton_Digit_Minus.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_Minus.Name = "vistaButton_Digit_Minus";
            this.vistaButton_Digit_Minus.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_Minus.TabIndex = 142;
            this.vistaButton_Digit_Minus.TabStop = false;
            this.vistaButton_Digit_Minus.Tag = "-";
            this.vistaButton_Digit_Minus.Text = "-";
            this.vistaButton_Digit_Minus.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_Minus.TextCustom.Text = "_";
            this.vistaButton_Digit_Minus.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_4
            // 
            this.vistaButton_Digit_4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_4.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_4.Location = new System.Drawing.Point(183, 0);
            this.vistaButton_Digit_4.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_4.Name = "vistaButton_Digit_4";
            this.vistaButton_Digit_4.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_4.TabIndex = 146;
            this.vistaButton_Digit_4.TabStop = false;
            this.vistaButton_Digit_4.Tag = "4";
            this.vistaButton_Digit_4.Text = "4";
            this.vistaButton_Digit_4.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_4.TextCustom.Text = "$";
            this.vistaButton_Digit_4.UseMnemonic = false;
            this.vistaButton_Digit_4.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_7
            // 
            this.vistaButton_Digit_7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_7.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_7.Location = new System.Drawing.Point(366, 0);
            this.vistaButton_Digit_7.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_7.Name = "vistaButton_Digit_7";
            this.vistaButton_Digit_7.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_7.TabIndex = 148;
            this.vistaButton_Digit_7.TabStop = false;
            this.vistaButton_Digit_7.Tag = "7";
            this.vistaButton_Digit_7.Text = "7";
            this.vistaButton_Digit_7.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_7.TextCustom.Text = "&";
            this.vistaButton_Digit_7.UseMnemonic = false;
            this.vistaButton_Digit_7.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // vistaButton_Digit_8
            // 
            this.vistaButton_Digit_8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Digit_8.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Digit_8.Location = new System.Drawing.Point(427, 0);
            this.vistaButton_Digit_8.LookAndFeel.PreventFocus = true;
            this.vistaButton_Digit_8.Name = "vistaButton_Digit_8";
            this.vistaButton_Digit_8.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Digit_8.TabIndex = 149;
            this.vistaButton_Digit_8.TabStop = false;
            this.vistaButton_Digit_8.Tag = "8";
            this.vistaButton_Digit_8.Text = "8";
            this.vistaButton_Digit_8.TextCustom.Font = new System.Drawing.Font("Arial", 11F);
            this.vistaButton_Digit_8.TextCustom.Text = "*";
            this.vistaButton_Digit_8.Click += new System.EventHandler(this.vistaButton_Digits_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(708, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1, 60);
            this.label2.TabIndex = 188;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(677, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 1);
            this.label1.TabIndex = 187;
            // 
            // vistaButton_Letter_P
            // 
            this.vistaButton_Letter_P.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_P.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_P.Location = new System.Drawing.Point(648, 62);
            this.vistaButton_Letter_P.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_P.Name = "vistaButton_Letter_P";
            this.vistaButton_Letter_P.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_P.TabIndex = 168;
            this.vistaButton_Letter_P.TabStop = false;
            this.vistaButton_Letter_P.Text = "P";
            this.vistaButton_Letter_P.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_P.TextCustom.Text = null;
            this.vistaButton_Letter_P.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_P.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Escape
            // 
            this.vistaButton_Escape.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Escape.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Escape.Location = new System.Drawing.Point(0, 1);
            this.vistaButton_Escape.LookAndFeel.PreventFocus = true;
            this.vistaButton_Escape.Name = "vistaButton_Escape";
            this.vistaButton_Escape.Size = new System.Drawing.Size(61, 60);
            this.vistaButton_Escape.TabIndex = 171;
            this.vistaButton_Escape.TabStop = false;
            this.vistaButton_Escape.Text = "Esc";
            this.vistaButton_Escape.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Escape.TextCustom.Text = null;
            this.vistaButton_Escape.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Escape.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_N
            // 
            this.vistaButton_Letter_N.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_N.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_N.Location = new System.Drawing.Point(465, 184);
            this.vistaButton_Letter_N.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_N.Name = "vistaButton_Letter_N";
            this.vistaButton_Letter_N.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_N.TabIndex = 184;
            this.vistaButton_Letter_N.TabStop = false;
            this.vistaButton_Letter_N.Text = "N";
            this.vistaButton_Letter_N.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_N.TextCustom.Text = null;
            this.vistaButton_Letter_N.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_N.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Alt
            // 
            this.vistaButton_Alt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Alt.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Alt.Location = new System.Drawing.Point(100, 245);
            this.vistaButton_Alt.LookAndFeel.PreventFocus = true;
            this.vistaButton_Alt.Name = "vistaButton_Alt";
            this.vistaButton_Alt.Size = new System.Drawing.Size(88, 60);
            this.vistaButton_Alt.TabIndex = 152;
            this.vistaButton_Alt.TabStop = false;
            this.vistaButton_Alt.Text = "Alt";
            this.vistaButton_Alt.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Alt.TextCustom.Text = null;
            this.vistaButton_Alt.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Alt.Click += new System.EventHandler(this.vistaButton_Alt_Click);
            // 
            // vistaButton_Letter_B
            // 
            this.vistaButton_Letter_B.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_B.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_B.Location = new System.Drawing.Point(404, 184);
            this.vistaButton_Letter_B.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_B.Name = "vistaButton_Letter_B";
            this.vistaButton_Letter_B.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_B.TabIndex = 183;
            this.vistaButton_Letter_B.TabStop = false;
            this.vistaButton_Letter_B.Text = "B";
            this.vistaButton_Letter_B.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_B.TextCustom.Text = null;
            this.vistaButton_Letter_B.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_B.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_Q
            // 
            this.vistaButton_Letter_Q.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_Q.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_Q.Location = new System.Drawing.Point(99, 62);
            this.vistaButton_Letter_Q.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_Q.Name = "vistaButton_Letter_Q";
            this.vistaButton_Letter_Q.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_Q.TabIndex = 137;
            this.vistaButton_Letter_Q.TabStop = false;
            this.vistaButton_Letter_Q.Text = "Q";
            this.vistaButton_Letter_Q.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_Q.TextCustom.Text = null;
            this.vistaButton_Letter_Q.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_Q.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_V
            // 
            this.vistaButton_Letter_V.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_V.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_V.Location = new System.Drawing.Point(343, 184);
            this.vistaButton_Letter_V.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_V.Name = "vistaButton_Letter_V";
            this.vistaButton_Letter_V.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_V.TabIndex = 182;
            this.vistaButton_Letter_V.TabStop = false;
            this.vistaButton_Letter_V.Text = "V";
            this.vistaButton_Letter_V.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_V.TextCustom.Text = null;
            this.vistaButton_Letter_V.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_V.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_W
            // 
            this.vistaButton_Letter_W.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_W.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_W.Location = new System.Drawing.Point(160, 62);
            this.vistaButton_Letter_W.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_W.Name = "vistaButton_Letter_W";
            this.vistaButton_Letter_W.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_W.TabIndex = 158;
            this.vistaButton_Letter_W.TabStop = false;
            this.vistaButton_Letter_W.Text = "W";
            this.vistaButton_Letter_W.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_W.TextCustom.Text = null;
            this.vistaButton_Letter_W.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_W.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_C
            // 
            this.vistaButton_Letter_C.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_C.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_C.Location = new System.Drawing.Point(282, 184);
            this.vistaButton_Letter_C.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_C.Name = "vistaButton_Letter_C";
            this.vistaButton_Letter_C.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_C.TabIndex = 181;
            this.vistaButton_Letter_C.TabStop = false;
            this.vistaButton_Letter_C.Text = "C";
            this.vistaButton_Letter_C.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_C.TextCustom.Text = null;
            this.vistaButton_Letter_C.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_C.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_E
            // 
            this.vistaButton_Letter_E.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_E.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_E.Location = new System.Drawing.Point(221, 62);
            this.vistaButton_Letter_E.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_E.Name = "vistaButton_Letter_E";
            this.vistaButton_Letter_E.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_E.TabIndex = 160;
            this.vistaButton_Letter_E.TabStop = false;
            this.vistaButton_Letter_E.Text = "E";
            this.vistaButton_Letter_E.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_E.TextCustom.Text = null;
            this.vistaButton_Letter_E.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_E.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_X
            // 
            this.vistaButton_Letter_X.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_X.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_X.Location = new System.Drawing.Point(221, 184);
            this.vistaButton_Letter_X.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_X.Name = "vistaButton_Letter_X";
            this.vistaButton_Letter_X.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_X.TabIndex = 180;
            this.vistaButton_Letter_X.TabStop = false;
            this.vistaButton_Letter_X.Text = "X";
            this.vistaButton_Letter_X.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_X.TextCustom.Text = null;
            this.vistaButton_Letter_X.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_X.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_R
            // 
            this.vistaButton_Letter_R.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_R.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_R.Location = new System.Drawing.Point(282, 62);
            this.vistaButton_Letter_R.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_R.Name = "vistaButton_Letter_R";
            this.vistaButton_Letter_R.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_R.TabIndex = 162;
            this.vistaButton_Letter_R.TabStop = false;
            this.vistaButton_Letter_R.Text = "R";
            this.vistaButton_Letter_R.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_R.TextCustom.Text = null;
            this.vistaButton_Letter_R.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_R.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_J
            // 
            this.vistaButton_Letter_J.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_J.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_J.Location = new System.Drawing.Point(494, 123);
            this.vistaButton_Letter_J.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_J.Name = "vistaButton_Letter_J";
            this.vistaButton_Letter_J.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_J.TabIndex = 176;
            this.vistaButton_Letter_J.TabStop = false;
            this.vistaButton_Letter_J.Text = "J";
            this.vistaButton_Letter_J.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_J.TextCustom.Text = null;
            this.vistaButton_Letter_J.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_J.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_T
            // 
            this.vistaButton_Letter_T.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_T.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_T.Location = new System.Drawing.Point(343, 62);
            this.vistaButton_Letter_T.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_T.Name = "vistaButton_Letter_T";
            this.vistaButton_Letter_T.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_T.TabIndex = 163;
            this.vistaButton_Letter_T.TabStop = false;
            this.vistaButton_Letter_T.Text = "T";
            this.vistaButton_Letter_T.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_T.TextCustom.Text = null;
            this.vistaButton_Letter_T.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_T.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_H
            // 
            this.vistaButton_Letter_H.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_H.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_H.Location = new System.Drawing.Point(433, 123);
            this.vistaButton_Letter_H.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_H.Name = "vistaButton_Letter_H";
            this.vistaButton_Letter_H.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_H.TabIndex = 175;
            this.vistaButton_Letter_H.TabStop = false;
            this.vistaButton_Letter_H.Text = "H";
            this.vistaButton_Letter_H.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_H.TextCustom.Text = null;
            this.vistaButton_Letter_H.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_H.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_Y
            // 
            this.vistaButton_Letter_Y.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_Y.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_Y.Location = new System.Drawing.Point(404, 62);
            this.vistaButton_Letter_Y.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_Y.Name = "vistaButton_Letter_Y";
            this.vistaButton_Letter_Y.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_Y.TabIndex = 164;
            this.vistaButton_Letter_Y.TabStop = false;
            this.vistaButton_Letter_Y.Text = "Y";
            this.vistaButton_Letter_Y.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_Y.TextCustom.Text = null;
            this.vistaButton_Letter_Y.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_Y.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Space
            // 
            this.vistaButton_Space.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Space.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_Space.Location = new System.Drawing.Point(189, 245);
            this.vistaButton_Space.LookAndFeel.PreventFocus = true;
            this.vistaButton_Space.Name = "vistaButton_Space";
            this.vistaButton_Space.Size = new System.Drawing.Size(304, 60);
            this.vistaButton_Space.TabIndex = 154;
            this.vistaButton_Space.TabStop = false;
            this.vistaButton_Space.Text = " ";
            this.vistaButton_Space.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Space.TextCustom.Text = null;
            this.vistaButton_Space.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Space.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_G
            // 
            this.vistaButton_Letter_G.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_G.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_G.Location = new System.Drawing.Point(372, 123);
            this.vistaButton_Letter_G.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_G.Name = "vistaButton_Letter_G";
            this.vistaButton_Letter_G.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_G.TabIndex = 174;
            this.vistaButton_Letter_G.TabStop = false;
            this.vistaButton_Letter_G.Text = "G";
            this.vistaButton_Letter_G.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_G.TextCustom.Text = null;
            this.vistaButton_Letter_G.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_G.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_U
            // 
            this.vistaButton_Letter_U.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_U.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_U.Location = new System.Drawing.Point(465, 62);
            this.vistaButton_Letter_U.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_U.Name = "vistaButton_Letter_U";
            this.vistaButton_Letter_U.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_U.TabIndex = 165;
            this.vistaButton_Letter_U.TabStop = false;
            this.vistaButton_Letter_U.Text = "U";
            this.vistaButton_Letter_U.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_U.TextCustom.Text = null;
            this.vistaButton_Letter_U.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_U.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton44
            // 
            this.vistaButton44.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton44.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton44.Location = new System.Drawing.Point(555, 245);
            this.vistaButton44.LookAndFeel.PreventFocus = true;
            this.vistaButton44.Name = "vistaButton44";
            this.vistaButton44.Size = new System.Drawing.Size(60, 60);
            this.vistaButton44.TabIndex = 155;
            this.vistaButton44.TabStop = false;
            this.vistaButton44.Text = ".";
            this.vistaButton44.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton44.TextCustom.Text = null;
            this.vistaButton44.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton44.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_F
            // 
            this.vistaButton_Letter_F.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_F.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_F.Location = new System.Drawing.Point(311, 123);
            this.vistaButton_Letter_F.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_F.Name = "vistaButton_Letter_F";
            this.vistaButton_Letter_F.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_F.TabIndex = 173;
            this.vistaButton_Letter_F.TabStop = false;
            this.vistaButton_Letter_F.Text = "F";
            this.vistaButton_Letter_F.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_F.TextCustom.Text = null;
            this.vistaButton_Letter_F.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_F.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_K
            // 
            this.vistaButton_Letter_K.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_K.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_K.Location = new System.Drawing.Point(555, 123);
            this.vistaButton_Letter_K.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_K.Name = "vistaButton_Letter_K";
            this.vistaButton_Letter_K.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_K.TabIndex = 177;
            this.vistaButton_Letter_K.TabStop = false;
            this.vistaButton_Letter_K.Text = "K";
            this.vistaButton_Letter_K.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_K.TextCustom.Text = null;
            this.vistaButton_Letter_K.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_K.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton43
            // 
            this.vistaButton43.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton43.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton43.Location = new System.Drawing.Point(494, 245);
            this.vistaButton43.LookAndFeel.PreventFocus = true;
            this.vistaButton43.Name = "vistaButton43";
            this.vistaButton43.Size = new System.Drawing.Size(60, 60);
            this.vistaButton43.TabIndex = 153;
            this.vistaButton43.TabStop = false;
            this.vistaButton43.Text = ",";
            this.vistaButton43.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton43.TextCustom.Text = null;
            this.vistaButton43.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton43.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_D
            // 
            this.vistaButton_Letter_D.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_D.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_D.Location = new System.Drawing.Point(250, 123);
            this.vistaButton_Letter_D.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_D.Name = "vistaButton_Letter_D";
            this.vistaButton_Letter_D.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_D.TabIndex = 172;
            this.vistaButton_Letter_D.TabStop = false;
            this.vistaButton_Letter_D.Text = "D";
            this.vistaButton_Letter_D.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_D.TextCustom.Text = null;
            this.vistaButton_Letter_D.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_D.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_M
            // 
            this.vistaButton_Letter_M.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_M.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_M.Location = new System.Drawing.Point(526, 184);
            this.vistaButton_Letter_M.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_M.Name = "vistaButton_Letter_M";
            this.vistaButton_Letter_M.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_M.TabIndex = 185;
            this.vistaButton_Letter_M.TabStop = false;
            this.vistaButton_Letter_M.Text = "M";
            this.vistaButton_Letter_M.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_M.TextCustom.Text = null;
            this.vistaButton_Letter_M.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_M.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_S
            // 
            this.vistaButton_Letter_S.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_S.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_S.Location = new System.Drawing.Point(189, 123);
            this.vistaButton_Letter_S.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_S.Name = "vistaButton_Letter_S";
            this.vistaButton_Letter_S.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_S.TabIndex = 170;
            this.vistaButton_Letter_S.TabStop = false;
            this.vistaButton_Letter_S.Text = "S";
            this.vistaButton_Letter_S.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_S.TextCustom.Text = null;
            this.vistaButton_Letter_S.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_S.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_I
            // 
            this.vistaButton_Letter_I.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_I.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_I.Location = new System.Drawing.Point(526, 62);
            this.vistaButton_Letter_I.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_I.Name = "vistaButton_Letter_I";
            this.vistaButton_Letter_I.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_I.TabIndex = 166;
            this.vistaButton_Letter_I.TabStop = false;
            this.vistaButton_Letter_I.Text = "I";
            this.vistaButton_Letter_I.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_I.TextCustom.Text = null;
            this.vistaButton_Letter_I.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_I.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Tab
            // 
            this.vistaButton_Tab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Tab.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Tab.Location = new System.Drawing.Point(0, 62);
            this.vistaButton_Tab.LookAndFeel.PreventFocus = true;
            this.vistaButton_Tab.Name = "vistaButton_Tab";
            this.vistaButton_Tab.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vistaButton_Tab.Size = new System.Drawing.Size(98, 60);
            this.vistaButton_Tab.TabIndex = 136;
            this.vistaButton_Tab.TabStop = false;
            this.vistaButton_Tab.Tag = "tab";
            this.vistaButton_Tab.Text = "Tab";
            this.vistaButton_Tab.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Tab.TextCustom.Text = null;
            this.vistaButton_Tab.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Tab.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_A
            // 
            this.vistaButton_Letter_A.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_A.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_A.Location = new System.Drawing.Point(128, 123);
            this.vistaButton_Letter_A.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_A.Name = "vistaButton_Letter_A";
            this.vistaButton_Letter_A.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_A.TabIndex = 169;
            this.vistaButton_Letter_A.TabStop = false;
            this.vistaButton_Letter_A.Text = "A";
            this.vistaButton_Letter_A.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_A.TextCustom.Text = null;
            this.vistaButton_Letter_A.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_A.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Letter_Z
            // 
            this.vistaButton_Letter_Z.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_Z.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_Z.Location = new System.Drawing.Point(160, 184);
            this.vistaButton_Letter_Z.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_Z.Name = "vistaButton_Letter_Z";
            this.vistaButton_Letter_Z.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_Z.TabIndex = 179;
            this.vistaButton_Letter_Z.TabStop = false;
            this.vistaButton_Letter_Z.Text = "Z";
            this.vistaButton_Letter_Z.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_Z.TextCustom.Text = null;
            this.vistaButton_Letter_Z.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_Z.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_CapsLock
            // 
            this.vistaButton_CapsLock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_CapsLock.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_CapsLock.Location = new System.Drawing.Point(0, 123);
            this.vistaButton_CapsLock.LookAndFeel.PreventFocus = true;
            this.vistaButton_CapsLock.Name = "vistaButton_CapsLock";
            this.vistaButton_CapsLock.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.vistaButton_CapsLock.Size = new System.Drawing.Size(127, 60);
            this.vistaButton_CapsLock.TabIndex = 139;
            this.vistaButton_CapsLock.TabStop = false;
            this.vistaButton_CapsLock.Text = "Caps";
            this.vistaButton_CapsLock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vistaButton_CapsLock.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_CapsLock.TextCustom.Text = null;
            this.vistaButton_CapsLock.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_CapsLock.Click += new System.EventHandler(this.vistaButton_CapsLock_Click);
            // 
            // vistaButton_Letter_L
            // 
            this.vistaButton_Letter_L.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_L.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_L.Location = new System.Drawing.Point(616, 123);
            this.vistaButton_Letter_L.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_L.Name = "vistaButton_Letter_L";
            this.vistaButton_Letter_L.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_L.TabIndex = 178;
            this.vistaButton_Letter_L.TabStop = false;
            this.vistaButton_Letter_L.Text = "L";
            this.vistaButton_Letter_L.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_L.TextCustom.Text = null;
            this.vistaButton_Letter_L.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_L.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Right
            // 
            this.vistaButton_Right.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Right.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_Right.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_Right.Location = new System.Drawing.Point(738, 245);
            this.vistaButton_Right.LookAndFeel.PreventFocus = true;
            this.vistaButton_Right.Name = "vistaButton_Right";
            this.vistaButton_Right.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Right.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton_Right.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.arrow_right.svg";
            this.vistaButton_Right.TabIndex = 161;
            this.vistaButton_Right.TabStop = false;
            this.vistaButton_Right.Tag = "right";
            this.vistaButton_Right.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Right.TextCustom.Text = null;
            this.vistaButton_Right.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Right.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Shift
            // 
            this.vistaButton_Shift.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Shift.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Shift.Location = new System.Drawing.Point(0, 184);
            this.vistaButton_Shift.LookAndFeel.PreventFocus = true;
            this.vistaButton_Shift.Name = "vistaButton_Shift";
            this.vistaButton_Shift.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.vistaButton_Shift.Size = new System.Drawing.Size(159, 60);
            this.vistaButton_Shift.TabIndex = 141;
            this.vistaButton_Shift.TabStop = false;
            this.vistaButton_Shift.Text = "Shift";
            this.vistaButton_Shift.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vistaButton_Shift.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Shift.TextCustom.Text = null;
            this.vistaButton_Shift.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Shift.Click += new System.EventHandler(this.vistaButton_Shift_Click);
            // 
            // vistaButton_Letter_O
            // 
            this.vistaButton_Letter_O.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Letter_O.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Letter_O.Location = new System.Drawing.Point(587, 62);
            this.vistaButton_Letter_O.LookAndFeel.PreventFocus = true;
            this.vistaButton_Letter_O.Name = "vistaButton_Letter_O";
            this.vistaButton_Letter_O.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Letter_O.TabIndex = 167;
            this.vistaButton_Letter_O.TabStop = false;
            this.vistaButton_Letter_O.Text = "O";
            this.vistaButton_Letter_O.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Letter_O.TextCustom.Text = null;
            this.vistaButton_Letter_O.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Letter_O.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Down
            // 
            this.vistaButton_Down.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Down.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_Down.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_Down.Location = new System.Drawing.Point(677, 245);
            this.vistaButton_Down.LookAndFeel.PreventFocus = true;
            this.vistaButton_Down.Name = "vistaButton_Down";
            this.vistaButton_Down.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Down.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton_Down.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.arrow_down.svg";
            this.vistaButton_Down.TabIndex = 159;
            this.vistaButton_Down.TabStop = false;
            this.vistaButton_Down.Tag = "down";
            this.vistaButton_Down.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Down.TextCustom.Text = null;
            this.vistaButton_Down.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Down.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Left
            // 
            this.vistaButton_Left.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Left.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_Left.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_Left.Location = new System.Drawing.Point(616, 245);
            this.vistaButton_Left.LookAndFeel.PreventFocus = true;
            this.vistaButton_Left.Name = "vistaButton_Left";
            this.vistaButton_Left.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Left.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton_Left.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.arrow_left.svg";
            this.vistaButton_Left.TabIndex = 156;
            this.vistaButton_Left.TabStop = false;
            this.vistaButton_Left.Tag = "left";
            this.vistaButton_Left.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Left.TextCustom.Text = null;
            this.vistaButton_Left.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Left.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_Ctrl
            // 
            this.vistaButton_Ctrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Ctrl.Font = new System.Drawing.Font("Arial", 20F);
            this.vistaButton_Ctrl.Location = new System.Drawing.Point(0, 245);
            this.vistaButton_Ctrl.LookAndFeel.PreventFocus = true;
            this.vistaButton_Ctrl.Name = "vistaButton_Ctrl";
            this.vistaButton_Ctrl.Size = new System.Drawing.Size(99, 60);
            this.vistaButton_Ctrl.TabIndex = 151;
            this.vistaButton_Ctrl.TabStop = false;
            this.vistaButton_Ctrl.Text = "Ctrl";
            this.vistaButton_Ctrl.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Ctrl.TextCustom.Text = null;
            this.vistaButton_Ctrl.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Ctrl.Click += new System.EventHandler(this.vistaButton_Ctrl_Click);
            // 
            // vistaButton_Up
            // 
            this.vistaButton_Up.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_Up.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_Up.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_Up.Location = new System.Drawing.Point(677, 184);
            this.vistaButton_Up.LookAndFeel.PreventFocus = true;
            this.vistaButton_Up.Name = "vistaButton_Up";
            this.vistaButton_Up.Size = new System.Drawing.Size(60, 60);
            this.vistaButton_Up.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton_Up.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.arrow_up.svg";
            this.vistaButton_Up.TabIndex = 157;
            this.vistaButton_Up.TabStop = false;
            this.vistaButton_Up.Tag = "up";
            this.vistaButton_Up.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_Up.TextCustom.Text = null;
            this.vistaButton_Up.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_Up.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_EnterMare
            // 
            this.vistaButton_EnterMare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_EnterMare.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_EnterMare.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton_EnterMare.Location = new System.Drawing.Point(677, 62);
            this.vistaButton_EnterMare.LookAndFeel.PreventFocus = true;
            this.vistaButton_EnterMare.Name = "vistaButton_EnterMare";
            this.vistaButton_EnterMare.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.vistaButton_EnterMare.Size = new System.Drawing.Size(120, 121);
            this.vistaButton_EnterMare.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.enter.svg";
            this.vistaButton_EnterMare.TabIndex = 140;
            this.vistaButton_EnterMare.TabStop = false;
            this.vistaButton_EnterMare.Text = "";
            this.vistaButton_EnterMare.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_EnterMare.TextCustom.Text = null;
            this.vistaButton_EnterMare.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_EnterMare.Click += new System.EventHandler(this.vistaButton_EnterMare_Click);
            // 
            // vistaButton_BackSpace
            // 
            this.vistaButton_BackSpace.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_BackSpace.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_BackSpace.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_BackSpace.Location = new System.Drawing.Point(733, 1);
            this.vistaButton_BackSpace.LookAndFeel.PreventFocus = true;
            this.vistaButton_BackSpace.Name = "vistaButton_BackSpace";
            this.vistaButton_BackSpace.Size = new System.Drawing.Size(64, 60);
            this.vistaButton_BackSpace.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton_BackSpace.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.delete_one_char.svg";
            this.vistaButton_BackSpace.TabIndex = 138;
            this.vistaButton_BackSpace.TabStop = false;
            this.vistaButton_BackSpace.Tag = "back";
            this.vistaButton_BackSpace.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_BackSpace.TextCustom.Text = null;
            this.vistaButton_BackSpace.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton_BackSpace.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // btn_KeyboardLayout
            // 
            this.btn_KeyboardLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_KeyboardLayout.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_KeyboardLayout.Location = new System.Drawing.Point(0, 0);
            this.btn_KeyboardLayout.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_KeyboardLayout.LookAndFeel.DrawButtonColor = false;
            this.btn_KeyboardLayout.LookAndFeel.PreventFocus = true;
            this.btn_KeyboardLayout.Margin = new System.Windows.Forms.Padding(0);
            this.btn_KeyboardLayout.Name = "btn_KeyboardLayout";
            this.btn_KeyboardLayout.Size = new System.Drawing.Size(32, 32);
            this.btn_KeyboardLayout.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_KeyboardLayout.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG._7_1_Toolbar_Keyboard.svg";
            this.btn_KeyboardLayout.TabIndex = 204;
            this.btn_KeyboardLayout.TabStop = false;
            this.btn_KeyboardLayout.Text = "";
            this.btn_KeyboardLayout.Click += new System.EventHandler(this.btn_KeyboardLayout_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Close.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Close.Location = new System.Drawing.Point(43, 0);
            this.btn_Close.LookAndFeel.DrawBorder = ControlLibrary2015.Buttons.EDrawBorder.False;
            this.btn_Close.LookAndFeel.DrawButtonColor = false;
            this.btn_Close.LookAndFeel.HoverColor = System.Drawing.Color.Red;
            this.btn_Close.LookAndFeel.PreventFocus = true;
            this.btn_Close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(32, 32);
            this.btn_Close.SVGImage.FillColor = System.Drawing.Color.Gray;
            this.btn_Close.SVGImage.ImageSize = new System.Drawing.Size(12, 12);
            this.btn_Close.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.fa_xmark.svg";
            this.btn_Close.TabIndex = 203;
            this.btn_Close.TabStop = false;
            this.btn_Close.Text = "";
            this.btn_Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_Close.Click += new System.EventHandler(this.toolStripButton_Close_Click);
            this.btn_Close.MouseEnter += new System.EventHandler(this.btn_Close_MouseEnter);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            // 
            // panel_NumericKeyboard
            // 
            this.panel_NumericKeyboard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton_DeleteAll);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton2);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton11);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton50);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton12);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton13);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton_EnterMic);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton14);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton15);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton47);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton10);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton35);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton46);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton45);
            this.panel_NumericKeyboard.Controls.Add(this.vistaButton1);
            this.panel_NumericKeyboard.Location = new System.Drawing.Point(0, 30);
            this.panel_NumericKeyboard.Name = "panel_NumericKeyboard";
            this.panel_NumericKeyboard.PreventFocus = true;
            this.panel_NumericKeyboard.Size = new System.Drawing.Size(288, 243);
            this.panel_NumericKeyboard.TabIndex = 202;
            this.panel_NumericKeyboard.Visible = false;
            // 
            // vistaButton_DeleteAll
            // 
            this.vistaButton_DeleteAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_DeleteAll.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton_DeleteAll.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_DeleteAll.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton_DeleteAll.Location = new System.Drawing.Point(213, 0);
            this.vistaButton_DeleteAll.LookAndFeel.PreventFocus = true;
            this.vistaButton_DeleteAll.Name = "vistaButton_DeleteAll";
            this.vistaButton_DeleteAll.Size = new System.Drawing.Size(75, 60);
            this.vistaButton_DeleteAll.SVGImage.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButton_DeleteAll.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.C_letter.svg";
            this.vistaButton_DeleteAll.TabIndex = 203;
            this.vistaButton_DeleteAll.TabStop = false;
            this.vistaButton_DeleteAll.Tag = "back";
            this.vistaButton_DeleteAll.Text = "";
            this.vistaButton_DeleteAll.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_DeleteAll.TextCustom.Text = null;
            this.vistaButton_DeleteAll.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton_DeleteAll.TextGlow.OutLinePenWidth = 4F;
            this.toolTip1.SetToolTip(this.vistaButton_DeleteAll, "Sterge textul");
            this.vistaButton_DeleteAll.Click += new System.EventHandler(this.vistaButton_DeleteAll_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton2.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton2.Location = new System.Drawing.Point(71, 183);
            this.vistaButton2.LookAndFeel.PreventFocus = true;
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(70, 60);
            this.vistaButton2.TabIndex = 202;
            this.vistaButton2.TabStop = false;
            this.vistaButton2.Text = "-";
            this.vistaButton2.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton2.TextCustom.Text = null;
            this.vistaButton2.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton2.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton11
            // 
            this.vistaButton11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton11.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton11.Location = new System.Drawing.Point(0, 0);
            this.vistaButton11.LookAndFeel.PreventFocus = true;
            this.vistaButton11.Name = "vistaButton11";
            this.vistaButton11.Size = new System.Drawing.Size(70, 60);
            this.vistaButton11.TabIndex = 194;
            this.vistaButton11.TabStop = false;
            this.vistaButton11.Text = "7";
            this.vistaButton11.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton11.TextCustom.Text = null;
            this.vistaButton11.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton11.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton11.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton50
            // 
            this.vistaButton50.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton50.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton50.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton50.Location = new System.Drawing.Point(213, 61);
            this.vistaButton50.LookAndFeel.PreventFocus = true;
            this.vistaButton50.Name = "vistaButton50";
            this.vistaButton50.Size = new System.Drawing.Size(75, 60);
            this.vistaButton50.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButton50.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.delete_one_char.svg";
            this.vistaButton50.TabIndex = 201;
            this.vistaButton50.TabStop = false;
            this.vistaButton50.Tag = "back";
            this.vistaButton50.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton50.TextCustom.Text = null;
            this.vistaButton50.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton50.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton50.TextGlow.UseTextGlow = true;
            this.vistaButton50.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton12
            // 
            this.vistaButton12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton12.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton12.Location = new System.Drawing.Point(0, 61);
            this.vistaButton12.LookAndFeel.PreventFocus = true;
            this.vistaButton12.Name = "vistaButton12";
            this.vistaButton12.Size = new System.Drawing.Size(70, 60);
            this.vistaButton12.TabIndex = 192;
            this.vistaButton12.TabStop = false;
            this.vistaButton12.Text = "4";
            this.vistaButton12.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton12.TextCustom.Text = null;
            this.vistaButton12.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton12.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton12.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton13
            // 
            this.vistaButton13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton13.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton13.Location = new System.Drawing.Point(0, 183);
            this.vistaButton13.LookAndFeel.PreventFocus = true;
            this.vistaButton13.Name = "vistaButton13";
            this.vistaButton13.Size = new System.Drawing.Size(70, 60);
            this.vistaButton13.TabIndex = 188;
            this.vistaButton13.TabStop = false;
            this.vistaButton13.Text = "0";
            this.vistaButton13.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton13.TextCustom.Text = null;
            this.vistaButton13.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton13.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton13.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton_EnterMic
            // 
            this.vistaButton_EnterMic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_EnterMic.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_EnterMic.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_EnterMic.ImageSize = new System.Drawing.Size(0, 0);
            this.vistaButton_EnterMic.Location = new System.Drawing.Point(213, 122);
            this.vistaButton_EnterMic.LookAndFeel.PreventFocus = true;
            this.vistaButton_EnterMic.Name = "vistaButton_EnterMic";
            this.vistaButton_EnterMic.Size = new System.Drawing.Size(75, 121);
            this.vistaButton_EnterMic.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.enter.svg";
            this.vistaButton_EnterMic.TabIndex = 199;
            this.vistaButton_EnterMic.TabStop = false;
            this.vistaButton_EnterMic.Text = "";
            this.vistaButton_EnterMic.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_EnterMic.TextCustom.Text = null;
            this.vistaButton_EnterMic.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton_EnterMic.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton_EnterMic.Click += new System.EventHandler(this.vistaButton_EnterMic_Click);
            // 
            // vistaButton14
            // 
            this.vistaButton14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton14.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton14.Location = new System.Drawing.Point(71, 61);
            this.vistaButton14.LookAndFeel.PreventFocus = true;
            this.vistaButton14.Name = "vistaButton14";
            this.vistaButton14.Size = new System.Drawing.Size(70, 60);
            this.vistaButton14.TabIndex = 197;
            this.vistaButton14.TabStop = false;
            this.vistaButton14.Text = "5";
            this.vistaButton14.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton14.TextCustom.Text = null;
            this.vistaButton14.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton14.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton14.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton15
            // 
            this.vistaButton15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton15.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton15.Location = new System.Drawing.Point(142, 61);
            this.vistaButton15.LookAndFeel.PreventFocus = true;
            this.vistaButton15.Name = "vistaButton15";
            this.vistaButton15.Size = new System.Drawing.Size(70, 60);
            this.vistaButton15.TabIndex = 193;
            this.vistaButton15.TabStop = false;
            this.vistaButton15.Text = "6";
            this.vistaButton15.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton15.TextCustom.Text = null;
            this.vistaButton15.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton15.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton15.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton47
            // 
            this.vistaButton47.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton47.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton47.Location = new System.Drawing.Point(142, 183);
            this.vistaButton47.LookAndFeel.PreventFocus = true;
            this.vistaButton47.Name = "vistaButton47";
            this.vistaButton47.Size = new System.Drawing.Size(70, 60);
            this.vistaButton47.TabIndex = 198;
            this.vistaButton47.TabStop = false;
            this.vistaButton47.Text = ".";
            this.vistaButton47.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton47.TextCustom.Text = null;
            this.vistaButton47.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton47.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton47.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton10
            // 
            this.vistaButton10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton10.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton10.Location = new System.Drawing.Point(71, 0);
            this.vistaButton10.LookAndFeel.PreventFocus = true;
            this.vistaButton10.Name = "vistaButton10";
            this.vistaButton10.Size = new System.Drawing.Size(70, 60);
            this.vistaButton10.TabIndex = 195;
            this.vistaButton10.TabStop = false;
            this.vistaButton10.Text = "8";
            this.vistaButton10.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton10.TextCustom.Text = null;
            this.vistaButton10.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton10.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton10.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton35
            // 
            this.vistaButton35.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton35.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton35.Location = new System.Drawing.Point(142, 0);
            this.vistaButton35.LookAndFeel.PreventFocus = true;
            this.vistaButton35.Name = "vistaButton35";
            this.vistaButton35.Size = new System.Drawing.Size(70, 60);
            this.vistaButton35.TabIndex = 196;
            this.vistaButton35.TabStop = false;
            this.vistaButton35.Text = "9";
            this.vistaButton35.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton35.TextCustom.Text = null;
            this.vistaButton35.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton35.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton35.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton46
            // 
            this.vistaButton46.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton46.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton46.Location = new System.Drawing.Point(142, 122);
            this.vistaButton46.LookAndFeel.PreventFocus = true;
            this.vistaButton46.Name = "vistaButton46";
            this.vistaButton46.Size = new System.Drawing.Size(70, 60);
            this.vistaButton46.TabIndex = 191;
            this.vistaButton46.TabStop = false;
            this.vistaButton46.Text = "3";
            this.vistaButton46.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton46.TextCustom.Text = null;
            this.vistaButton46.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton46.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton46.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton45
            // 
            this.vistaButton45.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton45.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton45.Location = new System.Drawing.Point(71, 122);
            this.vistaButton45.LookAndFeel.PreventFocus = true;
            this.vistaButton45.Name = "vistaButton45";
            this.vistaButton45.Size = new System.Drawing.Size(70, 60);
            this.vistaButton45.TabIndex = 190;
            this.vistaButton45.TabStop = false;
            this.vistaButton45.Text = "2";
            this.vistaButton45.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton45.TextCustom.Text = null;
            this.vistaButton45.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton45.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton45.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton1
            // 
            this.vistaButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton1.Font = new System.Drawing.Font("Arial", 25F);
            this.vistaButton1.Location = new System.Drawing.Point(0, 122);
            this.vistaButton1.LookAndFeel.PreventFocus = true;
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(70, 60);
            this.vistaButton1.TabIndex = 189;
            this.vistaButton1.TabStop = false;
            this.vistaButton1.Text = "1";
            this.vistaButton1.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton1.TextCustom.Text = null;
            this.vistaButton1.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton1.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButtonEnter
            // 
            this.vistaButtonEnter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButtonEnter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButtonEnter.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonEnter.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButtonEnter.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButtonEnter.Location = new System.Drawing.Point(258, 172);
            this.vistaButtonEnter.LookAndFeel.PreventFocus = true;
            this.vistaButtonEnter.Margin = new System.Windows.Forms.Padding(0);
            this.vistaButtonEnter.Name = "vistaButtonEnter";
            this.tableLayoutPanel_Keyboard.SetRowSpan(this.vistaButtonEnter, 2);
            this.vistaButtonEnter.Size = new System.Drawing.Size(89, 172);
            this.vistaButtonEnter.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.enter.svg";
            this.vistaButtonEnter.TabIndex = 45;
            this.vistaButtonEnter.TabStop = false;
            this.vistaButtonEnter.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButtonEnter.Click += new System.EventHandler(this.vistaButton_EnterMic_Click);
            // 
            // vistaButtonBackspace
            // 
            this.vistaButtonBackspace.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButtonBackspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButtonBackspace.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonBackspace.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButtonBackspace.Location = new System.Drawing.Point(258, 86);
            this.vistaButtonBackspace.LookAndFeel.PreventFocus = true;
            this.vistaButtonBackspace.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButtonBackspace.Name = "vistaButtonBackspace";
            this.vistaButtonBackspace.Size = new System.Drawing.Size(89, 85);
            this.vistaButtonBackspace.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.vistaButtonBackspace.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.delete_one_char.svg";
            this.vistaButtonBackspace.TabIndex = 44;
            this.vistaButtonBackspace.TabStop = false;
            this.vistaButtonBackspace.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButtonBackspace.Click += new System.EventHandler(this.vistaButtonBackspace_Click);
            // 
            // vistaButtonDeleteAll
            // 
            this.vistaButtonDeleteAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButtonDeleteAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButtonDeleteAll.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonDeleteAll.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButtonDeleteAll.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButtonDeleteAll.Location = new System.Drawing.Point(258, 0);
            this.vistaButtonDeleteAll.LookAndFeel.PreventFocus = true;
            this.vistaButtonDeleteAll.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.vistaButtonDeleteAll.Name = "vistaButtonDeleteAll";
            this.vistaButtonDeleteAll.Size = new System.Drawing.Size(89, 85);
            this.vistaButtonDeleteAll.SVGImage.ImageSize = new System.Drawing.Size(42, 42);
            this.vistaButtonDeleteAll.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.C_letter.svg";
            this.vistaButtonDeleteAll.TabIndex = 43;
            this.vistaButtonDeleteAll.TabStop = false;
            this.vistaButtonDeleteAll.Text = "";
            this.vistaButtonDeleteAll.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButtonDeleteAll.Click += new System.EventHandler(this.vistaButton_DeleteAll_Click);
            // 
            // vistaButtonDot
            // 
            this.vistaButtonDot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButtonDot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButtonDot.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonDot.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButtonDot.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButtonDot.Location = new System.Drawing.Point(172, 258);
            this.vistaButtonDot.LookAndFeel.PreventFocus = true;
            this.vistaButtonDot.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButtonDot.Name = "vistaButtonDot";
            this.vistaButtonDot.Size = new System.Drawing.Size(85, 86);
            this.vistaButtonDot.TabIndex = 42;
            this.vistaButtonDot.TabStop = false;
            this.vistaButtonDot.Text = ".";
            this.vistaButtonDot.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButtonDot.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButtonMinus
            // 
            this.vistaButtonMinus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButtonMinus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButtonMinus.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButtonMinus.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButtonMinus.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButtonMinus.Location = new System.Drawing.Point(86, 258);
            this.vistaButtonMinus.LookAndFeel.PreventFocus = true;
            this.vistaButtonMinus.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButtonMinus.Name = "vistaButtonMinus";
            this.vistaButtonMinus.Size = new System.Drawing.Size(85, 86);
            this.vistaButtonMinus.TabIndex = 38;
            this.vistaButtonMinus.TabStop = false;
            this.vistaButtonMinus.Text = "-";
            this.vistaButtonMinus.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButtonMinus.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton9
            // 
            this.vistaButton9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton9.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton9.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton9.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton9.Location = new System.Drawing.Point(172, 172);
            this.vistaButton9.LookAndFeel.PreventFocus = true;
            this.vistaButton9.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton9.Name = "vistaButton9";
            this.vistaButton9.Size = new System.Drawing.Size(85, 85);
            this.vistaButton9.TabIndex = 36;
            this.vistaButton9.TabStop = false;
            this.vistaButton9.Text = "9";
            this.vistaButton9.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton9.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton9.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton8
            // 
            this.vistaButton8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton8.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton8.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton8.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton8.Location = new System.Drawing.Point(86, 172);
            this.vistaButton8.LookAndFeel.PreventFocus = true;
            this.vistaButton8.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton8.Name = "vistaButton8";
            this.vistaButton8.Size = new System.Drawing.Size(85, 85);
            this.vistaButton8.TabIndex = 35;
            this.vistaButton8.TabStop = false;
            this.vistaButton8.Text = "8";
            this.vistaButton8.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton8.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton8.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton7
            // 
            this.vistaButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton7.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton7.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton7.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton7.Location = new System.Drawing.Point(0, 172);
            this.vistaButton7.LookAndFeel.PreventFocus = true;
            this.vistaButton7.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton7.Name = "vistaButton7";
            this.vistaButton7.Size = new System.Drawing.Size(85, 85);
            this.vistaButton7.TabIndex = 34;
            this.vistaButton7.TabStop = false;
            this.vistaButton7.Text = "7";
            this.vistaButton7.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton7.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton7.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton6
            // 
            this.vistaButton6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton6.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton6.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton6.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton6.Location = new System.Drawing.Point(172, 86);
            this.vistaButton6.LookAndFeel.PreventFocus = true;
            this.vistaButton6.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton6.Name = "vistaButton6";
            this.vistaButton6.Size = new System.Drawing.Size(85, 85);
            this.vistaButton6.TabIndex = 33;
            this.vistaButton6.TabStop = false;
            this.vistaButton6.Text = "6";
            this.vistaButton6.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton6.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton6.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton5.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton5.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton5.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton5.Location = new System.Drawing.Point(86, 86);
            this.vistaButton5.LookAndFeel.PreventFocus = true;
            this.vistaButton5.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new System.Drawing.Size(85, 85);
            this.vistaButton5.TabIndex = 32;
            this.vistaButton5.TabStop = false;
            this.vistaButton5.Text = "5";
            this.vistaButton5.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton5.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton4.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton4.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton4.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton4.Location = new System.Drawing.Point(0, 86);
            this.vistaButton4.LookAndFeel.PreventFocus = true;
            this.vistaButton4.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new System.Drawing.Size(85, 85);
            this.vistaButton4.TabIndex = 31;
            this.vistaButton4.TabStop = false;
            this.vistaButton4.Text = "4";
            this.vistaButton4.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton4.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton3.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton3.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton3.Location = new System.Drawing.Point(172, 0);
            this.vistaButton3.LookAndFeel.PreventFocus = true;
            this.vistaButton3.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(85, 85);
            this.vistaButton3.TabIndex = 30;
            this.vistaButton3.TabStop = false;
            this.vistaButton3.Text = "3";
            this.vistaButton3.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton0
            // 
            this.vistaButton0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton0.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton0.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton0.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton0.Location = new System.Drawing.Point(0, 258);
            this.vistaButton0.LookAndFeel.PreventFocus = true;
            this.vistaButton0.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.vistaButton0.Name = "vistaButton0";
            this.vistaButton0.Size = new System.Drawing.Size(85, 86);
            this.vistaButton0.TabIndex = 37;
            this.vistaButton0.TabStop = false;
            this.vistaButton0.Text = "0";
            this.vistaButton0.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton0.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton0.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton16
            // 
            this.vistaButton16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton16.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton16.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton16.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton16.Location = new System.Drawing.Point(0, 0);
            this.vistaButton16.LookAndFeel.PreventFocus = true;
            this.vistaButton16.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton16.Name = "vistaButton16";
            this.vistaButton16.Size = new System.Drawing.Size(85, 85);
            this.vistaButton16.TabIndex = 28;
            this.vistaButton16.TabStop = false;
            this.vistaButton16.Text = "1";
            this.vistaButton16.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton16.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton17
            // 
            this.vistaButton17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton17.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vistaButton17.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton17.ImageSize = new System.Drawing.Size(32, 32);
            this.vistaButton17.Location = new System.Drawing.Point(86, 0);
            this.vistaButton17.LookAndFeel.PreventFocus = true;
            this.vistaButton17.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.vistaButton17.Name = "vistaButton17";
            this.vistaButton17.Size = new System.Drawing.Size(85, 85);
            this.vistaButton17.TabIndex = 29;
            this.vistaButton17.TabStop = false;
            this.vistaButton17.Text = "2";
            this.vistaButton17.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton17.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.vistaButton17.Click += new System.EventHandler(this.vistaButtonNormalKeys_Click);
            // 
            // vistaButton55
            // 
            this.vistaButton55.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.vistaButton55.Location = new System.Drawing.Point(21, 1);
            this.vistaButton55.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.vistaButton55.LookAndFeel.ButtonColor = System.Drawing.Color.DimGray;
            this.vistaButton55.Name = "vistaButton55";
            this.vistaButton55.Size = new System.Drawing.Size(18, 45);
            this.vistaButton55.TabIndex = 142;
            this.vistaButton55.TabStop = false;
            this.vistaButton55.Text = "T";
            this.vistaButton55.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton55.TextCustom.Text = null;
            // 
            // vistaButton18
            // 
            this.vistaButton18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vistaButton18.Location = new System.Drawing.Point(1, 169);
            this.vistaButton18.LookAndFeel.BorderColor = System.Drawing.Color.Gray;
            this.vistaButton18.LookAndFeel.ButtonColor = System.Drawing.Color.DimGray;
            this.vistaButton18.Name = "vistaButton18";
            this.vistaButton18.Size = new System.Drawing.Size(16, 42);
            this.vistaButton18.TabIndex = 127;
            this.vistaButton18.TabStop = false;
            this.vistaButton18.Text = "Ctrl";
            this.vistaButton18.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton18.TextCustom.Text = null;
            // 
            // contextMenuStripEx_KeyboardLayout
            // 
            this.contextMenuStripEx_KeyboardLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_CuTastaturaNumerica,
            this.toolStripMenuItem_NumaiTastaturaNumerica});
            this.contextMenuStripEx_KeyboardLayout.Name = "contextMenuStripEx_KeyboardLayout";
            this.contextMenuStripEx_KeyboardLayout.Size = new System.Drawing.Size(221, 64);
            // 
            // toolStripMenuItem_CuTastaturaNumerica
            // 
            this.toolStripMenuItem_CuTastaturaNumerica.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_CuTastaturaNumerica.Image")));
            this.toolStripMenuItem_CuTastaturaNumerica.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem_CuTastaturaNumerica.Name = "toolStripMenuItem_CuTastaturaNumerica";
            this.toolStripMenuItem_CuTastaturaNumerica.Size = new System.Drawing.Size(220, 30);
            this.toolStripMenuItem_CuTastaturaNumerica.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.toolStripMenuItem_CuTastaturaNumerica.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG._7_1_Toolbar_Keyboard.svg";
            this.toolStripMenuItem_CuTastaturaNumerica.Text = "Tastatura completa";
            this.toolStripMenuItem_CuTastaturaNumerica.Click += new System.EventHandler(this.toolStripMenuItem_CuTastaturaNumerica_Click);
            // 
            // toolStripMenuItem_NumaiTastaturaNumerica
            // 
            this.toolStripMenuItem_NumaiTastaturaNumerica.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem_NumaiTastaturaNumerica.Name = "toolStripMenuItem_NumaiTastaturaNumerica";
            this.toolStripMenuItem_NumaiTastaturaNumerica.Size = new System.Drawing.Size(220, 30);
            this.toolStripMenuItem_NumaiTastaturaNumerica.SVGImage.ImageSize = new System.Drawing.Size(24, 24);
            this.toolStripMenuItem_NumaiTastaturaNumerica.Text = "Numai tastatura numerica";
            this.toolStripMenuItem_NumaiTastaturaNumerica.Click += new System.EventHandler(this.toolStripMenuItem_NumaiTastaturaNumerica_Click);
            // 
            // Form_VirtualKeyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 453);
            this.ControlBox = false;
            this.Controls.Add(this.btn_DefaultValues);
            this.Controls.Add(this.panel_AlfanumericKeyboard);
            this.Controls.Add(this.panel_Title);
            this.Controls.Add(this.panel_NumericKeyboard);
            this.Controls.Add(this.panel_NewNumericKeyboard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_VirtualKeyboard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.Form_VirtualKeyboard_Activated);
            this.Load += new System.EventHandler(this.Form_VirtualKeyboard_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_VirtualKeyboard_MouseDown);
            this.panel_NewNumericKeyboard.ResumeLayout(false);
            this.tableLayoutPanel_Keyboard.ResumeLayout(false);
            this.panel_Title.ResumeLayout(false);
            this.panel_Title.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Icon)).EndInit();
            this.panel_AlfanumericKeyboard.ResumeLayout(false);
            this.panel_Digits.ResumeLayout(false);
            this.panel_NumericKeyboard.ResumeLayout(false);
            this.contextMenuStripEx_KeyboardLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private ControlLibrary2015.Buttons.VistaButton vistaButton55;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Escape;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_1;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Space;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_8;
        private ControlLibrary2015.Buttons.VistaButton vistaButton44;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_7;
        private ControlLibrary2015.Buttons.VistaButton vistaButton43;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_4;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_0;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_5;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Tab;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_6;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_CapsLock;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Right;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Shift;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Down;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Left;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Ctrl;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Up;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_BackSpace;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_9;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_EnterMare;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_2;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_P;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_3;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_O;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Alt;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_L;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_Z;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_A;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_I;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_S;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_M;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_D;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_K;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_F;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_U;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_G;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_Y;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_H;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_T;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_J;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_R;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_X;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_E;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_C;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_W;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_V;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_Q;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_B;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Letter_N;
        private ControlLibrary2015.Panels.PanelEx panel_AlfanumericKeyboard;
        private ControlLibrary2015.Buttons.VistaButton vistaButton18;
        private ControlLibrary2015.Buttons.VistaButton vistaButton1;
        private ControlLibrary2015.Buttons.VistaButton vistaButton45;
        private ControlLibrary2015.Buttons.VistaButton vistaButton46;
        private ControlLibrary2015.Buttons.VistaButton vistaButton35;
        private ControlLibrary2015.Buttons.VistaButton vistaButton10;
        private ControlLibrary2015.Buttons.VistaButton vistaButton47;
        private ControlLibrary2015.Buttons.VistaButton vistaButton15;
        private ControlLibrary2015.Buttons.VistaButton vistaButton14;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_EnterMic;
        private ControlLibrary2015.Buttons.VistaButton vistaButton13;
        private ControlLibrary2015.Buttons.VistaButton vistaButton12;
        private ControlLibrary2015.Buttons.VistaButton vistaButton50;
        private ControlLibrary2015.Buttons.VistaButton vistaButton11;
        private ControlLibrary2015.Panels.PanelEx panel_NumericKeyboard;
        private ControlLibrary2015.Buttons.VistaButton btn_DefaultValues;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_Digit_Minus;
        private ControlLibrary2015.Buttons.VistaButton vistaButton2;
        private ControlLibrary2015.Buttons.VistaButton btn_Close;
        private ControlLibrary2015.Menus.ContextMenuStripEx contextMenuStripEx_KeyboardLayout;
        private ControlLibrary2015.Menus.ToolStripMenuItemCustomText toolStripMenuItem_CuTastaturaNumerica;
        private ControlLibrary2015.Menus.ToolStripMenuItemCustomText toolStripMenuItem_NumaiTastaturaNumerica;
        public ControlLibrary2015.Buttons.VistaButton btn_KeyboardLayout;
        private ControlLibrary2015.Buttons.VistaButton vistaButton_DeleteAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel_Digits;
        private System.Windows.Forms.Panel panel_NewNumericKeyboard;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Keyboard;
        private ControlLibrary2015.Buttons.VistaButton vistaButtonEnter;
        private ControlLibrary2015.Buttons.VistaButton vistaButtonBackspace;
        private ControlLibrary2015.Buttons.VistaButton vistaButtonDeleteAll;
        private ControlLibrary2015.Buttons.VistaButton vistaButtonDot;
        private ControlLibrary2015.Buttons.VistaButton vistaButtonMinus;
        private ControlLibrary2015.Buttons.VistaButton vistaButton9;
        private ControlLibrary2015.Buttons.VistaButton vistaButton8;
        private ControlLibrary2015.Buttons.VistaButton vistaButton7;
        private ControlLibrary2015.Buttons.VistaButton vistaButton6;
        private ControlLibrary2015.Buttons.VistaButton vistaButton5;
        private ControlLibrary2015.Buttons.VistaButton vistaButton4;
        private ControlLibrary2015.Buttons.VistaButton vistaButton3;
        private ControlLibrary2015.Buttons.VistaButton vistaButton0;
        private ControlLibrary2015.Buttons.VistaButton vistaButton16;
        private ControlLibrary2015.Buttons.VistaButton vistaButton17;
        private System.Windows.Forms.Panel panel_Title;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox btn_Icon;
        private System.Windows.Forms.Label label3;
    }
}
