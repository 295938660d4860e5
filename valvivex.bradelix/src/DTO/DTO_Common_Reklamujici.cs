/*
 * Complaining party: a numeric subject ID plus email, first name, surname and subject type, with
 * the strings read back through ToJsonValue(true). SubjektId is a plain int, so
 * NullValueHandling.Ignore never applies to it, and both formats write 0 when it was never set.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Reklamující subjekt.
    /// </summary>
    [Serializable]
    public class DTO_Common_Reklamujici
    {
        /// <summary>
        /// ID subjektu v ISKPS.
        /// </summary>
        [XmlElement(ElementName = "idsubjektu")]
        [JsonProperty(PropertyName = "idSubjektu", NullValueHandling = NullValueHandling.Ignore)]
        public int SubjektId { get; set; }

        /// <summary>
        /// Backing field: the setter keeps the raw value and only the getter applies
        /// ToJsonValue(true).
        /// </summary>
        private string _email;
        /// <summary>
        /// Email subjektu
        /// </summary>
        [XmlElement(ElementName = "email")]
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get => _email.ToJsonValue(true); set => _email = value; }

        private string _jmeno;
        /// <summary>
        /// Jméno subjektu v ISKPS.
        /// </summary>
        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get => _jmeno.ToJsonValue(true); set => _jmeno = value; }

        private string _prijmeni;
        /// <summary>
        /// Příjmení subjektu v ISKPS.
        /// </summary>
        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get => _prijmeni.ToJsonValue(true); set => _prijmeni = value; }

        /// <summary>
        /// Kept as any string. The E and U codes from the summary are not checked here, so other
        /// letters are accepted as well.
        /// </summary>
        private string _typSubjektu;
        /// <summary>
        /// Typ subjektu – E – Zaměstnavatel, U – Uchazeč
        /// </summary>
        [XmlElement(ElementName = "typsubjektu")]
        [JsonProperty(PropertyName = "typSubjektu", NullValueHandling = NullValueHandling.Ignore)]
        public string TypSubjektu { get => _typSubjektu.ToJsonValue(true); set => _typSubjektu = value; }
    }
}
