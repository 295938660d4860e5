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
    public class DTO_EZCA2_SPRAVA_OBNOVIT
    {
        /// <summary>
        /// Pole pro sériové číslo certifikátu
        /// </summary>
        [XmlElement(ElementName = "seriovecislo")]
        [JsonProperty(PropertyName = "serioveCislo", NullValueHandling = NullValueHandling.Ignore)]
        public string NazevSluzby { get; set; }

        /// <summary>
        /// Pole pro nové heslo služby
        /// </summary>
        [XmlElement(ElementName = "heslo")]
        [JsonProperty(PropertyName = "heslo", NullValueHandling = NullValueHandling.Ignore)]
        public string Heslo { get; set; }
    }
}
