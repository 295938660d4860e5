using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro změnu stavu kardiovaskularni-rizika.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_KardiovaskularniRizika_ZmenaStavu : DTO_SZZ_Ident {
	}
}
