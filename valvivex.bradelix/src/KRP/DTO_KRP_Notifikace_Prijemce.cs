/*
 * A notification receiver: a Url plus the flags OnlyPull and OnlyDefaultUrl. The flags are bools
 * for JSON and lower-case strings for XML. There is no XmlRoot, so XmlSerializer names its element
 * after the class or after the property that holds it.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRP_Notifikace_Prijemce
    {
        private string _url;

        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get => _url.ToJsonValue(); set => _url = value; }

        /// <summary>
        /// Starts as true, so a new receiver is pull-only unless the flag is cleared. Being a bool,
        /// it is always written to JSON.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "jenomPull")]
        public bool OnlyPull { get; set; } = true;

        [XmlIgnore]
        [JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool OnlyDefaultUrl { get; set; }

        //properties for XML support
        [XmlElement(ElementName = "jenompull")]
        [JsonIgnore]
        public string OnlyPullTxt { get => OnlyPull.ToString().ToLower(); set => OnlyPull = value.ToBool(); }

        /// <summary>
        /// Same text mapping as OnlyPullTxt: false yields "false", and ToBool sets the flag back on
        /// read.
        /// </summary>
        [XmlElement(ElementName = "pouzitdefaultniurl")]
        [JsonIgnore]
        public string OnlyDefaultUrlTxt { get => OnlyDefaultUrl.ToString().ToLower(); set => OnlyDefaultUrl = value.ToBool(); }
    }
}
