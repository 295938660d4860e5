using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro nezadouci-udalosti/obnovit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_NezadouciUdalost_Obnovit : DTO_SZZ_Ident {
	}
}
