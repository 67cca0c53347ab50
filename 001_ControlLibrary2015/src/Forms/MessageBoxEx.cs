using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Forms
{
    /// <summary>
    /// MessageBox-like calls that show a Form_MessageBox. A system icon picks the matching SVG
    /// icon; any other icon shows none.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return Form_MessageBox.Show(text);
        }

        public static DialogResult Show(string text, Icon icon)
        {
            return Form_MessageBox.Show(text, GetSVGImage(icon));
        }

        public static DialogResult Show(string text, string caption)
        {
            return Form_MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, Icon icon)
        {
            return Form_MessageBox.Show(text, caption, GetSVGImage(icon));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtonsEx buttons, Icon icon)
        {
            return Form_MessageBox.Show(text, caption, (Form_MessageBox.MessageBoxButtons)buttons, GetSVGImage(icon));
        }

        /// <summary>
        /// SystemIcons hands out one cached instance per property, so a reference test is enough.
        /// </summary>
        private static ESVGImage GetSVGImage(Icon icon)
        {
            if (icon == null)
            {
                return ESVGImage.None;
            }
            if (icon == SystemIcons.Error || icon == SystemIcons.Hand)
            {
                return ESVGImage.Error;
            }
            if (icon == SystemIcons.Warning || icon == SystemIcons.Exclamation)
            {
                return ESVGImage.Warning;
            }
            if (icon == SystemIcons.Information || icon == SystemIcons.Asterisk)
            {
                return ESVGImage.Information;
            }
            if (icon == SystemIcons.Question)
            {
                return ESVGImage.Question;
            }
            return ESVGImage.None;
        }
    }
}
