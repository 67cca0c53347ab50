/*
 * Compares fonts by their defining properties, and converts fonts to and from invariant-culture
 * strings, returning null when a conversion fails.
 */
using System.Drawing;

namespace ControlLibrary2015.Extensions.Font
{
    public static class FontExtensions
    {
        public static bool FontEquals(this System.Drawing.Font font, System.Drawing.Font other)
        {
            //Mandatory param check 
            if (font == other)
                return true;
            if (font == null || other == null)
                return false;
            // Two separately created fonts with the same name, size, style, unit, character set
            // and vertical flag count as equal here.
            return font.Name == other.Name && font.Size == other.Size && font.Style == other.Style && font.Unit == other.Unit
                && font.GdiCharSet == other.GdiCharSet && font.GdiVerticalFont == other.GdiVerticalFont;
        }
        /// <summary>
        /// Within this class the nested name hides System.Drawing.FontConverter, so the framework
        /// converter is always named in full.
        /// </summary>
        public static class FontConverter
        {
            public static string ToString(System.Drawing.Font font)
            {
                try
                {
                    System.Drawing.FontConverter converter = new System.Drawing.FontConverter();
                    // An invariant string reads the same under any culture, for example in the
                    // decimal point of the size.
                    return converter.ConvertToInvariantString(font);
                }
                catch
                {
                    return null;
                }
            }
            public static System.Drawing.Font FromString(string font)
            {
                try
                {
                    System.Drawing.FontConverter converter = new System.Drawing.FontConverter();
                    return converter.ConvertFromInvariantString(font) as System.Drawing.Font;
                }
                catch
                {
                    // Any conversion error, including one from a malformed string, gives null
                    // instead of an exception.
                    return null;
                }
            }

        }
    }
}
