/*
 * Defines two serializable data shapes used inside requests: the descriptive part of an identity
 * document, and the metadata attached to a record element. Each string property keeps the raw
 * value in a private field and returns it through ToJsonValue(true) on every read. XmlSerializer
 * and Newtonsoft.Json both read the public getters, so both emit the converted value rather than
 * the stored one.
 */
namespace valvivex.bradelix.DTO
{
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Helpers;

    /// <summary>
    /// zakladni pole obsahující popisnou cast dokladu
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    public class DTO_Common_Doklady
    {
        /// <summary>
        /// cislo dokladu
        /// </summary>
        [XmlElement(ElementName = "cislo")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "cislo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Cislo
        {
            // Every read passes through ToJsonValue(true). If that yields null,
            // NullValueHandling.Ignore drops "cislo" from the JSON output.
            get => _cislo.ToJsonValue(true);
            // Stores the value exactly as assigned, so conversion happens only on read.
            set => _cislo = value;
        }

        private string _cislo;

        /// <summary>
        /// typ dokladu
        /// </summary>
        [XmlElement(ElementName = "typdokladu")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "typDokladu", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TypDokladu
        {
            // Converted on read like Cislo. The JSON name is camel-cased "typDokladu", while the
            // XML element is all lower case "typdokladu".
            get => _typDokladu.ToJsonValue(true);
            set => _typDokladu = value;
        }

        private string _typDokladu;

        /// <summary>
        /// stat vydavatel
        /// </summary>
        [XmlElement(ElementName = "stat")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "stat", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Stat
        {
            get => _stat.ToJsonValue(true);
            set => _stat = value;
        }

        private string _stat;
    }

    /// <summary>
    /// Simple CZ.1.13
    /// </summary>
    [ComVisible(false)]
    public class DTO_Common_ElementMetadata
    {
        /// <summary>
        /// referecni udaj
        /// </summary>
        [XmlElement(ElementName = "referecni")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "referecni", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Referecni { get; set; }

        /// <summary>
        /// stav zaznamu (aktivni zaznam, nebo smazany)
        /// </summary>
        [XmlElement(ElementName = "stav")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "stav", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Stav
        {
            // Unlike Referecni, which is a plain auto-property, Stav is converted on read like the
            // string fields of DTO_Common_Doklady.
            get => _stav.ToJsonValue(true);
            set => _stav = value;
        }

        private string _stav;

        /// <summary>
        /// zdroj, ze kterého je zaznam pocházejici
        /// </summary>
        [XmlElement(ElementName = "zdroj")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "zdroj", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Zdroj
        {
            // A null converted value omits "zdroj" from JSON, as for Stav.
            get => _zdroj.ToJsonValue(true);
            set => _zdroj = value;
        }

        private string _zdroj;
    }
}
