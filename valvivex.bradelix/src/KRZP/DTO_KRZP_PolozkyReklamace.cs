/*
 * Describes the person a complaint concerns: names, birth surname, birth date, sex, residence
 * address and documents, serialized to both XML and JSON. String values sit in private fields and
 * every read goes through ToJsonValue. The birth date is a nullable DateTime for JSON, with a
 * string twin for XML. That twin writes the yyyy-MM-ddTHH:mm:ss format, and text that
 * DateTime.TryParse rejects becomes null rather than an error. For example, 1985-03-07 is read as
 * midnight and written back as 1985-03-07T00:00:00.
 */
using System;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_PolozkyReklamace
    {
        /// <summary>
        /// Raw first name as assigned; the Jmeno getter hands it out through ToJsonValue, never
        /// directly.
        /// </summary>
        private string _jmeno;
        /// <summary>Json serializable: jmeno</summary>
        [XmlElement(ElementName = "jmeno"), JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get { return _jmeno.ToJsonValue(); } set { _jmeno = value; } }

        /// <summary>
        /// Raw surname; like the first name, it is read only through ToJsonValue in the Prijmeni
        /// getter.
        /// </summary>
        private string _prijmeni;
        /// <summary>Json serializable: prijmeni</summary>
        [XmlElement(ElementName = "prijmeni"), JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get { return _prijmeni.ToJsonValue(); } set { _prijmeni = value; } }

        /// <summary>
        /// Birth surname. The XML element is the all-lowercase rodneprijmeni, while the JSON key
        /// keeps the camel-case rodnePrijmeni.
        /// </summary>
        private string _rodnePrijmeni;
        /// <summary>Json serializable: rodnePrijmeni</summary>
        [XmlElement(ElementName = "rodneprijmeni"), JsonProperty(PropertyName = "rodnePrijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string RodnePrijmeni { get { return _rodnePrijmeni.ToJsonValue(); } set { _rodnePrijmeni = value; } }

        /// <summary>Json serializable: datumNarozeni</summary>
        [XmlIgnore, JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DatumNarozeni { get; set; }
        /// <summary>XSD serializable: datumnarozeni</summary>
        [XmlElement(ElementName = "datumnarozeni"), JsonIgnore]
        public string DatumNarozeniString { get { return DatumNarozeni.HasValue ? DatumNarozeni.Value.ToString("yyyy-MM-ddTHH:mm:ss") : null; } set { DatumNarozeni = value == null ? (DateTime?)null : (DateTime.TryParse(value, out DateTime dt) ? dt : (DateTime?)null); } }

        /// <summary>
        /// Sex is stored as plain text; the setter assigns whatever it is given without checking
        /// it.
        /// </summary>
        private string _pohlavi;
        /// <summary>Json serializable: pohlavi</summary>
        [XmlElement(ElementName = "pohlavi"), JsonProperty(PropertyName = "pohlavi", NullValueHandling = NullValueHandling.Ignore)]
        public string Pohlavi { get { return _pohlavi.ToJsonValue(); } set { _pohlavi = value; } }

        /// <summary>Json serializable: AdresaPobytu</summary>
        [XmlElement(ElementName = "adresapobytu"), JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Adresa AdresaPobytu { get; set; }
        
        /// <summary>Json serializable: Doklady</summary>
        [XmlElement(ElementName = "doklady"), JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Doklady Doklady { get; set; }
    }
    #endregion DTO

}
