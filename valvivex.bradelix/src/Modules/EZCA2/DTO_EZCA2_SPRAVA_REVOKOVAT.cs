namespace valvivex.bradelix.Modules.EZCA2
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Dynamická komunikační DTO, pro požadavek EZCA
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_REVOKOVAT
    {

        /// <summary>
        /// Pole pro identifikační číslo požadavku
        /// </summary>
        [XmlElement(ElementName = "externiid")]
        [JsonProperty(PropertyName = "externiIdentifikator", NullValueHandling = NullValueHandling.Ignore)]        
        public string ExterniIdentifikator { get; set; }

        /// <summary>
        /// Pole pro sériové číslo certifikátu
        /// </summary>
        [XmlElement(ElementName = "seriovecislo")]
        [JsonProperty(PropertyName = "serioveCislo", NullValueHandling = NullValueHandling.Ignore)]        
        public string NazevSluzby { get; set; }

        /// <summary>
        /// Pole pro identifikační číslo konektoru.
        /// </summary>
        [XmlElement(ElementName = "iczid")]
        [JsonIgnore]
        [QueryProperty(QueryName = "IczId", ChangeKeyToValue = false)]
        public string IczId { get; set; }
    }
}
