using System.Drawing;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.SVG;

namespace ControlLibrary2015.Buttons.Classes
{
    /// <summary>
    /// Class contains properties of the svg image for a button
    /// </summary>
    public class SVGImageButton : SVGImage
    {
        /// <summary>
        /// The color of the SVGImage, uses lookandfeel color if not set
        /// </summary>
        internal override Color DefaultFillColor
        {
            get
            {
                // An instance that serves as the source of default values has no fill colour of
                // its own, so this returns Empty and does not refer back to itself.
                if (UsedForDefaultValues)
                    return Color.Empty;
                // Other buttons take their fill colour from the shared default button look.
                return DEFAULT_VALUES.DefaultButtonLook.SVGImage.FillColor;
            }
        }
    }
}
