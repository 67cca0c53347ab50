/*
 * Writes the non-public static fields of a type to an XML file and reads such a file back. The
 * public Serialize builds the whole document in a memory buffer through the private overload, then
 * writes the buffer to disk. That overload walks the fields: lists and dictionaries go through
 * XmlSerializer with the field name as the root element, and other values are written as text
 * through their TypeConverter. Deserialize opens the file with external resolution turned off and
 * passes the reader to another Deserialize overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace ControlLibrary2015.Xml
{
    public static partial class SerializeStatic
    {
        /// <summary>
        /// Serializarea unei clase static xml
        /// </summary>
        /// <returns>true daca reuseste</returns>
        public static bool Serialize(Type staticClass, string fileName)
        {
            XmlTextWriter xmlWriter = null;
            try
            {
                //create file
                if (!File.Exists(fileName))
                {
                    // An empty file is created first if none exists; the document is built in
                    // memory and written to the path only once it is complete.
                    File.WriteAllText(fileName, "");
                }
                // Because the document goes to disk only after it is complete, an exception leaves
                // the file with its earlier contents, or empty if it was just created.
                MemoryStream buffer = new MemoryStream();
                xmlWriter = new XmlTextWriter(buffer, System.Text.Encoding.UTF8)
                {
                    Formatting = Formatting.Indented
                };
                // The writer is flushed and closed in finally, whether serialization succeeds
                // or fails.
                xmlWriter.WriteStartDocument();
                Serialize(staticClass, xmlWriter);
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                File.WriteAllBytes(fileName, buffer.ToArray());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (xmlWriter != null)
                {
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
        }

        private static void Serialize(string name, Object obj, XmlTextWriter xmlWriter)
        {
            // The runtime type is used, so a field declared as an interface or base type is
            // serialized as its concrete type.
            Type type = obj.GetType();
            XmlAttributeOverrides xaos = new XmlAttributeOverrides();
            XmlAttributes xas = new XmlAttributes();
            // Renames the root to the field name, so a List<string> field _items is written as
            // <_items> instead of <ArrayOfString>.
            xas.XmlRoot = new XmlRootAttribute(name);
            xaos.Add(type, xas);
            var serializer = new XmlSerializer(type, xaos);
            serializer.Serialize(xmlWriter, obj);
        }

        private static bool Serialize(Type staticClass, XmlTextWriter xmlWriter)
        {
            // Only non-public static fields are read; public static fields and instance fields are
            // never written.
            FieldInfo[] fieldInfos = staticClass.GetFields(BindingFlags.NonPublic | BindingFlags.Static);
            xmlWriter.WriteStartElement(staticClass.Name);
            foreach (FieldInfo item in fieldInfos)
            {
                // Fields marked [NonSerialized] are left out.
                if (item.IsNotSerialized == false)
                {
                    string name = item.Name;
                    string vstr = null;
                    Type t = item.FieldType;
                    Object obj = item.GetValue(t);
                    // A null field writes no element at all.
                    if (obj != null)
                    {
                        // Matches by interface name, so List<T> and Dictionary<TKey,TValue>
                        // qualify through the non-generic IList and IDictionary they implement.
                        if (t.GetInterface("IDictionary") != null || t.GetInterface("IList") != null)
                        {
                            Serialize(name, obj, xmlWriter);
                        }
                        else
                        {
                            // A simple value is stored as the converter's string, so an int field
                            // _count holding 5 becomes <_count>5</_count>.
                            vstr = TypeDescriptor.GetConverter(item.FieldType).ConvertToString(obj);
                            xmlWriter.WriteStartElement(name);
                            xmlWriter.WriteString(vstr);
                            xmlWriter.WriteEndElement();
                        }
                    }
                }
            }
            xmlWriter.WriteEndElement();
            return true;
        }

        public static bool Deserialize(Type staticClass, string fileName)
        {
            XmlReader xmlReader = null;
            try
            {
                // A missing file counts as success and leaves every field as it was.
                if (File.Exists(fileName) == false)
                    return true;
                // With a null XmlResolver, the reader does not fetch external DTDs or entities.
                xmlReader = new XmlTextReader(fileName) { XmlResolver = null };

                Deserialize(staticClass, xmlReader);
                return true;
            }
            catch (Exception)
            {
                // Any read or parse error is reported only as false.
                return false;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                    xmlReader = null;
                }
            }
        }

        /// <summary>
        /// Mirrors the private Serialize overload. The same root-name override is needed so that
        /// the element written under the field name is recognised on reading.
        /// </summary>
        private static object Deserialize(string name, Type type, XmlReader xmlReader)
        {
            XmlAttributeOverrides xaos = new XmlAttributeOverrides();
            XmlAttributes xas = new XmlAttributes();
            xas.XmlRoot = new XmlRootAttribute(name);
            xaos.Add(type, xas);
            var serializer = new XmlSerializer(type, xaos);
            return serializer.Deserialize(xmlReader);
        }
    }
}
