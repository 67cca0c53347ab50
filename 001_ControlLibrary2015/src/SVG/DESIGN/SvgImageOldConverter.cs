/*
 * Type converter for SvgImageOld, used by the designer and the property grid. It accepts a
 * SvgImageOld or a byte array as input and produces a string, a byte array or a copy of the image
 * as output. Exceptions during conversion are swallowed: ConvertFrom falls back to the base
 * converter, and ConvertTo returns null.
 */
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.PictureBoxes;
using ControlLibrary2015.PictureBoxes.Classes;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;

namespace ControlLibrary2015.SVG.DESIGN
{
    internal class SvgImageOldConverter : GenericTypeConverter<SvgImageOld>
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(byte[]))
                return true;

            if (sourceType == typeof(SvgImageOld))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            try
            {
                // An existing image is returned unchanged; a byte array is wrapped in a new
                // SvgImageOld.
                if (value is SvgImageOld)
                    return (SvgImageOld)value;

                
                byte[] img = value as byte[];
                if (img != null)
                    return new SvgImageOld(img);

                return base.ConvertFrom(context, culture, value);
            }
            catch (Exception ex)
            {

            }
            // Reached only after an exception. It retries the base conversion outside the try
            // block, so a second failure propagates to the caller.
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Each destination type queried is logged before the answer is returned.
            DEBUG.Log(destinationType.AssemblyQualifiedName);
            if (destinationType == typeof(byte[]))
                return true;

            if (destinationType == typeof(SvgImageOld))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// Converts the given value object to the specified type, using the arguments.
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            try
            {
                // This exception is caught below, so a null destination type yields null rather
                // than an error.
                if (destinationType == null)
                    throw new ArgumentNullException("SvgImageConverter.ConvertTo: destinationType is null");


                if (destinationType == typeof(String))
                {
                    // Null becomes "(none)" for strings and an empty array for bytes.
                    if (value == null)
                        return "(none)";
                    return ((SvgImageOld)value).ToString();
                }

                if (destinationType == typeof(byte[]))
                {
                    if (value == null)
                        return new byte[0];
                    return ((SvgImageOld)value).XmlByte;
                }

                if (destinationType == typeof(SvgImageOld))
                {
                    if (value == null)
                        return null;
                    // Builds a new instance from XmlByte, FillColor and ImageSize, so the result
                    // is a different object from the input.
                    SvgImageOld si = (SvgImageOld)value;
                    SvgImageOld svgImg = new SvgImageOld()
                    {
                        XmlByte = si.XmlByte,
                        FillColor = si.FillColor,
                        ImageSize = si.ImageSize
                    };
                    return svgImg;
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
            catch (Exception ex)
            {
            }
            // Any failure, including a value that is not a SvgImageOld, ends here with null.
            return null;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Lets the property grid expand the value to show its properties.
            return true;
        }
    }
}
