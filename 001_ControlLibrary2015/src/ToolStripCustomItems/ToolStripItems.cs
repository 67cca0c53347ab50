/*
 * Extends WinForms tool strip items with SVG images, custom text drawing and hosted controls.
 * ToolStripDropDownButtonEx keeps an SVGImageToolStrip copied lazily from a per-button default.
 * While that image has an SVG path, the button shows the rendered SVG in place of any assigned
 * bitmap. ToolStripEx installs ToolStripCustomRenderer, which gives ToolStripMenuItemCustomText
 * items their SVG, a main text plus an optional TextCustom line, and a background for disabled
 * titles. The other classes host a CheckBox or a ComboBoxMultiColumn, or re-expose stock items
 * with designer attributes.
 */
namespace ControlLibrary2015.ToolStripCustomItems
{
    using ControlLibrary2015.Buttons;
    using ControlLibrary2015.ComboBoxes;
    using ControlLibrary2015.Menus;
    using ControlLibrary2015.SVG;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public class SVGImageToolStrip : SVGImage
    {
        /// <summary>
        /// Empty when the instance serves as the defaults baseline, otherwise the fill colour
        /// configured for ToolStripMenuItemCustomText SVG images.
        /// </summary>
        internal override Color DefaultFillColor
        {
            get
            {
                return this.UsedForDefaultValues ? Color.Empty : DESIGN.DEFAULT_VALUES.DefaultToolStripMenuItemCustomText.SVGImage.FillColor;
            }
        }
    }

    [Description("ToolStripDropDownButtonEx"), ToolboxBitmap(typeof(ToolStripDropDownButton), "ToolStripDropDownButton")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripDropDownButtonEx : ToolStripDropDownButton
    {
        #region Propreties Overriden

        /// <summary>
        /// While SVGImage has a path, the getter renders it and the setter ignores the value; only
        /// with an empty path does the stored bitmap apply.
        /// </summary>
        public override Image Image
        {
            get
            {
                if (!SVGImage.SVGPath.IsNullOrEmpty())
                    return SVGImage.GetImage();
                return base.Image;
            }
            set
            {
                if (!SVGImage.SVGPath.IsNullOrEmpty()) return;
                base.Image = value;
                Invalidate();
            }
        }
        private bool ShouldSerializeImage() { return Image != null; }

        #endregion
        #region Proprietati Custom

        /// <summary>
        /// Created on the first read of SVGImage from DefaultSVGImage.Copy, so it is never returned
        /// as null.
        /// </summary>
        private SVGImageToolStrip _svgImage;
        private SVGImageToolStrip _defaultSVGImage;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual SVGImageToolStrip SVGImage
        {
            get
            {
                if (_svgImage == null)
                    _svgImage = DefaultSVGImage.Copy<SVGImageToolStrip>();
                return _svgImage;
            }
            set
            {
                // Null is accepted here; the next read of SVGImage rebuilds the copy from the
                // default.
                _svgImage = value;
                // Only an image without an SVG path clears Image and gets the designer handler;
                // removing before adding keeps it subscribed once if this setter runs again with
                // the same object.
                if (_svgImage != null && _svgImage.SVGPath.IsNullOrEmpty())
                {
                    Image = null;
                    _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Detaches the handler around the comparison and reattaches it afterwards, so a non-null
        /// _svgImage ends with the handler attached once.
        /// </summary>
        private bool ShouldSerializeSVGImage()
        {
            if (_svgImage != null)
                _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
            bool result = _svgImage != DefaultSVGImage;
            if (_svgImage != null)
                _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;
            return result;
        }
        /// <summary>
        /// Clearing the field first means the Image setter below reads SVGImage and recreates the
        /// copy from DefaultSVGImage before it decides whether to clear the bitmap.
        /// </summary>
        public void ResetSVGImage()
        {
            SVGImage = null;
            Image = null;
        }

        /// <summary>
        /// Assigns through the Image setter, so the rendered image reaches base.Image only while
        /// SVGPath is empty; Invalidate repaints in either case.
        /// </summary>
        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            Image = SVGImage.GetImage();
            Invalidate();
        }
        /// <summary>
        /// Hidden per-button baseline, created on first use, that SVGImage copies from and
        /// ShouldSerializeSVGImage compares against.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private SVGImageToolStrip DefaultSVGImage
        {
            get
            {
                if (_defaultSVGImage == null)
                    _defaultSVGImage = new SVGImageToolStrip();
                return _defaultSVGImage;
            }
            set
            {
                _defaultSVGImage = value;
            }
        }
        #endregion

    }

    [Description("ToolStripTextBox"), ToolboxBitmap(typeof(ToolStripTextBox), "ToolStripTextBox")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripTextBoxEx : ToolStripTextBox
    {
    }

    public class ToolStripEx : ToolStrip
    {
        public ToolStripEx()
            : base()
        {
            // Setting the renderer here makes every ToolStripEx draw its items through
            // ToolStripCustomRenderer.
            this.Renderer = new ToolStripCustomRenderer();
        }
    }

    public class ToolStripCustomRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Only ToolStripMenuItemCustomText items with an SVG path get new event args that carry
        /// the rendered SVG in the same ImageRectangle; every other item reaches the base renderer
        /// unchanged.
        /// </summary>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            ToolStripMenuItemCustomText item = e.Item as ToolStripMenuItemCustomText;

            if (item != null && !item.SVGImage.SVGPath.IsNullOrEmpty())
            {
                ToolStripItemImageRenderEventArgs eImage = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, item.SVGImage.GetImage(), e.ImageRectangle);
               
                base.OnRenderItemImage(eImage);
            }
            else
            {
                base.OnRenderItemImage(e);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item is ToolStripMenuItemCustomText)
            {
                ToolStripMenuItemCustomText item = e.Item as ToolStripMenuItemCustomText;
                // Empty text draws nothing, including any TextCustom line.
                if (item.Text == "") return;

                RectangleF contentRectangle;
                /* Draw text */
                StringFormat strFormat = Functions.GetStringFormatAlignment(item.TextAlign, false, TextDirection.Horizontal, false);
                // The layout box keeps the content rectangle's Y and height but takes X from the
                // text rectangle. Its width is the larger of the measured text width (wrapped at
                // the content width) and TextRectangle.Width; for example, 80 against 60 gives 80.
                contentRectangle = item.ContentRectangle;
                contentRectangle.X = e.TextRectangle.X;
                SizeF size = e.Graphics.MeasureString(item.Text, item.Font, (int)contentRectangle.Width, strFormat);
                contentRectangle.Width = Math.Max(size.Width, e.TextRectangle.Width);
                // Titles draw in ForeColor whatever Enabled is, then return, so they never show
                // the TextCustom line.
                if (item.IsTitle == true)
                {
                    using (SolidBrush b = new SolidBrush(item.ForeColor))
                    {
                        if (item.TextCustom.Text != "")
                            contentRectangle.Height = e.TextRectangle.Height;
                        e.Graphics.DrawString(item.Text, item.Font, b, contentRectangle, strFormat);
                    }
                    return;
                }
                else
                {
                    // Disabled text is drawn by ControlPaint against the parent strip's BackColor.
                    // In each branch, a non-empty TextCustom limits the main text to
                    // TextRectangle.Height so it stays above the second line.
                    if (item.Enabled == false)
                    {
                        if (item.TextCustom.Text != "")
                            contentRectangle.Height = e.TextRectangle.Height;
                        ControlPaint.DrawStringDisabled(e.Graphics, item.Text, item.Font, item.GetCurrentParent().BackColor, contentRectangle, strFormat);
                    }
                    else
                    {
                        using (SolidBrush b = new SolidBrush(item.ForeColor))
                        {
                            if (item.TextCustom.Text != "")
                                contentRectangle.Height = e.TextRectangle.Height;
                            e.Graphics.DrawString(item.Text, item.Font, b, contentRectangle, strFormat);
                        }
                    }
                }
                // The second line starts one pixel below TextRectangle.Height and fills the rest
                // of the content height, using TextCustom's own font, colour and alignment. For
                // example, content height 40 and text height 18 give Y 19 and height 21.
                if (item.TextCustom.Text != "")
                {
                    using (SolidBrush b = new SolidBrush(item.TextCustom.ForeColor))
                    {
                        int startPosition = e.TextRectangle.Height + 1;
                        int height = item.ContentRectangle.Height - e.TextRectangle.Height - 1;
                        contentRectangle = new RectangleF(e.TextRectangle.X, startPosition,e.TextRectangle.Width, height);                  
                        e.Graphics.DrawString(item.TextCustom.Text, item.TextCustom.Font, b, contentRectangle, Functions.GetStringFormatAlignment(item.TextCustom.TextAlign, false, TextDirection.Horizontal, false));
                    }
                }
            }
            else
            {
                base.OnRenderItemText(e);
            }
        }

        /// <summary>
        /// Disabled items that are not custom, or are custom but not titles, get no background. A
        /// disabled title fills the visible clip, inset 2 pixels left and right, with its
        /// BackColor.
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Enabled == false)
            {
                if (!(e.Item is ToolStripMenuItemCustomText)) return;
                ToolStripMenuItemCustomText item = e.Item as ToolStripMenuItemCustomText;
                if (item.IsTitle == true)
                {
                    RectangleF r = e.Graphics.VisibleClipBounds;
                    r.Inflate(-2, 0);
                    using (System.Drawing.Brush brush = new SolidBrush(item.BackColor))
                        e.Graphics.FillRectangle(brush, r);
                }
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }
    }

