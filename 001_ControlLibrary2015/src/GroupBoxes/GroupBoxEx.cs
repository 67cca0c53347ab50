/*
 * Extends the WinForms group box so that, depending on DrawStyle, a 16-pixel glyph left of the
 * title lets a click either collapse the box to a fixed height or toggle a checked flag. OnPaint
 * draws the frame and title itself, records the title's hit rectangle and remembers the expanded
 * size. OnMouseUp hit-tests the glyph and that rectangle, then flips Collapsed or Checked. Both
 * properties raise a cancelable Changing event first, then change state, invalidate and raise a
 * Changed event. Collapsing shrinks the box and hides its child controls; expanding restores the
 * remembered size and shows them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ControlLibrary2015.Properties;

namespace ControlLibrary2015.GroupBoxes
{
    [ToolboxBitmap(typeof(GroupBox))]
    [Description("Extinde GroupBox-ul normal prin adaugarea posibilitatii de a bifa groupbox-ul sau de a-l ascunde/afisa.")]
    [Designer(typeof(ControlDesigner_GroupBoxEx))]
    public class GroupBoxEx : GroupBox
    {
        /// <summary>
        /// Chooses which glyph, if any, is drawn and which property a title click toggles; Normal
        /// draws neither and toggles nothing.
        /// </summary>
        private DrawStyle _drawStyle;
        private bool _collapsed;
        /// <summary>
        /// True only while the Collapsed setter shrinks the height, so HandleResize does not record
        /// the collapsed size as the full size.
        /// </summary>
        private bool _resizingFromCollapse;
        private const int _collapsedHeight = 20;
        /// <summary>
        /// Glyph square in client coordinates, drawn into by DrawToggleButton and DrawCheckBox and
        /// hit-tested in OnMouseUp.
        /// </summary>
        private readonly Rectangle _toggleRect = new Rectangle(8, 0, 16, 16);
        /// <summary>
        /// Title hit area, rebuilt by DrawGroupBox on each paint; it stays empty until the first
        /// paint, so only the glyph responds before then.
        /// </summary>
        private Rectangle _textRectangle = new Rectangle(0, 0, 0, 0);
        private bool _checked;
        private Color _textColor = Color.Black;
        /// <summary>
        /// Size restored on expand; it is Size.Empty until a paint or a collapse records one, so
        /// FullHeight reads 0 before that.
        /// </summary>
        private Size _fullSize = Size.Empty;
        private System.ComponentModel.IContainer components;

        [Description("Se declanseaza cand se incearca ascunderea/afisarea groupbox-ului.")]
        public event CancelEventHandler CollapseChanging;

        [Description("Se declanseaza dupa ce operatia de ascundere/afisare a groupbox-ului s-a terminat.")]
        public event EventHandler CollapseChanged;

        [Description("Se declanseaza cand se incearca bifarea/debifarea checkbox-ului.")]
        public event CancelEventHandler CheckedChanging;

        [Description("Se declanseaza dupa ce s-a bifat/debifat checkbox-ul.")]
        public event EventHandler CheckedChanged;

        public GroupBoxEx()
        {
            InitializeComponent();
        }

        #region Proprietati

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int FullHeight
        {
            get { return _fullSize.Height; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CollapsedHeight
        {
            get { return _collapsedHeight; }
        }

        [DefaultValue(DrawStyle.Normal)]
        public DrawStyle DrawStyle
        {
            get { return _drawStyle; }
            set
            {
                // Repaints only on an actual change; the new style also changes what OnMouseUp
                // toggles.
                if (_drawStyle != value)
                {
                    _drawStyle = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                if (_collapsed != value)
                {
                    // Check to see if the shrink/expand operation is valid.
                    CancelEventArgs collapseEving = new CancelEventArgs();
                    // Handlers may set Cancel; cancelling returns before any state, size or child
                    // visibility changes, and CollapseChanged is not raised.
                    this.OnCollapseChanging(collapseEving);
                    if (collapseEving.Cancel)
                    {
                        return;
                    }

                    // Do the shrink/expand operation.
                    _collapsed = value;
                    if (_collapsed)
                    {
                        // Captures the size here only when none has been recorded yet; otherwise
                        // the size kept by HandleResize during painting is used.
                        if (_fullSize == Size.Empty)
                        {
                            _fullSize = this.Size;
                        }
                        _resizingFromCollapse = true;
                        // Only the height shrinks to 20 pixels; the width stays as it is.
                        this.Height = _collapsedHeight;
                        _resizingFromCollapse = false;
                    }
                    else
                    {
                        // Restores width and height together from the last recorded full size.
                        this.Size = _fullSize;
                    }

                    // Set the visibility of all controls.
                    foreach (Control control in this.Controls)
                    {
                        // Every child is hidden on collapse and made visible on expand, so child
                        // visibility follows the collapsed state.
                        control.Visible = !_collapsed;
                    }

                    // Redraw the control now.
                    this.Invalidate();

                    // Fire the CollapseChanged event.
                    this.OnCollapseChanged(new EventArgs());
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    CancelEventArgs checkedEvent = new CancelEventArgs();
                    // Same cancel pattern as Collapsed: a cancelled change leaves _checked as it
                    // was and raises no CheckedChanged.
                    this.OnCheckedChanging(checkedEvent);
                    if (checkedEvent.Cancel)
                    {
                        return;
                    }

                    _checked = value;

                    // Redraw the control now.
                    this.Invalidate();

                    // Fire the CheckedChanged event.
                    this.OnCheckedChanged(new EventArgs());
                }
            }
        }

        [DefaultValue(typeof(Color), "Black")]
        [Description("Culoarea titlului.")]
        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                // Repaints even when the color is unchanged.
                _textColor = value;
                this.Invalidate();
            }
        }

        #endregion
        #region Event Handlers

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Hit-tests the glyph square and the title rectangle recorded at the last paint.
            if (_toggleRect.Contains(e.Location) || _textRectangle.Contains(e.Location))
            {
                // A handled click returns without calling base.OnMouseUp, so the MouseUp event is
                // not raised for it; Normal style falls through to the base.
                switch (this.DrawStyle)
                {
                    case DrawStyle.Collapsible:
                        Collapsed = !Collapsed;
                        return;
                    case DrawStyle.Checkable:
                        this.Checked = !this.Checked;
                        return;
                }
            }

            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Records the current size as the full size before drawing, unless collapsed or in the
            // middle of a collapse.
            this.HandleResize();
            // Frame and title go first so the glyph is painted on top; this call also refreshes
            // the title hit rectangle used by OnMouseUp.
            this.DrawGroupBox(e);

            switch (this.DrawStyle)
            {
                case DrawStyle.Collapsible:
                    this.DrawToggleButton(e.Graphics);
                    break;
                case DrawStyle.Checkable:
                    this.DrawCheckBox(e.Graphics);
                    break;
            }
        }

        #endregion
        #region Private Methods

        private void DrawGroupBox(PaintEventArgs e)
        {
            var g = e.Graphics;
            var textSize = g.MeasureString(this.Text, this.Font).ToSize();
            // The frame starts half the title height down so its top edge runs through the title's
            // middle; a 14-pixel-high title puts the top border at y=7 and shortens the frame by
            // 7.
            var groupRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + textSize.Height / 2, this.ClientRectangle.Width,
                this.ClientRectangle.Height - textSize.Height / 2);
            GroupBoxRenderer.DrawGroupBox(g, groupRect,
                this.Enabled ? GroupBoxState.Normal : GroupBoxState.Disabled);

            // The title starts 10 pixels in, or 26 when a 16-pixel glyph occupies the space before
            // it.
            var x = groupRect.X + 8 + 2;
            if (this.DrawStyle != DrawStyle.Normal)
                x += _toggleRect.Width;

            // Right end of the strip to clear, at least one pixel past x even for empty text.
            var width = x + (textSize.Width < 1 ? 1 : textSize.Width);
            // Overdraws the top border in the background color between x and that right end so the
            // title does not sit on a line.
            g.DrawLine(new Pen(this.BackColor), x, groupRect.Y, width, groupRect.Y);

            using (var brush = new SolidBrush(_textColor))
            {
                // The trimmed title is drawn at the top of the client area in TextColor.
                g.DrawString(this.Text.Trim(), this.Font, brush, x, 0);
            }

            // Example: a 14-high, 50-wide title in Normal style gives x=10, groupRect.Y=7 and a
            // hit rectangle of (10, 0, 60, 16).
            _textRectangle = new Rectangle(x, groupRect.Y - textSize.Height / 2, width, groupRect.Y * 2 + 2);
        }

        private void DrawToggleButton(Graphics g)
        {
            // Plus image while collapsed, minus while expanded, each scaled into the 16-pixel
            // glyph square.
            if (Collapsed)
            {
                g.DrawImage(Resources.plus, _toggleRect);
            }
            else
            {
                g.DrawImage(Resources.minus, _toggleRect);
            }
        }

        private void DrawCheckBox(Graphics g)
        {
            if (this.Checked)
            {
                // Flat checkbox; adding the Checked flag draws the check mark.
                ControlPaint.DrawCheckBox(g, _toggleRect, ButtonState.Checked | ButtonState.Flat);
            }
            else
            {
                ControlPaint.DrawCheckBox(g, _toggleRect, ButtonState.Flat);
            }
        }

        private void HandleResize()
        {
            // Skipped while collapsed or during the collapse resize, so only expanded sizes are
            // recorded.
            if (!_resizingFromCollapse && !this.Collapsed)
            {
                _fullSize = this.Size;
            }
        }


        #endregion
        #region Event Triggers

        /// <summary>
        /// Raises the event only when a handler is attached; the caller reads back any Cancel value
        /// the handlers set.
        /// </summary>
        protected void OnCollapseChanging(CancelEventArgs e)
        {
            if (this.CollapseChanging != null)
            {
                this.CollapseChanging(this, e);
            }
        }

        protected void OnCollapseChanged(EventArgs e)
        {
            if (this.CollapseChanged != null)
            {
                this.CollapseChanged(this, e);
            }
        }

        protected void OnCheckedChanging(CancelEventArgs e)
        {
            if (this.CheckedChanging != null)
            {
                this.CheckedChanging(this, e);
            }
        }

        protected void OnCheckedChanged(EventArgs e)
        {
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged(this, e);
            }
        }

        #endregion
        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when one exists, then lets the base
            // control release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }

}
