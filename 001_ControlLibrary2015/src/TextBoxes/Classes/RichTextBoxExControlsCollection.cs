using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace ControlLibrary2015.TextBoxes.Classes
{
    /// <summary>
    /// The controls docked inside a <see cref="RichTextBoxEx"/> (buttons, info label), whose widths
    /// are kept clear of the text. Add ignores a control already in the list.
    /// </summary>
    public class RichTextBoxExControlsCollection : Collection<Control>
    {
        public RichTextBoxExControlsCollection(RichTextBoxEx owner)
        {
        }

        protected override void InsertItem(int index, Control item)
        {
            if (Contains(item))
            {
                return;
            }

            base.InsertItem(index, item);
        }
    }
}
