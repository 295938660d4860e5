using System;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incoming notification response.
    /// 
    /// 11.1.	Zřizování odběru notifikací - http://www.notifikace.datoveschranky.info/dokumenty%20k-%20službám/1.%20Notifikace-Služba-4.4.6.docx
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Notifikace_Prijemce
    {
        /// <summary>
        /// Url is written to both XML and JSON. The two booleans below go to JSON as real booleans
        /// and to XML through lowercase string twins.
        /// </summary>
        private string _url;
        /// <summary>Json serializable: url</summary>
        [XmlElement(ElementName = "url"), JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get { return _url.ToJsonValue(); } set { _url = value; } }

        /// <summary>Json serializable: pouzitDefaultniURL</summary>
        [XmlIgnore, JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool OnlyDefaultUrl { get; set; }

        /// <summary>Json serializable: jenomPull</summary>
        [XmlIgnore, JsonProperty(PropertyName = "jenomPull")]
        public bool OnlyPull { get; set; } = true;

        /// <summary>XmlSerializer: jenompull</summary>
        [XmlElement(ElementName = "jenompull"), JsonIgnore]
        public string OnlyPullStr { get { return OnlyPull.ToString().ToLower(); } set { OnlyPull = value.ToBool(); } }

        /// <summary>
        /// Writes "true" or "false" in lowercase, the same as OnlyPullStr. OnlyPull starts as true,
        /// so a missing "jenompull" element leaves pull-only mode switched on.
        /// </summary>
        [XmlElement(ElementName = "pouzitdefaultniurl"), JsonIgnore]
        public string OnlyDefaultUrlStr { get { return OnlyDefaultUrl.ToString().ToLower(); } set { OnlyDefaultUrl = value.ToBool(); } }
    }
    #endregion DTO
}
