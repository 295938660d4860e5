/*
 * Provider data: company ID, name, RUIAN ID and full address. Each value is stored raw in a
 * private field and returned through ToJsonValue, so XML and JSON both write the converted value.
 * Null members are left out of JSON.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Data poskytovatele.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_PoskytovatelData
    {
        /// <summary>
        /// Raw company ID (IČO) as assigned.
        /// </summary>
        private string _ico;
        /// <summary>
        /// IČO.
        /// </summary>
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico { get => _ico.ToJsonValue(); set => _ico = value; }

        /// <summary>
        /// Raw provider name as assigned.
        /// </summary>
        private string _nazev;
        /// <summary>
        /// Název.
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev { get => _nazev.ToJsonValue(); set => _nazev = value; }

        /// <summary>
        /// Raw RUIAN ID as assigned.
        /// </summary>
        private string _ruianId;
        /// <summary>
        /// RUIAN ID.
        /// </summary>
        [XmlElement(ElementName = "ruianid")]
        [JsonProperty(PropertyName = "ruianId", NullValueHandling = NullValueHandling.Ignore)]
        public string RuianId { get => _ruianId.ToJsonValue(); set => _ruianId = value; }

        /// <summary>
        /// The XML element is "celaadresa", while the JSON property is "adresaCela", the same names
        /// the patient address uses.
        /// </summary>
        private string _adresaCela;
        /// <summary>
        /// Adresa cela.
        /// </summary>
        [XmlElement(ElementName = "celaadresa")]
        [JsonProperty(PropertyName = "adresaCela", NullValueHandling = NullValueHandling.Ignore)]
        public string AdresaCela { get => _adresaCela.ToJsonValue(); set => _adresaCela = value; }
    }
}
