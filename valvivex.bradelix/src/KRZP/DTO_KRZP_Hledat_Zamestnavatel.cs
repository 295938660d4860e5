using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)
    , XmlRoot(ElementName = "data")
    ]
    public class DTO_KRZP_Hledat_Zamestnavatel
    {
        /// <summary>
        /// The IČO is stored raw and passed through ToJsonValue when read. VcetneNeplatnychStr
        /// writes "True" or "False" in Pascal case, and reading it back uses ToBool.
        /// </summary>
        private string _ico;
        /// <summary>Json serializable: ico</summary>
        [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico { get { return _ico.ToJsonValue(); } set { _ico = value; } }

        /// <summary>Json serializable: vcetneNeplatnych</summary>
        [XmlIgnore, JsonProperty(PropertyName = "vcetneNeplatnych")]
        public bool VcetneNeplatnych { get; set; }
        /// <summary>XmlSerializer.vcetneneplatnych</summary>
        [XmlElement(ElementName = "vcetneneplatnych"), Newtonsoft.Json.JsonIgnore]
        public string VcetneNeplatnychStr { get { return VcetneNeplatnych.ToString(); } set { VcetneNeplatnych = value.ToBool(); } }
    }
    #endregion DTO
}
