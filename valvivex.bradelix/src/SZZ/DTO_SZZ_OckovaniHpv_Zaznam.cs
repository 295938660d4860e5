/*
 * HPV vaccination record that extends the prevention record with a completion flag, the year of
 * the last dose and a vaccine codelist item. The year is typed for JSON and mirrored as a string
 * for XML.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro ockovaniHpv.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_OckovaniHpv_Zaznam : DTO_SZZ_PrevenceZaznam {
		[XmlElement(ElementName = "dokonceneockovaniprotihpv"), JsonProperty(PropertyName = "dokonceneOckovaniProtiHpv", NullValueHandling = NullValueHandling.Ignore)]
		public bool? DokonceneOckovaniProtiHpv { get; set; }
		[XmlIgnore, JsonProperty(PropertyName = "rokAplikacePosledniDavky", NullValueHandling = NullValueHandling.Ignore)]
		public int? RokAplikacePosledniDavky { get; set; }
		/// <summary>
		/// String twin for XML: a null year gives null, so no element is written; otherwise it
		/// gives the integer's text. Parsing on set is left to ToInt.
		/// </summary>
		[XmlElement(ElementName = "rokaplikaceposlednidavky"), JsonIgnore]
		public string RokAplikacePosledniDavkyAsString { get { return RokAplikacePosledniDavky != null ? RokAplikacePosledniDavky.ToString() : null; } set { RokAplikacePosledniDavky = value.ToInt(); } }
		[XmlElement(ElementName = "ockovacilatka"), JsonProperty(PropertyName = "ockovaciLatka", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku OckovaciLatka { get; set; }
	}
}
