/*
 * Has the same shape as DTO_Nacist_ELP under its own type: DTO_HeaderItems headers, plus an Id
 * from the XML element "idposudku" that is tagged as path value "id" and kept out of the JSON.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP.driver
{
	[Serializable]
	[XmlRoot(ElementName = "data")]
	public class DTO_Historie_ELP : DTO_HeaderItems
	{
         [XmlElement(ElementName = "idposudku")]
        [Newtonsoft.Json.JsonIgnore]
        [PathProperty(PathName = "id")]
        public string Id { get; set; }
	}
}
