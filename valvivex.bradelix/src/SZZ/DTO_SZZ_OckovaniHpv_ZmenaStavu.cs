using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro ockovaniHpv/zmenastavu.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_OckovaniHpv_ZmenaStavu : DTO_SZZ_Ident {
	}
}
