using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro kardiovaskularni-rizika/zalozit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_KardiovaskularniRizika_Zalozit : DTO_SZZ_KardiovaskularniRizika_Zaznam {
	}
}
