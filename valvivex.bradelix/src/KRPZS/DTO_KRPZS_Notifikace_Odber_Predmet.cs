/*
 * Serializable data holders for KRPZS requests: a notification subscription subject and a
 * complaining party. Each string property keeps a raw backing field and returns it through
 * ToJsonValue(true), so the XML serializer and Json.NET both serialize that returned value, not
 * the raw field. XML element names are all lowercase, while JSON names use camelCase, so the two
 * wire formats differ in spelling.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
    /***************************************************************/

    public class DTO_KRPZS_Notifikace_Odber_Predmet
    {
        /// <summary>
        /// Backing fields hold exactly what was assigned; only the getters apply ToJsonValue(true).
        /// </summary>
        private string _ico;
        private string _predmetTyp;

        /// <summary>
        /// NullValueHandling.Ignore drops the JSON member when the getter returns null, so whether
        /// "ico" appears depends on what ToJsonValue(true) yields for the stored value.
        /// </summary>
        [XmlElement(ElementName = "ico")] [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)] public string Ico { get { return _ico.ToJsonValue(true); } set { _ico = value; } }
        [XmlElement(ElementName = "predmettyp")] [JsonProperty(PropertyName = "predmetTyp", NullValueHandling = NullValueHandling.Ignore)] public string PredmetTyp { get { return _predmetTyp.ToJsonValue(true); } set { _predmetTyp = value; } }
    }

    /***************************************************************/

    [Serializable]
    [ComVisible(false)]
    public class DTO_KRPZS_Reklamujici
    {
        /// <summary>
        /// Raw backing fields for the four string properties; SubjektId has no backing field and no
        /// conversion.
        /// </summary>
        private string _email;
        private string _jmeno;
        private string _prijmeni;
        private string _subjektTyp;

        /// <summary>
        /// SubjektId is a non-nullable int, so NullValueHandling.Ignore never applies to it and
        /// JSON always carries "subjektId", with 0 when it was never set.
        /// </summary>
        [XmlElement(ElementName = "subjektid")] [JsonProperty(PropertyName = "subjektId" , NullValueHandling = NullValueHandling.Ignore)] public int SubjektId { get; set; }
        [XmlElement(ElementName = "email")] [JsonProperty(PropertyName = "email" , NullValueHandling = NullValueHandling.Ignore)] public string Email { get { return _email.ToJsonValue(true); } set { _email = value; } }
        [XmlElement(ElementName = "jmeno")] [JsonProperty(PropertyName = "jmeno" , NullValueHandling = NullValueHandling.Ignore)] public string Jmeno { get { return _jmeno.ToJsonValue(true); } set { _jmeno = value; } }
        [XmlElement(ElementName = "prijmeni")] [JsonProperty(PropertyName = "prijmeni" , NullValueHandling = NullValueHandling.Ignore)] public string Prijmeni { get { return _prijmeni.ToJsonValue(true); } set { _prijmeni = value; } }
        [XmlElement(ElementName = "subjekttyp")] [JsonProperty(PropertyName = "subjektTyp" , NullValueHandling = NullValueHandling.Ignore)] public string SubjektTyp { get { return _subjektTyp.ToJsonValue(true); } set { _subjektTyp = value; } }
    }


    /***************************************************************/
}
