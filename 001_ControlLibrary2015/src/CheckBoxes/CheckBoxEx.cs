/*
 * Checkbox control that differs from the standard Windows Forms CheckBox only by reporting a
 * one-pixel margin on every side as its default margin.
 */
using ControlLibrary2015.CheckBoxes.Classes;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.CheckBoxes
{
    public class CheckBoxEx : CheckBox
    {
        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(1);
            }
        }        
        public CheckBoxEx() : base()
        {            
        }
    }
}
