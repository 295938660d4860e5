/*
 * Request data with root element data and the common header items, adding an Id bound to XML
 * element idposudku and path name id, excluded from JSON and returned as set.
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
    public class DTO_ELP_Nacist_PDF : DTO_Common_HeaderItems
    {
        [XmlElement("idposudku")]
        [JsonIgnore]
        [PathProperty(PathName = "id")]
        public string Id { get; set; }
    }

}
