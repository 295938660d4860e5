using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro nezadouci-udalosti/zalozit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_NezadouciUdalost_Zalozit : DTO_SZZ_NezadouciUdalost_Zaznam {
	}
}
