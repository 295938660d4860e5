/*
 * The order-information block that DTO_Zadanka_Z holds as InformaceOObjednavce, carrying order
 * details and order reasons as lists. Like its parent, it is marked Obsolete.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
	[Serializable]
	[ComVisible(false)]
	[Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
	public class DTO_Zadanka_Z_Info
	{
		/// <summary>
		/// Each list item becomes a repeated XML element without a wrapper and one entry in a JSON
		/// array.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "detailyObjednavky", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "detailyobjednavky")]
		public List<DTO_Zadanka_DetailObjednavky> DetailyObjednavkyList { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "duvodObjednavky", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "duvodobjednavky")]
		public List<DTO_Zadanka_DuvodObjednavky> DuvodObjednavkyList { get; set; }
	}
}
