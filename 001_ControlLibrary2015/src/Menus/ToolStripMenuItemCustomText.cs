/*
 * A menu item that carries a TextCustom block, can act as a disabled title, and can take its image
 * from an SVG source instead of a bitmap. TextCustom adds the measured height of its text to the
 * preferred size and repaints the item when its properties change. While SVGImage has a path, the
 * Image getter renders the SVG and the Image setter ignores bitmaps. Several ShouldSerialize and
 * Reset methods steer what the forms designer writes out.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using ControlLibrary2015.Buttons.Classes;
using ControlLibrary2015.SVG;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace ControlLibrary2015.Menus
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    [Description("ToolStripMenuItem cu proprietati pentru drepturi")]
    [ToolboxBitmap(typeof(System.Windows.Forms.ToolStripButton), "ToolStripMenuItem")]
    public class ToolStripMenuItemCustomText : ToolStripMenuItem
    {
        private TextCustom _textCustom;
        private bool isTitle;
        private ToolStripCustomItems.SVGImageToolStrip _svgImage;
        private ToolStripCustomItems.SVGImageToolStrip _defaultSVGImage;
        
        public ToolStripMenuItemCustomText()
        {
            // Sets the same MiddleLeft alignment that TextAlign declares as its default value.
            this.TextAlign = ContentAlignment.MiddleLeft;
        }

        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [AmbientValue(null)]
        [Description("Text suplimentar ce poate aparea pe meniu.")]
        public TextCustom TextCustom
        {
            get
            {
                // Created on first access; the italic font reads this.TextCustom again, which
                // returns the instance just stored instead of recursing.
                if (_textCustom == null)
                {
                    _textCustom = new TextCustom();
                    //apare in italic pt vizibilitate mai mare
                    _textCustom.DefaultFont = new Font(this.TextCustom.DefaultFont, FontStyle.Italic);
                    _textCustom.DefaultForeColor = Color.Gray;
                    _textCustom.PropertyChanged += this.propertyChanged;
                }

                return _textCustom;
            }
            set
            {
                _textCustom = value;
                this.Invalidate();
            }
        }      
        
        [DefaultValue(false)]
        [AmbientValue(false)]       
        public bool IsTitle
        {
            get
            {
                return isTitle;
            }
            set
            {
                // A title is always disabled; clearing IsTitle enables the item even if it was
                // disabled before.
                isTitle = value;
                Enabled = !isTitle;
            }
        }
       
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [AmbientValue(ContentAlignment.MiddleLeft)]
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {                
                base.TextAlign = value;
            }
        }

        public bool ShouldSerializeTextCustom()
        {
            // Reading TextCustom here creates the instance if needed, so the check always has an
            // object to ask.
            return this.TextCustom.ShouldSerializeInstance();
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // The base size grows in height only, and only when IsNullOrEmpty reports false for
            // TextCustom.Text.
            Size multumesc = base.GetPreferredSize(constrainingSize);
            // https://msdn.microsoft.com/en-us/library/aa287535.aspx
            if (!this.TextCustom.Text.IsNullOrEmpty())
            {
                System.Drawing.SizeF areaDeDesen;
                using (var graphics = DropDown.CreateGraphics())
                {
                    areaDeDesen = graphics.MeasureString(this.TextCustom.Text, this.TextCustom.Font);
                }
                // The height is measured with the drop-down's graphics and the extra text's font;
                // a measured 15.7 adds 15 pixels, since the cast truncates.
                multumesc.Height += (int)areaDeDesen.Height;
            }

            return multumesc;
        }

        private void propertyChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        public override Image Image
        {
            get
            {
                // An SVG path takes precedence: the rendered SVG is returned and any base bitmap
                // is ignored.
                if(!SVGImage.SVGPath.IsNullOrEmpty())
                {
                    return SVGImage.GetImage();
                }
                else
                {
                    return base.Image;
                }
                
            }
            set
            {
                // Bitmaps assigned while an SVG path is set are dropped without changing anything.
                if (!this.SVGImage.SVGPath.IsNullOrEmpty())
                {
                    return;
                }
                base.Image = value;  
                Invalidate();
            }
        }

        private bool ShouldSerializeImage()
        {
            return this.Image != null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ToolStripCustomItems.SVGImageToolStrip SVGImage
        {
            get
            {
                // Created lazily by copying DefaultSVGImage through Functions.Copy.
                if (_svgImage == null)
                {
                    _svgImage = Functions.Copy(this.DefaultSVGImage);
                }

                return _svgImage;
            }
            set
            {
                _svgImage = value;
                // When the new SVG source has no path, the bitmap is cleared and the designer
                // handler attached; removing it first keeps it from being attached twice.
                if (_svgImage != null && this._svgImage.SVGPath.IsNullOrEmpty()) 
                {                    
                    this.Image = null;
                    this._svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    this._svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;                   
                }
                this.Invalidate();
            }
        }      

        private bool ShouldSerializeSVGImage()
        {
            // The handler is detached around the comparison with the default and reattached
            // afterwards when an instance exists.
            if (_svgImage != null)
                this._svgImage.PropertyChanged -= this._svgImage_DesignerPropertyChanged;
            var ret = _svgImage != this.DefaultSVGImage;
            if (_svgImage != null)
                _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;

            return ret;
        }

        public void ResetSVGImage()
        {
            // Clearing the field lets the next SVGImage read rebuild it from the default; the
            // Image assignment below goes through that read.
            this.SVGImage = null;
            this.Image = null;
        }

        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            // Passes the SVG's rendered image through the Image setter, then repaints.
            this.Image = SVGImage.GetImage();
            this.Invalidate();

        }        

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        private ToolStripCustomItems.SVGImageToolStrip DefaultSVGImage
        {
            get
            {
                // Created once as an empty SVGImageToolStrip and reused as the template SVGImage
                // copies from.
                if (this._defaultSVGImage == null)
                {
                    this._defaultSVGImage = new ToolStripCustomItems.SVGImageToolStrip();
                }

                return this._defaultSVGImage;
            }
            set
            {
                this._defaultSVGImage = value;
            }
        }      
    }
}
