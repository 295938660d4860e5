using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;

using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace valvivex.bradelix.Modules.EZCA2
{
    /// <summary>
    /// Dynamická komunikační DTO, pro požadavek EZCA
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_PREREGISTROVAT
    {
        /// <summary>
        /// Pole pro identifikační číslo
        /// </summary>
        [XmlElement(ElementName = "iczid")]
        [JsonProperty(PropertyName = "iczId", NullValueHandling = NullValueHandling.Ignore)]
        public int? IczId { get; set; }

        /// <summary>
        /// Pole pro sériové číslo původního certifikátu
        /// </summary>
        [XmlElement(ElementName = "seriovecislo")]
        [JsonProperty(PropertyName = "serioveCislo", NullValueHandling = NullValueHandling.Ignore)]
        public string SerioveCislo { get; set; }

        /// <summary>
        /// Pole pro jméno služby
        /// </summary>
        [XmlElement(ElementName = "nazevsluzby")]
        [JsonProperty(PropertyName = "nazevSluzby", NullValueHandling = NullValueHandling.Ignore)]        
        public string NazevSluzby { get; set; }

        /// <summary>
        /// Pole pro nove heslo k jiz aktivni služby. Jen v případě aktivní služby a pokud soucasne vydavate novy certifikat aby existující nestal nepoužitelný
        /// </summary>
        [XmlElement(ElementName = "heslo")]
        [JsonProperty(PropertyName = "heslo", NullValueHandling = NullValueHandling.Ignore)]
        public string Heslo { get; set; }

        /// <summary>
        /// Technický kontakt
        /// </summary>
        [XmlElement(ElementName = "technickykontakt")]
        [JsonProperty(PropertyName = "technickyKontakt", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_EZCA2_COMMON_TECHNICKY_KONTAKT TechnickyKontakt { get; set; }

        /// <summary>
        /// Subjekt
        /// </summary>
        [XmlElement(ElementName = "subjekt")]
        [JsonProperty(PropertyName = "subjekt", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_EZCA2_COMMON_SUBJEKT Subjekt { get; set; }
    }
}
