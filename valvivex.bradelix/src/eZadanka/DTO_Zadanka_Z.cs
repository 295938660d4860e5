/*
 * Holds the examination-order parts of a referral on top of DTO_Zadanka_Poukaz. Each part maps to
 * a camelCase JSON name and a lowercase XML element name. Every JSON mapping sets
 * NullValueHandling.Ignore, so unset properties are absent from JSON output rather than written as
 * null. The Obsolete attribute ties the type to the v1 API structure.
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
	public class DTO_Zadanka_Z : DTO_Zadanka_Poukaz
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "biometrickeUdaje", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "biometrickeudaje")]
		public DTO_Zadanka_BiometrickeUdaje BiometrickeUdaje { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "informaceOObjednavce", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "informaceoobjednavce")]
		public DTO_Zadanka_Z_Info InformaceOObjednavce { get; set; }

		/// <summary>
		/// XmlElement on a List makes XmlSerializer write each item as its own sibling
		/// pozadovanavysetreni element with no wrapper element, while JSON writes one array. An
		/// empty but non-null list gives no XML elements but an empty JSON array.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "pozadovanaVysetreni", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "pozadovanavysetreni")]
		public List<DTO_Zadanka_PozadovanaVysetreni> PozadovanaVysetreniList { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "urgentniModel", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "urgentnimodel")]
		public DTO_Zadanka_UrgentniModel UrgentniModel { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "kontraindikace", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "kontraindikace")]
		public List<DTO_Zadanka_Kontraindikace> KontraindikaceList { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "dalsiRelevantniUdaje", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "dalsirelevantniudaje")]
		public DTO_Zadanka_DalsiRelevantniUdaje DalsiRelevantniUdaje { get; set; }

		[Newtonsoft.Json.JsonProperty(PropertyName = "implantat", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "implantat")]
		public List<DTO_Zadanka_Implantat> ImplantatList { get; set; }

		/// <summary>
		/// A single coded concept rather than a list, so it serializes as one object in JSON and
		/// one element in XML.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "omezeniMobility", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		[XmlElement(ElementName = "omezenimobility")]
		public DTO_Zadanka_CodeableConcept OmezeniMobility { get; set; }
	}
}
