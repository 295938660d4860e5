/*
 * Holds the hash, issuer and serial number strings from the sslcertifikat element of the
 * configuration.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    public class ContractSslCertificate : System.IDisposable
    {
        [XmlElement(ElementName = "hash")]
        public string Hash { get; set; }

        [XmlElement(ElementName = "issuer")]
        public string Issuer { get; set; }

        [XmlElement(ElementName = "serialnumber")]
        public string SerialNumber { get; set; }

        [XmlIgnore]
        public bool Disposing { get; set; }

        /// <summary>
        /// Holds no resources; Dispose only sets the flag, so repeated calls return early.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }
    }
}
