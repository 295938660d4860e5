/*
 * One Zpusobilosti entry: a group item, a list of RidicskeSkupiny, a result item, and lists of
 * harmonized and national code entries. Every JSON key is omitted when null, and the JSON name
 * skupinaZadateleRidic differs from the XML name skupinazadatelridic.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    public class DTO_ELP_RidicskeOpravneni_Zpusobilosti
    {
        [XmlElement("skupinazadatelridic")]
        [JsonProperty("skupinaZadateleRidic", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku SkupinaZadatelRidic { get; set; }

        [XmlElement("skupinyridicskehoopravneni")]
        [JsonProperty("skupinyRidicskehoOpravneni", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_ELP_RidicskeSkupiny> RidicskeSkupinyList { get; set; }

        [XmlElement("vysledek")]
        [JsonProperty("vysledek", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Vysledek { get; set; }

        /// <summary>
        /// XmlElement on a List makes XmlSerializer write each item as its own repeated
        /// harmonizovanekody element, with no wrapping element around them.
        /// </summary>
        [XmlElement("harmonizovanekody")]
        [JsonProperty("harmonizovaneKody", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_ELP_HarmonizovanyKod> HarmonizovaneKodyList { get; set; }

        [XmlElement("narodnikody")]
        [JsonProperty("narodniKody", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_ELP_NarodniKod> NarodniKodyList { get; set; }
    }
}
