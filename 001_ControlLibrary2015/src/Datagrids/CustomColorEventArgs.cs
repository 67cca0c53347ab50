using System;
using System.Data;
using System.Drawing;

namespace ControlLibrary2015.Datagrids
{
    public delegate void CustomColorEventHandler(CustomColorEventArgs e);

    /// <summary>
    /// Default keeps the grid's colours; Custom applies the colours set in the event args.
    /// </summary>
    public enum DrawingMode
    {
        Default,
        Custom
    }

    /// <summary>
    /// Raised by DataGridViewEx.RequestCustomColor for each row it paints. The colours start as
    /// the grid's LookAndFeel colours for that row.
    /// </summary>
    public class CustomColorEventArgs : EventArgs
    {
        public CustomColorEventArgs(DataRowView rowView, Color drawColor, Color selectionColor, Color currentCellSelectionColor)
        {
            RowView = rowView;
            DrawColor = drawColor;
            SelectionColor = selectionColor;
            CurrentCellSelectionColor = currentCellSelectionColor;
        }

        public DataRowView RowView { get; private set; }

        public DrawingMode DrawMode { get; set; }

        public Color DrawColor { get; set; }

        public Color SelectionColor { get; set; }

        public Color CurrentCellSelectionColor { get; set; }
    }
}
