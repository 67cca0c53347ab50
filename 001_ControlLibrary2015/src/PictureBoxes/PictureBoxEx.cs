/*
 * Shows an SVG image by rendering it into PictureBox.Image. SVGImage is created on first read as a
 * copy of a per-control default. When it is assigned an instance with an empty SVGPath, the
 * control clears Image and re-renders on each PropertyChanged. The designer writes the property
 * only when it differs from the default.
 */
using ControlLibrary2015.PictureBoxes.Classes;
using ControlLibrary2015.WindowsApi;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using ControlLibrary2015.SVG;

namespace ControlLibrary2015.PictureBoxes
{
    public class PictureBoxEx : PictureBox
    {
        private SVGImagePictureBox _svgImage = null;
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public virtual SVGImagePictureBox SVGImage
        {
            get
            {
                if (_svgImage == null)
                    _svgImage = Functions.Copy(DefaultSVGImage);
                return _svgImage;
            }
            set
            {
                _svgImage = value;
                // Unsubscribing first keeps the handler attached only once, even if the same
                // instance is assigned again.
                if (_svgImage != null && _svgImage.SVGPath.IsNullOrEmpty())
                {
                    this.Image = null;
                    _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;
                }
                this.Invalidate();
            }
        }

        private bool ShouldSerializeSVGImage()
        {
            // The change handler is detached while the value is compared with the default and
            // reattached afterwards.
            if (_svgImage != null)
                _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
            bool show = _svgImage != (SVGImagePictureBox)DefaultSVGImage;
            if (_svgImage != null)
                _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;
            return show;
        }

        public void ResetSVGImage()
        {
            // Clearing the field makes the next read of SVGImage build a fresh copy of the
            // default.
            SVGImage = null;
            this.Image = null;
        }
        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            // Renders the current SVG again after any property change and repaints.
            this.Image = SVGImage.GetImage();
            this.Invalidate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        private SVGImagePictureBox DefaultSVGImage
        {
            get
            {
                if (_defaultSVGImage == null)
                    _defaultSVGImage = new SVGImagePictureBox();
                return _defaultSVGImage;
            }
            set {_defaultSVGImage = value; }
        }
        private SVGImagePictureBox _defaultSVGImage = null;
    }
}
