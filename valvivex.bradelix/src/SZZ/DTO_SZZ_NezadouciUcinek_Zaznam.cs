/*
 * Adverse-effect record adding an effect-type codelist item that XML accepts under two element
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
	/// Data Transfer Object pro nezadouci-ucinky.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_NezadouciUcinek_Zaznam : DTO_SZZ_Zaznam {
		[XmlElement(ElementName = "typucinku"), JsonProperty(PropertyName = "typNezadoucihoUcinku", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku TypUcinku { get; set; }
		/// <summary>
		/// Alias over TypUcinku: XML input under either name fills one value, with the later
		/// element winning, and XML output writes both.
		/// </summary>
		[XmlElement(ElementName = "typnezadoucihoucinku"), JsonIgnore]
		public DTO_Common_PolozkaCiselniku TypNezadoucihoUcinku { 
			get { return TypUcinku; } 
			set { TypUcinku = value; }
		}
	}
}
