/*
 * Shows a drop-down list of Color items, drawing each one as a small swatch next to its name or
 * channel numbers. SelectedColor is the main entry point: setting it adds the color to Items when
 * it is missing, and then selects it. Pressing Enter when the typed text matches no item parses
 * "R;G;B" or "A;R;G;B" into a new Color item, selects it and raises SelectionChangeCommitted. A
 * border in BorderColor is drawn when that property changes and again after every WM_PAINT. The
 * PositionDropDown and DropDownLocation properties are forwarded to a DropDownPosition object that
 * is attached to the window handle once it exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.ComboBoxes
{
    using System.ComponentModel.Design;
    using ControlLibrary2015.DESIGN;
    using global::ControlLibrary2015.ComboBoxes.DropDownControls;
    using Extensions.Design;

    [ToolboxBitmap(typeof(ComboBox)), ToolboxItem(false), ToolboxItemFilter("System.Windows.Forms"), Description("Combobox din care se pot alege culori. Functioneaza doar cu ColorEx.")]
    public class ComboBoxColorPicker : ComboBox
    {
        #region Properties
        /// <summary>
        /// Only ShouldSerializeSelectedColor reads this; because it is Color.Empty, the designer
        /// serializes SelectedColor whenever a real color is selected.
        /// </summary>
        private Color DefaultSelectedColor { get; set; } = Color.Empty;

        /// <summary>
        /// Receives the native handle in OnHandleCreated; the two drop-down position properties
        /// read and write it directly.
        /// </summary>
        ComboBoxes.DropDownControls.DropDownPosition _position = new DropDownControls.DropDownPosition();

        /// <summary>
        /// One swatch rectangle (18x8) is reused for every item, and OnDrawItem moves it each time;
        /// for an item whose bounds start at (0,16) the swatch sits at (2,19) and the text starts
        /// at x = 0 + 18 + 2 + 2 = 22.
        /// </summary>
        Rectangle colorRect = new Rectangle(0, 0, 18, 8);
        int leftIndent = 2;
        int topIndent = 3;

        private Color _selectedColor = Color.Empty;

        private IContainer components;

        #endregion

        #region Constructor
        public ComboBoxColorPicker() : base()
        {
            this.SuspendLayout();


            AutoCompleteMode = AutoCompleteMode.Append;
            AutoCompleteSource = AutoCompleteSource.ListItems;
            // Owner drawing is required so that OnDrawItem renders every item as a swatch.
            DrawMode = DrawMode.OwnerDrawFixed;

            Size = new Size(368, 21);

            this.ResumeLayout(false);
        }
        #endregion Constructor


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                DataBindings.Clear(); // This line is for hack to prevent the disposed event to dispose the corresponding bindingsource.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The handle exists only from this point on, so it is attached here rather than in the
            // constructor; a recreated handle passes through this override again.
            _position.AssignHandle(Handle);
        }

        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter closes the open list before the base class handles the key.
            if (keyData == Keys.Return)
                this.DroppedDown = false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 is raised when there is no item to draw, so nothing is painted.
            if (e.Index == -1)
                return;
            // Items that are not Color values become null here and are shown as "Unknown" without
            // a swatch fill.
            var item = Items[e.Index] as Color?;

            e.DrawBackground();
            colorRect.Location = new Point(e.Bounds.Left + leftIndent, e.Bounds.Top + topIndent);

            e.Graphics.DrawRectangle(Pens.Black, colorRect);

            string colorName = "Unknown";
            bool isUnknown = !item.HasValue;
            if (item.HasValue && item.Value != Color.Empty)
            {
                // A non-empty color whose name is not "Culoare implicita" and whose four channels
                // are all zero is labelled "Unknown" and gets no fill.
                if (item.Value.Name != "Culoare implicita") if (!item.HasValue || (item.Value.A == 0 && item.Value.R == 0 && item.Value.G == 0 && item.Value.B == 0)) { colorName = "Unknown"; isUnknown = true; }
            }

            if (!isUnknown)
            {
                e.Graphics.FillRectangle(new SolidBrush(item.Value), colorRect);

                // Example labels: Color.Red shows "Red"; FromArgb(10,20,30) shows "10; 20; 30";
                // FromArgb(128,10,20,30) shows "128; 10; 20; 30" (alpha appears only when it is
                // not 255), which is the same format OnKeyUp parses.
                if (item.Value == Color.Empty) colorName = "Empty";
                else if (item.Value.Name == "Culoare implicita") colorName = item.Value.Name;
                else if (item.Value.IsKnownColor) colorName = item.Value.Name;
                else colorName = (item.Value.A == 255 ? "" : item.Value.A + "; ") + item.Value.R + "; " + item.Value.G + "; " + item.Value.B;
            }

            Brush drawBrush;

            // Selected rows use white text over the highlight background drawn by DrawBackground.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                drawBrush = Brushes.White;
            else
                drawBrush = new SolidBrush(e.ForeColor);


            e.Graphics.DrawString(colorName, Font,
                drawBrush,
                    e.Bounds.Left + colorRect.Width + leftIndent + leftIndent, e.Bounds.Top);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
        }

        /// <summary>
        /// Left empty so the control's background is never erased separately.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) { }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
        }

        #region Properties
        public bool PositionDropDown
        {
            get
            {
                return _position.PositionDropDown;
            }
            set
            {
                _position.PositionDropDown = value;
            }
        }

        public Point DropDownLocation
        {
            get
            {
                return _position.DropDownLocation;
            }
            set
            {
                _position.DropDownLocation = value;
            }
        }
        #endregion

        #region Events

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            try
            {
                // Runs only when no list item is selected, for example after the user has typed a
                // color that is not in the list.
                if (e.KeyCode == Keys.Enter && base.SelectedItem == null)
                {
                    string[] colorComponents = this.Text.Split(';');
                    Color c = Color.Empty;

                    // Any other number of parts leaves c as Empty, and the method returns without
                    // adding anything.
                    switch (colorComponents.Length)
                    {
                        case 3:
                            c = Color.FromArgb(int.Parse(colorComponents[0]),
                                int.Parse(colorComponents[1]), int.Parse(colorComponents[2]));
                            break;
                        case 4:
                            c = Color.FromArgb(
                                int.Parse(colorComponents[0]),
                                int.Parse(colorComponents[1]),
                                int.Parse(colorComponents[2]),
                                int.Parse(colorComponents[3]));
                            break;
                    }
                    // A non-number in any part (int.Parse) or a channel outside 0-255 (FromArgb)
                    // throws, and the empty catch below drops the input.
                    if (c == Color.Empty)
                        return;
                    this.Items.Add(c);
                    base.SelectedItem = c;
                    // Raised by hand because selecting an item from code does not raise
                    // SelectionChangeCommitted.
                    this.OnSelectionChangeCommitted(new EventArgs());
                }
            }
            catch { }
        }
        #endregion

        #region List Item Process
        public Color SelectedColor
        {
            get
            {
                // Returns Color.Empty when nothing is selected or when the selected item is not a
                // Color.
                if (SelectedIndex == -1) return Color.Empty;

                var result = SelectedItem as Color?;

                if (!result.HasValue) return Color.Empty;

                return result.Value;
            }
            set
            {
                bool adaug = true;
                // Color.Empty is never added to Items; any other value is added once, using Color
                // equality, which also compares name and known-color state, so Color.Red and
                // FromArgb(255,0,0) count as different items.
                if (value != Color.Empty)
                {
                    foreach (Color element in this.Items)
                        if (element == value)
                        {
                            adaug = false;
                            break;
                        }
                    if (adaug)
                        Items.Add(value);
                }
                SelectedItem = value;
            }
        }

        private bool ShouldSerializeSelectedColor()
        {
            // The designer writes SelectedColor only when it differs from Color.Empty.
            return SelectedColor != DefaultSelectedColor;
        }
        #endregion //List Item Process

        #region Border
        private Color _borderColor = Color.Silver;
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                // Redraws the border at once; WndProc draws it again after each paint.
                DesignExtensions.DrawBorder(this, value, BorderStyle.FixedSingle, 1);
            }
        }

        public bool ShouldSerializeBorderColor()
        {
            return BorderColor != Color.Silver;
        }

        public void ResetBorderColor()
        {
            BorderColor = Color.Silver;
        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            // The border is drawn after the native paint so that the native paint does not cover
            // it.
            if (m.Msg == WindowsApi.Values.WM_PAINT)
            {
                base.WndProc(ref m);
                DesignExtensions.DrawBorder(this, BorderColor, BorderStyle.FixedSingle, 1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
