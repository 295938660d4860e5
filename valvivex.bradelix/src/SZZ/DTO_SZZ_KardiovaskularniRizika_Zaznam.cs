using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro kardiovaskularni-rizika.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_KardiovaskularniRizika_Zaznam : DTO_SZZ_PrevenceZaznam {
		/// <summary>
		/// Typed value for JSON; XML goes through NtProbnpAsString.
		/// </summary>
		[XmlIgnore, JsonProperty(PropertyName = "ntProbnp", NullValueHandling = NullValueHandling.Ignore)]
		public double? NtProbnp { get; set; }
		/// <summary>
		/// Format "0.##" keeps at most two decimals and drops trailing zeros: 125.456 gives
		/// "125.46" and 125.0 gives "125". The decimal separator is always a dot.
		/// </summary>
		[XmlElement(ElementName = "ntprobnp"), JsonIgnore]
		public string NtProbnpAsString { get { return NtProbnp != null ? NtProbnp.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : null; } set { NtProbnp = value.ToDouble(); } }
	}
}
