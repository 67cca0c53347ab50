/*
 * A tool strip button whose Image can come from an SVG definition instead of a bitmap. While
 * SVGImage has a non-empty SVGPath, the Image getter returns the rendered SVG and the setter
 * ignores assignments; otherwise the ordinary bitmap is used. SVGImage is created on first read
 * from a default instance, which also serves as the reference for designer serialization.
 */
using ControlLibrary2015.SVG;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ControlLibrary2015.ToolStripCustomItems
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    [Description("ToolStripButtonEx")]
    [ToolboxBitmap(typeof(ToolStripButton), "ToolStripButton")]

    public class ToolStripButtonEx : ToolStripButton
    {
        #region Fields
        private SVGImageToolStrip _svgImage;
        private SVGImageToolStrip _defaultSVGImage;

        #endregion

        #region Properties
        public override Image Image
        {
            get
            {
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    return SVGImage.GetImage();
                }

                return base.Image;
            }
            set
            {
                // Assignments are dropped while an SVG path is set, so a bitmap cannot override
                // the SVG.
                if (!Functions.IsNullOrEmpty(SVGImage.SVGPath))
                {
                    return;
                }

                base.Image = value;
                Invalidate();
            }
        }
        private bool ShouldSerializeImage()
        {
            return Image != null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual SVGImageToolStrip SVGImage
        {
            get
            {
                // Built from Functions.Copy of DefaultSVGImage on first read, so the getter does
                // not return null.
                if (_svgImage == null)
                {
                    _svgImage = Functions.Copy(DefaultSVGImage);
                }

                return _svgImage;
            }
            set
            {
                _svgImage = value;
                // Detaching before attaching keeps a single subscription however often the setter
                // runs.
                if (_svgImage != null && Functions.IsNullOrEmpty(_svgImage.SVGPath))
                {
                    Image = null;

                    _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;
                    _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;

                }

                Invalidate();
            }
        }
        private bool ShouldSerializeSVGImage()
        {
            if (_svgImage != null)
            {
                _svgImage.PropertyChanged -= _svgImage_DesignerPropertyChanged;

            }
            // The handler is detached during the comparison with DefaultSVGImage and attached
            // again afterwards.
            bool should = _svgImage != DefaultSVGImage;

            if (_svgImage != null)
            {
                _svgImage.PropertyChanged += _svgImage_DesignerPropertyChanged;
            }
            return should;
        }

        /// <summary>
        /// After this, the next read of SVGImage builds a new instance from the default.
        /// </summary>
        public void ResetSVGImage()
        {
            SVGImage = null;
            Image = null;
        }
        /// <summary>
        /// Reloads Image from the SVG when its properties change; the Image setter accepts the
        /// value only while SVGPath is empty.
        /// </summary>
        private void _svgImage_DesignerPropertyChanged(object sender, EventArgs e)
        {
            Image = SVGImage.GetImage();
            Invalidate();
        }


        #region Default values, for resetting them

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        private SVGImageToolStrip DefaultSVGImage
        {
            get
            {
                if (_defaultSVGImage == null)
                {
                    _defaultSVGImage = new SVGImageToolStrip();
                }
                return _defaultSVGImage;
            }
            set
            {
                _defaultSVGImage = value;
            }
        }

        #endregion
        #endregion


    }
}
