using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro lecive-pripravky/zneplatnit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_LecivePripravky_Zneplatnit : DTO_SZZ_LecivePripravky_ZmenaStavu {
	}
}
