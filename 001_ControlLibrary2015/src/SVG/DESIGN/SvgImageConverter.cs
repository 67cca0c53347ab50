/*
 * A type converter that lets the designer build an SvgImage from a byte[] and turn one into a
 * byte[] or text, handing all other cases to GenericTypeConverter<SvgImage>.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.SVG.DESIGN
{
    internal class SvgImageConverter : GenericTypeConverter<SvgImage>
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(byte[]))
            {
                return true;
            }

            // InstanceDescriptor is refused here, before the base class is asked.
            if (sourceType == typeof(InstanceDescriptor))
            {
                return false;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            try
            {
                if (value is byte[])
                {
                    // If the SvgImage constructor throws, the catch falls back to the base
                    // conversion.
                    return new SvgImage((byte[])value);
                }
                return base.ConvertFrom(context, culture, value);
            }
            catch (Exception)
            {
                return base.ConvertFrom(context, culture, value);
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(byte[]))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            try
            {
                if (destinationType == null)
                {
                    throw new System.ArgumentNullException("SvgImageConverter.ConvertTo: destinationType is null");
                }

                if (destinationType == typeof(string))
                {
                    if (value == null)
                    {
                        // A null image is shown as the text "(==none==)".
                        return "(==none==)";
                    }
                    else
                    {
                        return ((SvgImage)value).ToString();
                    }
                }

                if (destinationType == typeof(byte[]))
                {
                    if (value == null)
                    {
                        // A null image becomes an empty array, not null.
                        return new byte[0] { };
                    }
                    SvgImage f = (SvgImage)value;
                    return f.XmlByte;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            catch (Exception)
            {

            }

            // Any exception in the try ends here and yields null, including the
            // ArgumentNullException for a null destinationType and a failed cast.
            return null;
        }
    }
}
