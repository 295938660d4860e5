/*
 * PDF print payload holding one rid value beside the inherited header items, under the XML root
 * "data".
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// DTO pouzitelne pro tisk PDF.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_Emergency_PDF : DTO_Common_HeaderItems
	{

		private string _rid;
		/// <summary>
		/// NullValueHandling.Include keeps the rid key in JSON even when the getter yields null.
		/// </summary>
		[XmlElement(ElementName = "rid"), JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Include)]
		public string Rid { get { return _rid.ToJsonValue(); } set { _rid = value; } }
	}
}
