using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro nezadouci-ucinky/zpochybnit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_NezadouciUcinek_Zpochybnit : DTO_SZZ_Ident {
	}
}
