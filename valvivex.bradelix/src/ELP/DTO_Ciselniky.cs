/*
 * Request for a codebook under the XML root "data". Kod is read from XML and tagged as path value
 * "kod" rather than going into the JSON body; the headers come from DTO_HeaderItems.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Security.Policy;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable]
    [XmlRoot(ElementName = "data")]
    public class DTO_Ciselniky : DTO_HeaderItems
    {
        [XmlElement(ElementName = "kod")]
        [JsonIgnore]
        [PathProperty(PathName = "kod")]
        public string Kod { get; set; }

    }
}
