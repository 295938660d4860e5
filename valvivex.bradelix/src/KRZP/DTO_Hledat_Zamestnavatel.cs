/*
 * Search by Ico with a VcetneNeplatnych flag under a "data" root; JSON carries the flag as a bool,
 * while XML carries it through the string mirror.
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
    public class DTO_Hledat_Zamestnavatel
    {
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico { get; set; }

        [XmlIgnore(), JsonProperty(PropertyName = "vcetneNeplatnych")]
        public bool VcetneNeplatnych { get; set; }

        [XmlElement(ElementName = "vcetneneplatnych")]
        [JsonIgnore()]
        public string VcetneNeplatnychStr
        {
            // Unlike the lowercase mirrors in the recipient types, this writes bool.ToString
            // unchanged, so XML gets "True" or "False".
            get { return VcetneNeplatnych.ToString(); }
            set { VcetneNeplatnych = Helper.ToBool(value); }
        }
    }
}
