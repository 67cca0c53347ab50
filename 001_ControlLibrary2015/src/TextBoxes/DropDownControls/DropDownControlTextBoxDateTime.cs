using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.TextBoxes.DropDownControls
{
    /// <summary>
    /// Popup content of <see cref="TextBoxDateTime"/>: a MonthCalendar. The text box sizes the popup
    /// after the calendar.
    /// </summary>
    [ToolboxItem(false)]
    public class DropDownControlTextBoxDateTime : UserControl
    {
        private MonthCalendar monthCalendar1;

        public DropDownControlTextBoxDateTime()
        {
            monthCalendar1 = new MonthCalendar();
            monthCalendar1.Location = new Point(0, 0);
            monthCalendar1.Name = "monthCalendar1";
            Controls.Add(monthCalendar1);
            Name = "DropDownControlTextBoxDateTime";
            Size = monthCalendar1.Size;
        }

        public MonthCalendar MonthCalendar
        {
            get { return monthCalendar1; }
        }
    }
}
