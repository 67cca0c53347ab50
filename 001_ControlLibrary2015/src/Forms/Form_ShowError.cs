/*
 * Shows an error message with an icon, a caption and an optional details text that the Details
 * button expands or collapses. The constructor stores the values and the Load handler copies them
 * into the controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ControlLibrary2015.Forms
{
    public partial class Form_ShowError : Form
    {
        private bool _detailsVisible = false;
        private string _mesaj = string.Empty;
        private string _detalii = string.Empty;
        private string _caption = "Eroare!";
        private Icon _icon = SystemIcons.Information;


        public Form_ShowError(string mesaj, string detalii, string title, Icon icon)
        {
            InitializeComponent();
            //
            label_Message.Text = _mesaj;
            _mesaj = mesaj;
            _detalii = detalii;

            // An empty details string hides the Details button and makes its handler return early.
            if (_detalii == string.Empty) vistaButton_Details.Visible = false;
            richTextBox_Details.Text = _detalii;

            // A null or empty title keeps the default caption "Eroare!".
            if (!string.IsNullOrEmpty(title)) _caption = title;
            _icon = icon;
        }
        
        private void Form_ShowError_Load(object sender, EventArgs e)
        {
            // A null icon leaves the icon label without an image.
            if(_icon != null) label_Icon.Image = _icon.ToBitmap();
            label_Message.Text = _mesaj;
            richTextBox_Details.Text = _detalii;
            this.Text = _caption;
        }
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            if (_detalii == string.Empty) return;

            // Expanded, the form is 450 high with a 250-high details panel. Collapsing sets only
            // the form to 186, and the panel, anchored on all four sides, shrinks with it.
            _detailsVisible = !_detailsVisible;
            if (_detailsVisible)
            {
                this.Height = 450;
                panelEx2.Height = 250;
            }
            else this.Height = 186;
        }

        private void label_Message_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