    [System.EnterpriseServices.Description("ToolStripSeparator."), ToolboxBitmap(typeof(System.Windows.Forms.ToolStripSeparator), "ToolStripSeparator")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripSeparator : System.Windows.Forms.ToolStripSeparator
    {

    }

    [Description("ToolStripCheckBox"), ToolboxBitmap(typeof(CheckBox), "CheckBox")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripCheckBox : ToolStripControlHost
    {
        /// <summary>
        /// Public handle to the hosted CheckBox, taken from Control once the base constructor has
        /// built the host; CheckBox and Checked both go through it.
        /// </summary>
        public CheckBox chk;
        public ToolStripCheckBox() : base(new CheckBox())
        {
            this.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            chk = Control as CheckBox;
            chk.BackColor = Color.Transparent;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckBox CheckBox
        {
            get
            {
                return chk;
            }
        }
        [DefaultValue(false)]
        public bool Checked
        {
            get
            { return chk.Checked; }
            set
            { chk.Checked = value; }
        }
    }


    [System.EnterpriseServices.Description("ComboBoxMultiColumn"), ToolboxBitmap(typeof(ToolStripComboBox), "ToolStripComboBox")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripComboBoxMultiColumn : ToolStripControlHost
    {
        ComboBoxMultiColumn _combobox;

        public ToolStripComboBoxMultiColumn() : base(new ComboBoxMultiColumn())
        {
            _combobox = Control as ComboBoxMultiColumn;
            _combobox.Width = 121;
            _combobox.FlatStyle = FlatStyle.Flat;
            // The combo height is the host height minus its vertical margins; for example, 25 with
            // margins 1 and 2 gives 22.
            _combobox.ComboBoxHeight = Height - Margin.Top - Margin.Bottom;
            _combobox.Text = "";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComboBoxMultiColumn ComboBox
        {
            get
            {
                return _combobox;
            }
        }
    }

}
