/*
 * Adds StatniObcanstvi to the fields inherited from DTO_Common_Osoba and gives the request a
 * "data" XML root.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_Jmeno_Prijmeni_Rc : DTO_Common_Osoba
    {
        private string _statniObcanstvi;

        /// <summary>
        /// The raw value is kept in the backing field, read through ToJsonValue, and omitted from
        /// JSON when null.
        /// </summary>
        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get => _statniObcanstvi.ToJsonValue(); set => _statniObcanstvi = value; }
    }
}
