/*
 * Search request pairing an aifo with an ulozka id and reference under a "data" root. The
 * reference is an int in JSON and text in XML, converted by UlozkaRefAsString.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "data")]
    public class DTO_Hledat_AifoUlozenka
    {
        [XmlElement(ElementName = "aifo")]
        [JsonProperty(PropertyName = "aifo")]
        public string Aifo { get; set; }

        [XmlElement(ElementName = "ulozkaid")]
        [JsonProperty(PropertyName = "ulozkaId", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get; set; }

        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore()]
        public string UlozkaRefAsString
        {
            // Reads "0" when UlozkaRef was never set, so XML always carries an ulozkaref element.
            get { return UlozkaRef.ToString(); }
            set { UlozkaRef = Helper.ToInt(value).Value; }
        }

        /// <summary>
        /// An int is never null, so the Ignore setting never drops it from JSON: when unset it goes
        /// out as 0.
        /// </summary>
        [XmlIgnore()]
        [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public int UlozkaRef { get; set; }
    }
}
