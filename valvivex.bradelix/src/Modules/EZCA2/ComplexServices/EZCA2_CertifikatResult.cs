/*
 * Collects what one successful certificate run produced: the saved .pfx path, its hash, serial
 * number, issuer, validity bounds as text, the local download time, the password taken from the
 * request and the request's iczid.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.EZCA2.ComplexServices
{
    /// <summary>
    /// Reprezentuje výsledek jednoho úspěšného průchodu workflow generování certifikátu.
    /// </summary>
    [ComVisible(false)]
    internal class EZCA2_CertifikatResult
    {
        [XmlElement(ElementName = "soubor")]
        public string SouborCesta { get; set; }

        [XmlElement(ElementName = "hash")]
        public string Hash { get; set; }

        [XmlElement(ElementName = "seriovecislo")]
        public string SerioveCislo { get; set; }

        [XmlElement(ElementName = "issuer")]
        public string Issuer { get; set; }

        [XmlElement(ElementName = "platnostod")]
        public string PlatnostOd { get; set; }

        [XmlElement(ElementName = "platnostod")]
        public string PlatnostDo { get; set; }

        [XmlElement(ElementName = "datumstazeni")]
        public string DatumStazeni { get; set; }

        [XmlElement(ElementName = "heslocertifikatu")]
        public string HeslokCertifikatu { get; set; }

        /// <summary>
        /// Set by EZCA2_CertifikatRunner from the iczid returned when the request was created;
        /// outside the assembly it is read-only.
        /// </summary>
        [XmlElement(ElementName = "iczid")]
        public string IczId { get; internal set; }
    }
}
