/*
 * Builds the <result><item>…</item></result> XML reply for a patient lookup. The constructor
 * creates the item, which creates its patient detail, so a fresh instance serializes without null
 * checks, and Dispose passes down the same chain. ItemPac is a separate holder of a patient detail
 * under an <item> root.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [XmlRootAttribute(ElementName = "result", Namespace = "")]
    public class PacientByJmenoPrijmeni : System.IDisposable
    {
        [XmlElement(ElementName = "item")]
        public Item item { get; set; }

        public PacientByJmenoPrijmeni()
        {
            item = new Item();
        }

        /// <summary>
        /// XmlWriter.Create with default settings writes an XML declaration, and because the target
        /// is a StringWriter, the declaration names UTF-16 as the encoding.
        /// </summary>
        public string SaveToString()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            string str = "";
            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                {
                    serializer.Serialize(xmlWriter, this);
                    str = writer.ToString();
                }
            }

            return str;
        }
        public void Dispose()
        {
            item.Dispose();
        }
    }

    [ComVisible(false)]
    [XmlRootAttribute(ElementName = "item")]
    public class ItemPac
    {
        public PacientDetail pacient { get; set; }

        public ItemPac()
        {
            pacient = new PacientDetail();
        }
    }
}
