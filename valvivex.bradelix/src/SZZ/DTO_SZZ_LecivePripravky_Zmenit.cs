/*
 * Change request made of the inherited record fields plus an id and a version, both JsonIgnore so
 * they stay out of the JSON body.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro lecive-pripravky/zmenit.
	/// </summary>
	[Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
	public class DTO_SZZ_LecivePripravky_Zmenit : DTO_SZZ_LecivePripravky_Zaznam {
		private string _id, _version;
		/// <summary>
		/// Tagged with the path name "id" instead of a JSON name.
		/// </summary>
		[XmlElement(ElementName = "id"), JsonIgnore, PathProperty(PathName = "id")]
		public string ID { get { return _id.ToJsonValue(); } set { _id = value; } }
		/// <summary>
		/// Tagged with the header key If-Match instead of a JSON name.
		/// </summary>
		[XmlElement(ElementName = "version"), JsonIgnore, HeaderProperty(HeaderKey = "If-Match")]
		public string Version { get { return _version.ToJsonValue(); } set { _version = value; } }
	}
}
