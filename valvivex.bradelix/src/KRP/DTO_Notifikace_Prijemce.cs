/*
 * Notification recipient settings: a Url plus two flags, OnlyPull and OnlyDefaultUrl. JSON uses
 * the bool properties directly, while XML goes through the Txt string mirrors, which write
 * lowercase "true" or "false".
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
    public  class DTO_Notifikace_Prijemce
    {
        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get; set; }

        [XmlIgnore()]
        [JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool OnlyDefaultUrl { get; set; }

        [XmlElement(ElementName = "jenompull")]
        [JsonIgnore()]
        public string OnlyPullTxt
        {
            // bool.ToString gives "True" or "False"; ToLower turns this into "true" or "false".
            get { return OnlyPull.ToString().ToLower(); }
            set { OnlyPull = Helper.ToBool(value); }
        }

        [XmlElement(ElementName = "pouzitdefaultniurl")]
        [JsonIgnore()]
        public string OnlyDefaultUrlTxt
        {
            get { return OnlyDefaultUrl.ToString().ToLower(); }
            set { OnlyDefaultUrl = Helper.ToBool(value); }

        }

        /// <summary>
        /// Defaults to true, so a request without a jenompull element or jenomPull field stays
        /// pull-only; OnlyDefaultUrl defaults to false.
        /// </summary>
        [XmlIgnore()]
        [JsonProperty(PropertyName = "jenomPull")]
        public bool OnlyPull { get; set; } = true;
    }
}
