/*
 * XML item carrying a result message, a patient detail and a result string that defaults to
 * "PacientNalezen" unless set; disposing the item disposes the patient detail, which the
 * constructor always creates.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)]
    [XmlRootAttribute(ElementName = "item")]
    public class Item : System.IDisposable
    {
        [XmlElement(ElementName = "vysledekZprava")]
        public string VysledekZprava { get; set; }

        [XmlElement(ElementName = "pacient")]
        public PacientDetail pacient { get; set; }

        [XmlElement(ElementName = "vysledek")]
        public string Vysledek { get; set; } = "PacientNalezen";

        public Item()
        {
            pacient = new PacientDetail();
        }

        public void Dispose()
        {
            pacient.Dispose();
        }
    }
}
