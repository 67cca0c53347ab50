/*
 * A small white UserControl holding two anchored panels in the system control color. One is offset
 * one pixel down and the other one pixel right, so together they cover all of the surface except
 * the top-left pixel, and they resize with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    public class UserControl_BottomRightRectangle : UserControl
    {
        /// <summary>
        /// Designer component container; Dispose releases it when present.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;

        public UserControl_BottomRightRectangle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the panels are child controls and are
            // disposed by base.Dispose.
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
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Location = new System.Drawing.Point(0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(50, 44);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Location = new System.Drawing.Point(1, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(49, 45);
            this.panel2.TabIndex = 2;
            // 
            // UserControl_BottomRightRectangle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UserControl_BottomRightRectangle";
            this.Size = new System.Drawing.Size(50, 44);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
