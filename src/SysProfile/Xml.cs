/*
 * Keeps settings in one XML file that is loaded from disk on every read and every write, so
 * nothing is cached between calls and each call sees the file as it is then. GetValue and SetValue
 * both locate an entry through FindEntry, which builds an XPath path from the section and entry
 * names after Quote turns each into a literal. SetValue creates the file, the section or the entry
 * as needed, then saves the whole document back.
 */
using System.IO;
using System.Xml;

namespace LorvaTia.SysProfile
{
    /// <summary>
    /// Settings in an XML file: &lt;profile&gt;&lt;section name="..."&gt;&lt;entry name="..."&gt;value&lt;/entry&gt;.
    /// A file that does not exist reads as defaults and is created by the first SetValue.
    /// </summary>
    public class Xml : Profile
    {
        public Xml(string fileName) : base(fileName)
        {
        }

        public override object GetValue(string section, string entry)
        {
            // With no file every entry reads as missing, so the typed overloads return their
            // defaults.
            if (!File.Exists(this.Name))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.Load(this.Name);
            XmlNode node = FindEntry(document, section, entry);
            // An entry that exists but is empty returns "", not null, so the typed string overload
            // returns "" instead of its default.
            return node == null ? null : node.InnerText;
        }

        public override void SetValue(string section, string entry, object value)
        {
            XmlDocument document = new XmlDocument();
            if (File.Exists(this.Name))
            {
                document.Load(this.Name);
            }
            else
            {
                // A new document gets the declaration and the profile root, because both lookups
                // search the children of DocumentElement.
                document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
                document.AppendChild(document.CreateElement("profile"));
            }
            XmlNode node = FindEntry(document, section, entry);
            if (node == null)
            {
                // Only reached when the entry is missing; the section may still exist, and reusing
                // it avoids a second section element with the same name.
                XmlElement sectionNode = (XmlElement)document.DocumentElement.SelectSingleNode("section[@name=" + Quote(section) + "]");
                if (sectionNode == null)
                {
                    sectionNode = document.CreateElement("section");
                    sectionNode.SetAttribute("name", section);
                    document.DocumentElement.AppendChild(sectionNode);
                }
                XmlElement entryNode = document.CreateElement("entry");
                entryNode.SetAttribute("name", entry);
                node = sectionNode.AppendChild(entryNode);
            }
            // A null value is stored as an empty entry, which later reads back as "" rather than
            // as missing.
            node.InnerText = value == null ? "" : value.ToString();
            // Each call rewrites the whole file, so setting several entries costs one load and one
            // save apiece.
            document.Save(this.Name);
        }

        private static XmlNode FindEntry(XmlDocument document, string section, string entry)
        {
            return document.DocumentElement.SelectSingleNode("section[@name=" + Quote(section) + "]/entry[@name=" + Quote(entry) + "]");
        }

        /// <summary>
        /// A name as an XPath literal.
        /// </summary>
        private static string Quote(string name)
        {
            // A name containing a single quote is wrapped in double quotes instead, e.g. it's
            // becomes "it's", so the quote does not end the literal early.
            return name.Contains("'") ? "\"" + name + "\"" : "'" + name + "'";
        }
    }
}
