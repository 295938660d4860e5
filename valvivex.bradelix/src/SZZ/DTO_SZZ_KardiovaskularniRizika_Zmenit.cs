using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro kardiovaskularni-rizika/zmenit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_KardiovaskularniRizika_Zmenit : DTO_SZZ_KardiovaskularniRizika_Zaznam {
	}
}
