using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;

namespace ControlLibrary2015.Xml
{
    public static partial class SerializeStatic
    {
        /// <summary>
        /// The inverse of Serialize(Type, XmlTextWriter): each child of the class element sets the
        /// non-public static field of the same name. Fields missing from the file keep their values.
        /// </summary>
        private static bool Deserialize(Type staticClass, XmlReader xmlReader)
        {
            xmlReader.MoveToContent();
            if (xmlReader.IsEmptyElement)
                return true;
            xmlReader.ReadStartElement(staticClass.Name);
            while (xmlReader.MoveToContent() == XmlNodeType.Element)
            {
                FieldInfo item = staticClass.GetField(xmlReader.Name, BindingFlags.NonPublic | BindingFlags.Static);
                // Unknown elements and constants (written too, but not settable) are skipped.
                if (item == null || item.IsLiteral)
                {
                    xmlReader.Skip();
                    continue;
                }
                Type t = item.FieldType;
                if (t.GetInterface("IDictionary") != null || t.GetInterface("IList") != null)
                {
                    item.SetValue(null, Deserialize(item.Name, t, xmlReader));
                }
                else
                {
                    item.SetValue(null, TypeDescriptor.GetConverter(t).ConvertFromString(xmlReader.ReadElementContentAsString()));
                }
            }
            return true;
        }
    }
}
