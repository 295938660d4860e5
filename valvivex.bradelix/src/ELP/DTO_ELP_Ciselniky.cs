/*
 * Request data written as an XML root element named data, inheriting the common header items and
 * adding a Kod value that is kept out of JSON and tagged with path name kod.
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
    public class DTO_ELP_Ciselniky : DTO_Common_HeaderItems
    {
        [XmlElement("kod")]
        [JsonIgnore]
        [PathProperty(PathName = "kod")]
        public string Kod { get; set; }
    }

}
