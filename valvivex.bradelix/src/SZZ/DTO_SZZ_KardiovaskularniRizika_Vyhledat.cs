using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro kardiovaskularni-rizika/vyhledat.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_KardiovaskularniRizika_Vyhledat : DTO_SZZ_Vyhledat {
	}
}
