/*
 * Defines a non-focusable VistaButton that the grid hosts on its scroll bar area. Its constructor
 * sets top alignment, a centered image and zero padding. ButtonAlignment records whether the
 * button belongs at the top or another ScrollBarButtonAlignment position.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [ToolboxItem(false)]
    public class ScrollBarButton : ControlLibrary2015.Buttons.VistaButton
    {
        private ScrollBarButtonAlignment _scrollBarButtonAlignment;

        internal DataGridViewEx DataGridView { get; set; }

        public ScrollBarButton() : base()
        {
            _scrollBarButtonAlignment = ScrollBarButtonAlignment.Top;
            ImageAlign = ContentAlignment.MiddleCenter;
            Padding = new Padding(0);
            // PreventFocus is set so clicking the button does not take focus from the grid.
            this.LookAndFeel.PreventFocus = true;
        }

        [DefaultValue(ScrollBarButtonAlignment.Top)]
        public ScrollBarButtonAlignment ButtonAlignment
        {
            get
            {
                return _scrollBarButtonAlignment;
            }
            set
            {
                _scrollBarButtonAlignment = value;
            }
        }
    }
}
