using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

using System.Xml.Serialization;
namespace valvivex.bradelix.Modules.EZCA2
{
    /// <summary>
    /// Dynamická komunikační DTO, pro požadavek EZCA
    /// </summary>
    public class DTO_EZCA2_COMMON_SUBJEKT
    {
        /// <summary>
        /// Pole pro externi identifikační číslo požadavku
        /// </summary>
        [XmlElement(ElementName = "externiid")]
        [JsonProperty(PropertyName = "externiIdentifikator", NullValueHandling = NullValueHandling.Ignore)]    
        public string ExterniIdentifikator { get; set; }

        /// <summary>
        /// Název firmy/instituce
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]    
        public string Nazev { get; set; }

        /// <summary>
        /// Kód státu v alpha-2 kódu formatu
        /// </summary>
        [XmlElement(ElementName = "stat")]
        [JsonProperty(PropertyName = "stat", NullValueHandling = NullValueHandling.Ignore)]
        public string Stat { get; set; }

        /// <summary>
        /// Validní platný email
        /// </summary>
        [XmlElement(ElementName = "email")]
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]    
        public string Email { get; set; }

        /// <summary>
        /// Telefonní číslo v mezinárodním formátu
        /// </summary>
        [XmlElement(ElementName = "telefonnicislo")]
        [JsonProperty(PropertyName = "telefonniCislo", NullValueHandling = NullValueHandling.Ignore)]    
        public string TelefonniCislo { get; set; }
    }
}
