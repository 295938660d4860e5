/*
 * Holds the name, title and number fields of the pracovnik attached to a DavkaDto. XmlSerializer
 * writes rodneCislo as nrzpRodneCislo, while Json.NET keeps rodneCislo.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)
    , ClassInterface(ClassInterfaceType.None)]
    public class Pracovnik
    {
        public string nrzpCislo { get; set; }
        [XmlElement("nrzpRodneCislo")]
        public string rodneCislo { get; set; }
        public string jmeno { get; set; }
        public string prijmeni { get; set; }
        public string titulPred { get; set; }
        public string titulZa { get; set; }
        public string pcz { get; set; }
    }
}
