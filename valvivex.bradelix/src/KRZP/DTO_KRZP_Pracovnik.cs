using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Pracovnik
    {
        /// <summary>Json serializable: datumNarozeni</summary>
        [XmlIgnore, JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(DateConverter))]
        public DateTime? DatumNarozeni { get; set; }
        /// <summary>XSD serializable: datumnarozeni</summary>
        [XmlElement(ElementName = "datumnarozeni"), Newtonsoft.Json.JsonIgnore]
        public string DatumNarozeniString { get { return DatumNarozeni.HasValue ? DatumNarozeni.Value.ToString("yyyy-MM-dd") : null; } set { DatumNarozeni = value == null ? (DateTime?)null : (DateTime.TryParse(value, out DateTime dt) ? dt : (DateTime?)null); } }

        /// <summary>
        /// In XML the birth date is written as yyyy-MM-dd. An unparsable string becomes null
        /// without any error, so a bad date just drops the filter.
        /// </summary>
        private string _jmeno;
        /// <summary>Json serializable: jmeno</summary>
        [XmlElement(ElementName = "jmeno"), JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get { return _jmeno.ToJsonValue(); } set { _jmeno = value; } }

        /// <summary>
        /// The surname is dropped from JSON when null, like the first name.
        /// </summary>
        private string _prijmeni;
        /// <summary>Json serializable: prijmeni</summary>
        [XmlElement(ElementName = "prijmeni"), JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get { return _prijmeni.ToJsonValue(); } set { _prijmeni = value; } }
    }
    #endregion DTO
}
