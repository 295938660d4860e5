/*
 * Base person record shared by DTO_Common_Matka and DTO_Common_PolozkyReklamace. Each string value
 * sits in a private field, is stored as given and is read back through ToJsonValue(true), so XML
 * and JSON both receive that result. Birth and death dates are nullable DateTime values that JSON
 * writes through DateConverter. XML reads and writes string twins over the same values, and the
 * death-date twin is virtual, so a subclass may change its format.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Základní informace o fyzické osobě (včetně komunikace).
    /// </summary>
    [Serializable]
    public class DTO_Common_Osoba
    {
        /// <summary>
        /// Backing field for RID. Like every string field below, its setter keeps the raw value and
        /// only the getter applies ToJsonValue(true).
        /// </summary>
        private string _rid;
        /// <summary>
        /// ID fyzické osoby v RÚIAN.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(true); set => _rid = value; }

        private string _jmeno;
        /// <summary>
        /// Křestní jméno.
        /// </summary>
        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get => _jmeno.ToJsonValue(true); set => _jmeno = value; }

        private string _prijmeni;
        /// <summary>
        /// Příjmení.
        /// </summary>
        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get => _prijmeni.ToJsonValue(true); set => _prijmeni = value; }

        private string _rodnePrijmeni;
        /// <summary>
        /// Rodné příjmení.
        /// </summary>
        [XmlElement(ElementName = "rodneprijmeni")]
        [JsonProperty(PropertyName = "rodnePrijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string RodnePrijmeni { get => _rodnePrijmeni.ToJsonValue(true); set => _rodnePrijmeni = value; }

        /// <summary>
        /// Datum narození.
        /// </summary>
        [XmlElement(ElementName = "datumnarozeni")]
        [JsonIgnore]
        public string DatumNarozeniString
        {
            // Day part only, so a birth date with a time writes just its date. Null gives null,
            // and XML then leaves the element out.
            get => DatumNarozeni?.ToString("yyyy-MM-dd");
            // DateTime.TryParse uses the current culture. A null or unparsable string sets the
            // date to null instead of throwing, so bad XML input clears it silently.
            set => DatumNarozeni = value != null && DateTime.TryParse(value, out var tmp) ? tmp : (DateTime?)null;
        }

        /// <summary>
        /// Datum narození.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumNarozeni { get; set; }

        private string _rodneCislo;
        /// <summary>
        /// Rodné číslo.
        /// </summary>
        [XmlElement(ElementName = "rodnecislo")]
        [JsonProperty(PropertyName = "rodneCislo", NullValueHandling = NullValueHandling.Ignore)]
        public string RodneCislo { get => _rodneCislo.ToJsonValue(true); set => _rodneCislo = value; }

        private string _kontaktniEmail;
        /// <summary>
        /// Kontaktní E-mail.
        /// </summary>
        [XmlElement(ElementName = "kontaktniemail")]
        [JsonProperty(PropertyName = "kontaktniEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniEmail { get => _kontaktniEmail.ToJsonValue(true); set => _kontaktniEmail = value; }

        private string _kontaktniTelefon;
        /// <summary>
        /// Kontaktní Telefon.
        /// </summary>
        [XmlElement(ElementName = "kontaktnitelefon")]
        [JsonProperty(PropertyName = "kontaktniTelefon", NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniTelefon { get => _kontaktniTelefon.ToJsonValue(true); set => _kontaktniTelefon = value; }

        /// <summary>
        /// The property is named CisloPojistenice, but XML and JSON take their names from the
        /// attributes, "cislopojistence" and "cisloPojistence". Renaming the property leaves both
        /// formats unchanged.
        /// </summary>
        private string _cisloPojistence;
        /// <summary>
        /// ČÍSLO Pojištěnce.
        /// </summary>
        [XmlElement(ElementName = "cislopojistence")]
        [JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloPojistenice { get => _cisloPojistence.ToJsonValue(true); set => _cisloPojistence = value; }

        /// <summary>
        /// Datum úmrtí.
        /// </summary>
        [XmlElement(ElementName = "datumumrti")]
        [JsonIgnore]
        public virtual string DatumUmrtiString
        {
            // Keeps the time on a 24-hour clock with no fraction or offset, and the ':'
            // placeholders take the current culture's time separator. For example, half past two
            // in the afternoon writes as the date, a literal T, then 14:30:00.
            get => DatumUmrti?.ToString("yyyy-MM-ddTHH:mm:ss");
            // Same parsing as the birth date, so a value written above in a culture using ':'
            // reads back to the same second.
            set => DatumUmrti = value != null && DateTime.TryParse(value, out var tmp) ? tmp : (DateTime?)null;
        }

        /// <summary>
        /// Datum úmrtí.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumUmrti", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumUmrti { get; set; }

        /// <summary>
        /// Any string is kept as given; no set of allowed values is checked here.
        /// </summary>
        private string _pohlavi;
        /// <summary>
        /// Pohlaví.
        /// </summary>
        [XmlElement(ElementName = "pohlavi")]
        [JsonProperty(PropertyName = "pohlavi", NullValueHandling = NullValueHandling.Ignore)]
        public string Pohlavi { get => _pohlavi.ToJsonValue(true); set => _pohlavi = value; }

        /// <summary>
        /// Doklady.
        /// </summary>
        [XmlElement(ElementName = "doklady")]
        [JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Common_Doklady> DokladyList { get; set; }
    }
}
