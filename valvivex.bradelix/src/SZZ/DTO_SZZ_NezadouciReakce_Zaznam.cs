/*
 * Adverse-reaction record adding a reaction-type codelist item that XML accepts under two element
 * names.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro nezadouci-reakce.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_NezadouciReakce_Zaznam : DTO_SZZ_Zaznam {
		[XmlElement(ElementName = "typreakce"), JsonProperty(PropertyName = "typNezadouciReakce", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku TypReakce { get; set; }
		/// <summary>
		/// Alias over TypReakce: XML input under either name fills one value, with the later
		/// element winning, and XML output writes both.
		/// </summary>
		[XmlElement(ElementName = "typnezadoucireakce"), JsonIgnore]
		public DTO_Common_PolozkaCiselniku TypNezadouciReakce { 
			get { return TypReakce; } 
			set { TypReakce = value; }
		}
	}
}
