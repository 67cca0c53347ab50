/*
 * User control with one maroon VistaButton anchored to its top-right corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.CrystalReports
{
    public class Section : UserControl
    {
        private ControlLibrary2015.Buttons.VistaButton vistaButton1;

        public Section()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.vistaButton1 = new ControlLibrary2015.Buttons.VistaButton();
            this.SuspendLayout();
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton1.Location = new System.Drawing.Point(407, 1);
            this.vistaButton1.LookAndFeel.ButtonColor = System.Drawing.Color.Maroon;
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(24, 24);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.Text = "vistaButton1";
            // 
            // Section
            // 
            this.Controls.Add(this.vistaButton1);
            this.Name = "Section";
            this.Size = new System.Drawing.Size(432, 152);
            this.ResumeLayout(false);
        }
    }
}
