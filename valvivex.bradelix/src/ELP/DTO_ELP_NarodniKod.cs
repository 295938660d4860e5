/*
 * One national-code entry pairing a code-list item with a single group item and a note, each
 * omitted from JSON when null.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ELP_NarodniKod
    {
        [XmlElement("narodnikod")]
        [JsonProperty("narodniKod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku NarodniKod { get; set; }

        /// <summary>
        /// Unlike DTO_ELP_HarmonizovanyKod, this holds a single group item rather than a list, so
        /// no ShouldSerialize method is needed.
        /// </summary>
        [XmlElement("skupinaro")]
        [JsonProperty("skupinaRo", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku SkupinaRO { get; set; }

        private string _upresneniText;

        [XmlElement("upresnenitext")]
        [JsonProperty("upresneniText", NullValueHandling = NullValueHandling.Ignore)]
        public string UpresneniText
        {
            // The getter converts the stored text with ToJsonValue(true) on every read, while the
            // setter stores the value unchanged.
            get => _upresneniText.ToJsonValue(true);
            set => _upresneniText = value;
        }
    }
}
