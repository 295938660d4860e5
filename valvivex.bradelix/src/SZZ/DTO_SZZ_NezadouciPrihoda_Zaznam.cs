/*
 * Adverse-incident record adding an incident-type codelist item that XML accepts under two element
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
	/// Data Transfer Object pro nezadouci-prihody.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_NezadouciPrihoda_Zaznam : DTO_SZZ_Zaznam {
		[XmlElement(ElementName = "typprihody"), JsonProperty(PropertyName = "typNezadouciPrihody", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku TypPrihody { get; set; }
		/// <summary>
		/// Alias over TypPrihody: XML input under either name fills one value, with the later
		/// element winning, and XML output writes both.
		/// </summary>
		[XmlElement(ElementName = "typnezadouciprihody"), JsonIgnore]
		public DTO_Common_PolozkaCiselniku TypNezadouciPrihody { 
			get { return TypPrihody; } 
			set { TypPrihody = value; }
		}
	}
}
