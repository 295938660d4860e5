using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro lecive-pripravky/zpochybnit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_LecivePripravky_Zpochybnit : DTO_SZZ_LecivePripravky_ZmenaStavu {
	}
}
