using System;
using System.Linq;
using ControlLibrary2015;
using ControlLibrary2015.Extensions.IO;
using System.ComponentModel;
using System.Xml;

namespace ControlLibrary2015.Xml
{
    /// <summary>
    /// O clasa pentru salvarea setarilor in format XML.
    /// Setarile vor fi salvate in folderul Settings al aplicatiei!
    /// </summary>
    [Description("O clasa pentru salvarea setarilor in format XML. Setarile vor fi salvate in folderul Settings al aplicatiei!")]
    public class XmlSettings
    {
        /// <summary>
        /// Calea fisierului de setari XML
        /// </summary>
        private string _documentPath;
        private XmlDocument _xmlDocument = new XmlDocument();
        private bool _readFailed;
        private string RootNode { get; set; } = "settings";
        public XmlSettings(string fileName, string rootNode = "settings")
        {
            // The settings file always lives in the application's settings folder. fileName is
            // taken relative to that folder.
            _documentPath = $"{IOExtensions.GetSettingsFolder()}//{fileName}";

            RootNode = rootNode;
            // If the file is missing or cannot be parsed, an empty root is used, and the next save
            // overwrites the file on disk. A file that exists but cannot be read now (locked, no
            // rights) is never overwritten.
            try
            {
                //Deschidere document
                _xmlDocument.Load(_documentPath);
            }
            catch (Exception ex)
            {
                _readFailed = !(ex is XmlException) && System.IO.File.Exists(_documentPath);
                //Crearea documentului
                _xmlDocument.LoadXml($"<{ RootNode}></{ RootNode}>");
            }
        }

        /// <summary>
        /// Obtin instanta xml document
        /// </summary>
        public XmlDocument XmlDocument
        {
            get { return _xmlDocument; }
        }

        /// <summary>
        /// Obtine o setare
        /// </summary>
        /// <param name="xPath">Calea generala XPath care duce la setarea dorita</param>
        public string GetSetting(string xPath, string defaultValue)
        {
            try
            {
                // xPath is relative to the root element. For example, "ui/color" is looked up as
                // "settings/ui/color".
                XmlNode node = _xmlDocument.SelectSingleNode($"{RootNode}/{xPath}");

                //daca nu exista cheia se va returna o valoare
                //daca valoarea din xml este goala se transmite valoarea default
                if (node != null)
                    return Functions.IsNullOrEmpty(node.InnerText) ? defaultValue : node.InnerText;
                else
                {
                    // A missing key is written to the file with its default value, so it appears
                    // there for later editing.
                    PutSetting(xPath, defaultValue);
                    return defaultValue;
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        public void PutSetting(string xPath, string value)
        {
            // Null or empty values are never stored. A missing key asked for with an empty default
            // therefore creates no node.
            if (string.IsNullOrEmpty(value)) return;
            XmlNode node = _xmlDocument.SelectSingleNode($"{RootNode}/{xPath}");
            if (node == null)
            {
                node = CreateMissingNode($"{RootNode}/{xPath}");
            }
            node.InnerText = value;

            //Salvez fisierul
            Save();
        }

        /// <summary>
        /// Obtine setarea
        /// </summary>
        public string GetSettingDefaultAttribute(string xPath, string defaultValue)
        {
            XmlNode node = _xmlDocument.SelectSingleNode($"{RootNode}/{xPath}");
            if (node == null)
            {
                PutSettingDefaultAttribute(xPath, defaultValue);
                return defaultValue;
            }
            else
            {
                // This throws when the node exists but has no "default" attribute. Unlike
                // GetSetting, there is no catch here.
                return node.Attributes["default"].Value;
            }
        }
        /// <summary>
        /// Atribut Default pentru nodul
        /// </summary>
        public void PutSettingDefaultAttribute(string xPath, string value)
        {
            XmlNode node = _xmlDocument.SelectSingleNode($"{RootNode}/{xPath}");
            if (node == null)
            {
                node = CreateMissingNode($"{RootNode}/{xPath}");
                node.InnerText = value;

                XmlAttribute attr = _xmlDocument.CreateAttribute("default");
                attr.Value = value;
                node.Attributes.Append(attr);
            }
            else
            {
                // The text is changed only when it still equals the old default, so a value the
                // user has changed is kept when the default changes.
                if (node.Attributes["default"] == null)
                {
                    XmlAttribute attr = _xmlDocument.CreateAttribute("default");
                    attr.Value = value;
                    node.Attributes.Append(attr);
                }
                if (node.Attributes["default"].Value == node.InnerText)
                {
                    node.InnerText = value;
                }
                node.Attributes["default"].Value = value;
            }
            //Save file
            Save();
        }

        /// <summary>
        /// This builds every missing element along a slash-separated path, one segment at a time,
        /// and returns the last element.
        /// </summary>
        private XmlNode CreateMissingNode(string xPath)
        {
            string[] splitPath = xPath.Split('/');

            string tempExist = "";
            var oldNode = _xmlDocument.SelectSingleNode(RootNode);
            foreach (var node in splitPath)
            {
                // tempExist collects the path prefix up to the current segment, for example
                // "settings", then "settings/ui".
                tempExist += node;
                if (_xmlDocument.SelectSingleNode(tempExist)==null)
                {
                    // Appending a new child keeps the existing children and adds an empty
                    // element for the missing segment.
                    oldNode.AppendChild(_xmlDocument.CreateElement(node));
                }
                //Schimb ultimul element
                oldNode = _xmlDocument.SelectSingleNode(tempExist);
                tempExist += "/";
            }
            return oldNode;
        }
        /// <summary>
        /// Obtin nodul specificat
        /// </summary>
        public XmlNode GetNode(string xPath)
        {
            XmlNode node = _xmlDocument.SelectSingleNode($"{RootNode}/{xPath}");
            if (node == null)
            {
                node = CreateMissingNode($"{RootNode}/{xPath}");
            }
            return node;
        }
        /// <summary>
        /// Obtin nodurile
        /// </summary>
        public XmlNodeList GetNodes(string xPath)
        {
            return _xmlDocument.SelectNodes($"{RootNode}/{xPath}");
        }
        /// <summary>
        /// Save xml
        /// </summary>
        public void Save()
        {
            // The whole document is rewritten on each call, and every Put method calls this.
            if (_readFailed) return;
            _xmlDocument.Save(_documentPath);
        }
    }
}
