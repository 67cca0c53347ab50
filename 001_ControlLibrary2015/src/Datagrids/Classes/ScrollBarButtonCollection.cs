/*
 * Tracks the buttons shown in a DataGridViewEx's scroll bar area. The list and the grid's Controls
 * collection are kept separately: Add only records a button, AttachScrollBarButtons puts recorded
 * buttons onto the grid, and Remove takes a button out of both.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    public class ScrollBarButtonCollection : CollectionBase
    {
        private DataGridViewEx _dataGridView;

        public ScrollBarButtonCollection(DataGridViewEx dataGrid)
        {
            _dataGridView = dataGrid;
        }

        internal DataGridViewEx DataGridView
        {
            get
            {
                return _dataGridView;
            }
        }

        /// <summary>
        /// Null buttons and buttons already in the list are ignored, so each button appears at most
        /// once.
        /// </summary>
        public void Add(ScrollBarButton btn)
        {
            if (btn == null)
                return;

            if (List.Contains(btn))
            {
                return;
            }

            this.List.Add(btn);
        }

        /// <summary>
        /// The button is also removed from the grid's Controls when it had been attached there.
        /// </summary>
        public void Remove(ScrollBarButton btn)
        {
            if (List.Contains(btn))
                List.Remove(btn);
            if (_dataGridView.Controls.Contains(btn))
                _dataGridView.Controls.Remove(btn);
        }

        public bool Contains(ScrollBarButton btn)
        {
            return List.Contains(btn);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScrollBarButton this[int index]
        {
            get
            {
                return (ScrollBarButton)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Adds each recorded button that is not yet a child of the grid, clearing its text and
        /// sizing it from the vertical scroll bar. Nothing happens while the grid is initializing
        /// or when the list is empty.
        /// </summary>
        internal void AttachScrollBarButtons()
        {
            if (DataGridView._initializing)
                return;

            if (Count == 0)
                return;

            int adauga = 2;
            int adaugaHeight = DataGridView.VerticalScrollBar.Width;
            int horizontalScrollBarHeight = DataGridView.HorizontalScrollBar.Height;

            if (DataGridView.VerticalScrollBar.Enabled)
                adaugaHeight = 0;

            if (DataGridView.HorizontalScrollBar.Visible)
                adauga += horizontalScrollBarHeight;

            // The button size is based on the scroll bar width.
            adaugaHeight = DataGridView.VerticalScrollBar.Width;

            foreach (ScrollBarButton btn in this)
            {
                if (!DataGridView.Controls.Contains(btn))
                {
                    btn.Text = string.Empty;
                    // A scroll bar 17 pixels wide gives a button of 18 by 21.
                    btn.Size = new Size(adaugaHeight + 1, adaugaHeight + 4);
                    DataGridView.Controls.Add(btn);
                }
            }
        }
    }
}
