using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Společný Data Transfer Object pro změnu stavu léčivých přípravků.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_LecivePripravky_ZmenaStavu : DTO_SZZ_RecordWithContext {
		/// <summary>
		/// This is an XML-only alias of the inherited Verze, so XML input can use "version". It is
		/// JsonIgnored, and whatever JSON mapping Verze has is unchanged.
		/// </summary>
		[XmlElement(ElementName = "version"), JsonIgnore]
		public string Version { get { return Verze.ToJsonValue(); } set { Verze = value; } }
	}
}
