/*
 * Edits one Reper through a panel of controls. The constructor lists every ContentAlignment value
 * in the alignment box. RefreshDesignInterface copies the Reper's values into the controls and
 * enables the text, alignment, font and decimals controls according to the Reper's Allow flags.
 * Each control's handler writes its value back to the Reper and calls OnPropertyChanged, but only
 * when the new value differs from the stored one. That check keeps the reload itself from
 * reporting changes. The close button only hides the Reper's popup, since every edit has already
 * been written by then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.Font;

namespace ControlLibrary2015.CrystalReports
{
    /// <summary>
    /// Panoul de proprietati al unui reper, afisat in popup-ul lui
    /// </summary>
    public partial class ProprietatiReper : UserControl
    {
        /// <summary>
        /// Reper that the panel reads from and writes to. It is set once in the constructor and
        /// used by every handler.
        /// </summary>
        private Reper _reper;

        public ProprietatiReper(Reper reper)
        {
            InitializeComponent();
            _reper = reper;
            // The items are boxed ContentAlignment values, so setting SelectedItem to the Reper's
            // Alignment finds its item by value.
            foreach (ContentAlignment aliniere in Enum.GetValues(typeof(ContentAlignment)))
                comboBox_Aliniere.Items.Add(aliniere);
        }

        /// <summary>
        /// Incarca valorile reperului si activeaza doar ce permite reperul
        /// </summary>
        public void RefreshDesignInterface()
        {
            label_Descriere.Text = _reper.Descriere;
            textBoxEx_Text.Text = _reper.Text;
            // Setting SelectedItem raises SelectedIndexChanged. The handler then sees the same
            // value as the Reper and does nothing.
            comboBox_Aliniere.SelectedItem = _reper.Alignment;
            textBoxEx_Font.Text = FontExtensions.FontConverter.ToString(_reper.Font);
            textBoxEx_NumarZecimale.Text = _reper.NumarZecimale.ToString();
            textBoxEx_Latime.Text = _reper.Width.ToString();
            textBoxEx_Inaltime.Text = _reper.Height.ToString();
            // Setting Checked raises CheckedChanged when the state changes. The handler finds it
            // already equal to Supress and stops.
            chk_Afiseaza.Checked = _reper.Supress;
            // Only these four controls depend on the Allow flags. Width, height and the checkbox
            // are not enabled or disabled here.
            textBoxEx_Text.Enabled = _reper.AllowText;
            comboBox_Aliniere.Enabled = _reper.AllowTextAlign;
            textBoxEx_Font.Enabled = _reper.AllowTextFont;
            textBoxEx_NumarZecimale.Enabled = _reper.AllowNumarZecimale;
        }

        private void textBoxEx_Text_Validated(object sender, EventArgs e)
        {
            if (_reper.Text != textBoxEx_Text.Text)
            {
                _reper.Text = textBoxEx_Text.Text;
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void comboBox_Aliniere_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The pattern match skips the case where nothing is selected, because SelectedItem is
            // then null.
            if (comboBox_Aliniere.SelectedItem is ContentAlignment aliniere && aliniere != _reper.Alignment)
            {
                _reper.Alignment = aliniere;
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void textBoxEx_Font_Validated(object sender, EventArgs e)
        {
            // A text the converter cannot turn into a font gives null, and the Reper's font stays
            // as it is.
            Font font = FontExtensions.FontConverter.FromString(textBoxEx_Font.Text);
            if (font != null && !font.FontEquals(_reper.Font))
            {
                _reper.Font = font;
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void textBoxEx_NumarZecimale_Validated(object sender, EventArgs e)
        {
            // Text that is not a whole number is ignored, and the box keeps showing it until the
            // next refresh.
            if (int.TryParse(textBoxEx_NumarZecimale.Text, out int numarZecimale) && numarZecimale != _reper.NumarZecimale)
            {
                _reper.NumarZecimale = numarZecimale;
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void textBoxEx_Dimensiune_Validated(object sender, EventArgs e)
        {
            // Both boxes share this handler and both are parsed every time. For example, width
            // "120" with height "abc" writes nothing. Otherwise the Size is set once, so one
            // change event covers both dimensions.
            if (int.TryParse(textBoxEx_Latime.Text, out int latime) && int.TryParse(textBoxEx_Inaltime.Text, out int inaltime)
                && (latime != _reper.Width || inaltime != _reper.Height))
            {
                _reper.Size = new Size(latime, inaltime);
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void chk_Afiseaza_CheckedChanged(object sender, EventArgs e)
        {
            // Reper.Supress pune si el bifa, fara a ajunge aici a doua oara.
            if (chk_Afiseaza.Checked != _reper.Supress)
            {
                _reper.Supress = chk_Afiseaza.Checked;
                _reper.OnPropertyChanged(EventArgs.Empty);
            }
        }

        private void vistaButton_Inchide_Click(object sender, EventArgs e)
        {
            // Closing writes nothing, because the handlers have already stored each value.
            _reper.PopupControlVisible = false;
        }
    }
}
