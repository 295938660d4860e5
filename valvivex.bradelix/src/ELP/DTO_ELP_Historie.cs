/*
 * Request data with root element data and the common header items, adding an Id bound to XML
 * element idposudku and path name id, kept out of JSON and passed through ToJsonValue(true) on
 * read.
 */
using System;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_Historie : DTO_Common_HeaderItems
    {
        private string _id;

        [XmlElement("idposudku")]
        [JsonIgnore]
        [Common.PathProperty(PathName = "id")]
        public string Id { get => _id.ToJsonValue(true); set => _id = value; }
    }
}
