/*
 * Two static XML helpers: one builds an element only when it has a value, the other re-indents an
 * XML string.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class XTools
    {
        public static XElement AddElement(string element, string hodnota)
        {
            if (!string.IsNullOrEmpty(hodnota))
            {
                // Only trailing whitespace is trimmed. Null or "" returns null, and XElement
                // construction and Add skip null content.
                return new XElement(element, hodnota.TrimEnd());
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Formatovani zobrazeni xml ve fomatu
        /// </summary>
        public static string formatXML(string xml)
        {
            string retXML = "";

            if (string.IsNullOrEmpty(xml))
                return retXML;

            // The XML is parsed, written indented as UTF-16 into memory, then read back. Malformed
            // XML is caught and returns "".
            MemoryStream memStream = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(memStream, System.Text.Encoding.Unicode);
            XmlDocument xDoc = new XmlDocument();
            try
            {
                xDoc.LoadXml(xml);
                xmlWriter.Formatting = Formatting.Indented;
                xDoc.WriteContentTo(xmlWriter);
                xmlWriter.Flush();
                memStream.Flush();
                memStream.Position = 0;
                StreamReader sReader = new StreamReader(memStream);
                retXML = sReader.ReadToEnd();
                memStream.Close();
                xmlWriter.Close();
            }
            catch (XmlException) { }
            return retXML;
        }
    }
}
