/*
 * Request that carries one record Id. The Id is read from the XML element "idposudku", tagged as
 * path value "id" and kept out of the JSON body; the headers come from DTO_HeaderItems.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP.driver
{
    [Serializable]
	[XmlRoot(ElementName = "data")]
	public class DTO_Nacist_ELP : DTO_HeaderItems
	{
        [XmlElement(ElementName = "idposudku")]
        [Newtonsoft.Json.JsonIgnore]
        [PathProperty(PathName = "id")]
        public string Id { get; set; }
	}
}
