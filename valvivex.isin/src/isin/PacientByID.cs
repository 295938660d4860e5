/*
 * Reads a patient lookup result from XML into one PacientDetail. It accepts both a flat
 * result/item layout and one where the fields sit under item/pacient.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)
    , ClassInterface(ClassInterfaceType.None)
    , XmlRoot(ElementName = "result", Namespace = "")]
    public class PacientByID
    {
        public PacientByID()
        {
            this.pacient = new PacientDetail();
        }

        [XmlElement("item")]
        public PacientDetail pacient { get; set; }

        public static PacientByID Load(string xmlString)
        {
            // Kvuli rozdilum API si to musim osetrit
            var doc = new XmlDocument();
            doc.LoadXml(xmlString);
            // <result><item><pacient><jmeno>..</jmeno></pacient></item></result> is rebuilt as
            // <result><item><jmeno>..</jmeno></item></result>. Only each child's name and text are
            // kept, so nested markup and attributes are dropped.
            if(doc.DocumentElement.SelectSingleNode("item/pacient") != null)
            {
                var result = new XDocument(
                    new XElement("result",
                        new XElement("item")
                    ));
                foreach(XmlElement child in doc.DocumentElement.SelectSingleNode("item/pacient"))
                {
                    result.Root.Element("item").Add(new XElement(child.Name, child.InnerText));
                }
                xmlString = result.Root.ToString();
            }
            // The root must be named result with no namespace, or Deserialize throws.
            var ser = new XmlSerializer(typeof(PacientByID));
            using (TextReader tr = new StringReader(xmlString))
            {
                return (PacientByID)ser.Deserialize(tr);
            }
        }
    }
}
