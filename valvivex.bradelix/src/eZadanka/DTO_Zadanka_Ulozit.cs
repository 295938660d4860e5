/*
 * Carries the save request in two formats. The header is shared, while the FHIR bundle sits in an
 * XML-only property and a separate JSON-only property.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
	[System.Serializable]
	[ComVisible(false)]
	[XmlRoot("data")]
	public class DTO_Zadanka_Ulozit
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "hlavicka", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "hlavicka")]
		public DTO_Zadanka_Hlavicka Hlavicka { get; set; }



		/// <summary>
		/// Nothing in this class copies FhirBundleVstup into FhirBundle, so the two bundle
		/// properties stay independent.
		/// </summary>
		[JsonIgnore]
		[XmlElement(ElementName = "fhirbundle")]
		public DTO_Zadanka_FhirBundle FhirBundleVstup { get; set; }



		[XmlIgnore]
		[JsonProperty(PropertyName = "fhirBundle", NullValueHandling = NullValueHandling.Ignore)]
		public JObject FhirBundle { get; set; }
	}
}
