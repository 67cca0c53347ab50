using System;
using System.ComponentModel;

namespace ControlLibrary2015.DESIGN
{
    /// <summary>
    /// Shows a string property as read-only text in the property grid; the value is changed only
    /// through the property's editor.
    /// </summary>
    public class ReadOnlyConverter : StringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }
}
