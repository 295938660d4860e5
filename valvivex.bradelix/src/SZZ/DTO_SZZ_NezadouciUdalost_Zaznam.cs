/*
 * Adverse-event record adding an event-type codelist item that XML accepts under two element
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
	/// Data Transfer Object pro nezadouci-udalosti.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_NezadouciUdalost_Zaznam : DTO_SZZ_Zaznam {
		[XmlElement(ElementName = "typnezadouciudalosti"), JsonProperty(PropertyName = "typNezadouciUdalosti", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku TypNezadouciUdalosti { get; set; }
		/// <summary>
		/// Alias over TypNezadouciUdalosti, not the inherited TypUdalost: XML input under either
		/// name fills one value, with the later winning, and XML output writes both.
		/// </summary>
		[XmlElement(ElementName = "typudalosti"), JsonIgnore]
		public DTO_Common_PolozkaCiselniku TypUdalosti { 
			get { return TypNezadouciUdalosti; } 
			set { TypNezadouciUdalosti = value; }
		}
	}
}
