using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace ControlLibrary2015.DESIGN
{
    /// <summary>
    /// Expandable converter for the settings classes shown in the property grid. For designer code
    /// it gives the parameterless constructor as an incomplete InstanceDescriptor, so the
    /// serializer writes "new T()" and then the changed properties.
    /// </summary>
    public class GenericTypeConverter<T> : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is T)
            {
                ConstructorInfo ctor = value.GetType().GetConstructor(Type.EmptyTypes);
                if (ctor != null)
                {
                    return new InstanceDescriptor(ctor, null, false);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
