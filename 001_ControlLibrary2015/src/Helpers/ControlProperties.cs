using System.Collections.Generic;
using System.Windows.Forms;

namespace ControlLibrary2015.Helpers
{
    /// <summary>
    /// What DragHelper keeps for each control it manages: how it may be resized and moved, the
    /// control's own cursor while the move cursor is shown, and its resize handles.
    /// </summary>
    public class ControlProperties
    {
        public ResizingOptions ResizingOptions { get; set; }

        public bool AllowMove { get; set; }

        public Cursor Cursor { get; set; }

        public List<Label> Labels { get; } = new List<Label>();

        public ControlProperties(ResizingOptions resizingOptions, bool allowMove)
        {
            ResizingOptions = resizingOptions;
            AllowMove = allowMove;
        }
    }
}
