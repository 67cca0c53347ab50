/*
 * SVGImage variant whose DefaultFillColor is Color.Empty, whatever UsedForDefaultValues holds.
 */
using System.Drawing;

namespace ControlLibrary2015.PictureBoxes.Classes
{
    public class SVGImagePictureBox : ControlLibrary2015.SVG.SVGImage
    {
        internal override Color DefaultFillColor
        {
            get
            {
                bool b = this.UsedForDefaultValues;
                return Color.Empty;
            }
        }
    }
}
