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
    public class DTO_EZCA2_SPRAVA_STAV
    {
        /// <summary>
        /// Pole pro identifikační číslo požadavku
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        [QueryProperty(QueryName = "ExterniIdentifikator", ChangeKeyToValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Pole pro identifikační čislo služby
        /// </summary>
        [XmlElement(ElementName = "iczid")]
        [JsonIgnore]
        [QueryProperty(QueryName = "IczId", ChangeKeyToValue = false)]
        public string IczId { get; set; }
    }
}
