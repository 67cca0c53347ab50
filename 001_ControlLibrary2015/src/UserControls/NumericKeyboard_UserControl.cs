/*
 * Builds a fixed numeric keypad of fifteen styled buttons inside a user control.
 * InitializeComponent creates each button, sets its look, text and position, and adds it to
 * Controls between SuspendLayout and ResumeLayout. Digit cells are 70 by 60 and step 71 and 61
 * pixels, giving x of 0, 71 or 142 and y of 0, 61, 122 or 183. A 75 pixel column at x 213 holds
 * clear-text, backspace and Enter. Enter is 121 pixels high and spans the last two rows.
 */
#region

using System.Windows.Forms;

#endregion

namespace ControlLibrary2015.UserControls
{
    /// <devdoc>
    ///    <para>Represents a util control.</para>
    /// </devdoc>
    public class NumericKeyboard_UserControl : UserControl
    {
        /// <devdoc>
        ///    <para>Required designer variable.</para>
        /// </devdoc>
        private System.ComponentModel.IContainer components = null;

        public NumericKeyboard_UserControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        /// <devdoc>
        ///    <para>Clean up any resources being used.</para>
        /// </devdoc>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vistaButton_DeleteAll = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton2 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton11 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton1 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton50 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton45 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton12 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton46 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton13 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton35 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton_EnterMic = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton10 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton14 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton47 = new ControlLibrary2015.Buttons.VistaButton();
            this.vistaButton15 = new ControlLibrary2015.Buttons.VistaButton();
            this.SuspendLayout();
            // 
            // vistaButton_DeleteAll
            // 
            this.vistaButton_DeleteAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_DeleteAll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.vistaButton_DeleteAll.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton_DeleteAll.Location = new System.Drawing.Point(213, 0);
            this.vistaButton_DeleteAll.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton_DeleteAll.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton_DeleteAll.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
            this.vistaButton_DeleteAll.LookAndFeel.PreventFocus = true;
            this.vistaButton_DeleteAll.Name = "vistaButton_DeleteAll";
            this.vistaButton_DeleteAll.Size = new System.Drawing.Size(75, 60);
            this.vistaButton_DeleteAll.TabIndex = 203;
            this.vistaButton_DeleteAll.TabStop = false;
            this.vistaButton_DeleteAll.Tag = "back";
            this.vistaButton_DeleteAll.Text = "Sterge textul";
            this.vistaButton_DeleteAll.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_DeleteAll.TextCustom.Text = null;
            this.vistaButton_DeleteAll.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton_DeleteAll.TextGlow.OutLinePenWidth = 4F;
            // 
            // vistaButton2
            // 
            this.vistaButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton2.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton2.Location = new System.Drawing.Point(71, 183);
            this.vistaButton2.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton2.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton2.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton11
            // 
            this.vistaButton11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton11.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton11.Location = new System.Drawing.Point(0, 0);
            this.vistaButton11.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton11.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton11.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton1
            // 
            this.vistaButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton1.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton1.Location = new System.Drawing.Point(0, 122);
            this.vistaButton1.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton1.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton1.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton50
            // 
            this.vistaButton50.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton50.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton50.Image = global::ControlLibrary2015.Properties.Resources.backspace;
            this.vistaButton50.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vistaButton50.ImageSize = new System.Drawing.Size(48, 48);
            this.vistaButton50.Location = new System.Drawing.Point(213, 61);
            this.vistaButton50.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton50.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton50.LookAndFeel.ButtonColor = System.Drawing.Color.PaleVioletRed;
            this.vistaButton50.LookAndFeel.HoverColor = System.Drawing.Color.HotPink;
            this.vistaButton50.LookAndFeel.PreventFocus = true;
            this.vistaButton50.Name = "vistaButton50";
            this.vistaButton50.Size = new System.Drawing.Size(75, 60);
            this.vistaButton50.TabIndex = 201;
            this.vistaButton50.TabStop = false;
            this.vistaButton50.Tag = "back";
            this.vistaButton50.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton50.TextCustom.Text = null;
            this.vistaButton50.TextGlow.OutLineColor = System.Drawing.Color.DeepSkyBlue;
            this.vistaButton50.TextGlow.OutLinePenWidth = 4F;
            this.vistaButton50.TextGlow.UseTextGlow = true;
            // 
            // vistaButton45
            // 
            this.vistaButton45.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton45.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton45.Location = new System.Drawing.Point(71, 122);
            this.vistaButton45.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton45.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton45.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton12
            // 
            this.vistaButton12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton12.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton12.Location = new System.Drawing.Point(0, 61);
            this.vistaButton12.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton12.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton12.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton46
            // 
            this.vistaButton46.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton46.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton46.Location = new System.Drawing.Point(142, 122);
            this.vistaButton46.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton46.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton46.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton13
            // 
            this.vistaButton13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton13.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton13.Location = new System.Drawing.Point(0, 183);
            this.vistaButton13.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton13.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton13.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton35
            // 
            this.vistaButton35.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton35.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton35.Location = new System.Drawing.Point(142, 0);
            this.vistaButton35.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton35.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton35.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton_EnterMic
            // 
            this.vistaButton_EnterMic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton_EnterMic.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.vistaButton_EnterMic.Location = new System.Drawing.Point(213, 122);
            this.vistaButton_EnterMic.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton_EnterMic.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton_EnterMic.LookAndFeel.ButtonColor = System.Drawing.Color.Green;
            this.vistaButton_EnterMic.LookAndFeel.HoverColor = System.Drawing.Color.DarkGreen;
            this.vistaButton_EnterMic.LookAndFeel.PreventFocus = true;
            this.vistaButton_EnterMic.Name = "vistaButton_EnterMic";
            this.vistaButton_EnterMic.Size = new System.Drawing.Size(75, 121);
            this.vistaButton_EnterMic.TabIndex = 199;
            this.vistaButton_EnterMic.TabStop = false;
            this.vistaButton_EnterMic.Text = "Enter";
            this.vistaButton_EnterMic.TextCustom.Font = new System.Drawing.Font("Arial", 8.25F);
            this.vistaButton_EnterMic.TextCustom.Text = null;
            this.vistaButton_EnterMic.TextGlow.OutLineColor = System.Drawing.Color.Black;
            this.vistaButton_EnterMic.TextGlow.OutLinePenWidth = 4F;
            // 
            // vistaButton10
            // 
            this.vistaButton10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton10.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton10.Location = new System.Drawing.Point(71, 0);
            this.vistaButton10.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton10.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton10.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton14
            // 
            this.vistaButton14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton14.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton14.Location = new System.Drawing.Point(71, 61);
            this.vistaButton14.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton14.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton14.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton47
            // 
            this.vistaButton47.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton47.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton47.Location = new System.Drawing.Point(142, 183);
            this.vistaButton47.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton47.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton47.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // vistaButton15
            // 
            this.vistaButton15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vistaButton15.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Bold);
            this.vistaButton15.Location = new System.Drawing.Point(142, 61);
            this.vistaButton15.LookAndFeel.BorderColor = System.Drawing.Color.SteelBlue;
            this.vistaButton15.LookAndFeel.BorderStyle = ControlLibrary2015.Buttons.BorderStyles.None;
            this.vistaButton15.LookAndFeel.ButtonColor = System.Drawing.Color.SteelBlue;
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
            // 
            // NumericKeyboard_UserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vistaButton_DeleteAll);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton11);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton50);
            this.Controls.Add(this.vistaButton45);
            this.Controls.Add(this.vistaButton12);
            this.Controls.Add(this.vistaButton46);
            this.Controls.Add(this.vistaButton13);
            this.Controls.Add(this.vistaButton35);
            this.Controls.Add(this.vistaButton_EnterMic);
            this.Controls.Add(this.vistaButton10);
            this.Controls.Add(this.vistaButton14);
            this.Controls.Add(this.vistaButton47);
            this.Controls.Add(this.vistaButton15);
            this.Name = "NumericKeyboard_UserControl";
            this.Size = new System.Drawing.Size(650, 552);
            this.ResumeLayout(false);

        }

        private Buttons.VistaButton vistaButton_DeleteAll;
        private Buttons.VistaButton vistaButton2;
        private Buttons.VistaButton vistaButton11;
        /// <summary>
        /// This is the image-only backspace key; it and vistaButton_DeleteAll are the two buttons
        /// tagged "back".
        /// </summary>
        private Buttons.VistaButton vistaButton50;
        private Buttons.VistaButton vistaButton12;
        private Buttons.VistaButton vistaButton13;
        private Buttons.VistaButton vistaButton_EnterMic;
        private Buttons.VistaButton vistaButton14;
        private Buttons.VistaButton vistaButton15;
        private Buttons.VistaButton vistaButton47;
        private Buttons.VistaButton vistaButton10;
        private Buttons.VistaButton vistaButton35;
        private Buttons.VistaButton vistaButton46;
        private Buttons.VistaButton vistaButton45;
        private Buttons.VistaButton vistaButton1;
    }
}
