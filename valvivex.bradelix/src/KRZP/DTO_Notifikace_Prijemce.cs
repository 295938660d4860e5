/*
 * Same recipient shape as the KRP type of this name, but with Str-suffixed mirrors: JSON takes Url
 * and both flags directly, and XML reads and writes the two flags as lowercase strings.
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
    public class DTO_Notifikace_Prijemce
    {

        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get; set; }

        [XmlIgnore()]
        [JsonProperty(PropertyName = "pouzitDefaultniURL")] 
        public bool OnlyDefaultUrl { get; set; }

        [XmlElement(ElementName = "jenompull")]
        [JsonIgnore()]
        public string OnlyPullStr
        {
            // Because of ToLower, a true OnlyPull is written as "true", not "True".
            get { return OnlyPull.ToString().ToLower(); }
            set { OnlyPull = Helper.ToBool(value); }
        }

        [XmlElement(ElementName = "pouzitdefaultniurl")]
        [JsonIgnore()]
        public string OnlyDefaultUrlStr
        {
            get { return OnlyDefaultUrl.ToString().ToLower(); }
            set { OnlyDefaultUrl = Helper.ToBool(value); }

        }

        /// <summary>
        /// Starts true, so leaving the flag out of either format yields a pull-only recipient.
        /// </summary>
        [XmlIgnore()]
        [JsonProperty(PropertyName = "jenomPull")]
        public bool OnlyPull { get; set; } = true;



    }

}
