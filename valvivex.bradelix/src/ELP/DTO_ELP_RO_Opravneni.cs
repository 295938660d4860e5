/*
 * Request data with root element data and the common header items, adding ICO and KrzpId. Both are
 * stored raw and converted with ToJsonValue(true) on read, appear in XML and JSON alike, and are
 * left out of JSON when null.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_RO_Opravneni : DTO_Common_HeaderItems
    {
        private string _ico;
        [XmlElement("ico")]
        [JsonProperty("ico", NullValueHandling = NullValueHandling.Ignore)]
        public string ICO { get => _ico.ToJsonValue(true); set => _ico = value; }

        private string _krzpId;

        [XmlElement("krzpid")]
        [JsonProperty("krzpId", NullValueHandling = NullValueHandling.Ignore)]
        public string KrzpId { get => _krzpId.ToJsonValue(true); set => _krzpId = value; }
    }
}
