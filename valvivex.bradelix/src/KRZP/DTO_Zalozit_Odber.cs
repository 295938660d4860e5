/*
 * Request to create a subscription under a "data" root: KanalEndpoint, KanalTyp, SubjektId,
 * SubjektTyp and a PouzitDefaultniURL flag. The flag is a bool in JSON and a string in XML,
 * through PouzitDefaultniURLAsString.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Zalozit_Odber
    {
        [XmlElement(ElementName = "kanalendpoint")]
        [JsonProperty(PropertyName = "kanalEndpoint", NullValueHandling = NullValueHandling.Ignore)]
        public string KanalEndpoint { get; set; }

        /// <summary>
        /// Include means a null KanalTyp is still written to JSON as "kanalTyp": null, rather than
        /// left out like the other strings.
        /// </summary>
        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
        public string KanalTyp { get; set; }

        [XmlIgnore()]
        [JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool PouzitDefaultniURL { get; set; }

        [XmlElement(ElementName = "pouzitdefaultniurl")]
        [JsonIgnore()]
        public string PouzitDefaultniURLAsString
        {
            // There is no ToLower here, so XML gets "True" or "False".
            get { return PouzitDefaultniURL.ToString(); }
            set { PouzitDefaultniURL = Helper.ToBool(value); }
        }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get; set; }

        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get; set; }

    }
}
