/*
 * One harmonized-code entry made of a code-list item, an optional list of group items and a
 * free-text note, each mapped to a lowercase XML element and a camelCase JSON key that is omitted
 * when null.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ELP_HarmonizovanyKod
    {
        [XmlElement("harmonizovanykod")]
        [JsonProperty("harmonizovanyKod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku HarmonizovanyKod { get; set; }

        [XmlElement("skupinaro")]
        [JsonProperty("skupinaRo", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Common_PolozkaCiselniku> SkupinaRoList { get; set; }

        /// <summary>
        /// XmlSerializer and Json.NET both call this by the ShouldSerialize naming convention, so a
        /// null or empty list writes neither a skupinaro element nor a skupinaRo key.
        /// </summary>
        public bool ShouldSerializeSkupinaRoList()
        {
            return SkupinaRoList != null && SkupinaRoList.Count > 0;
        }

        private string _upresneniText;

        [XmlElement("upresnenitext")]
        [JsonProperty("upresneniText", NullValueHandling = NullValueHandling.Ignore)]
        public string UpresneniText
        {
            // The raw text is kept in the field, and ToJsonValue(true) is applied on every read,
            // so serializers see the converted value rather than the one assigned.
            get => _upresneniText.ToJsonValue(true);
            set => _upresneniText = value;
        }
    }
}
