/*
 * Base for search requests, from which the shown search types derive unchanged: a rid plus a
 * validity filter, sorting and paging. Numbers and flags are typed for JSON and mirrored by string
 * twins for XML.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Společný Data Transfer Object pro vyhledávání záznamů.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_Vyhledat : DTO_Common_HeaderItems {
		private string _rid, _sort, _order;
		/// <summary>
		/// Tagged as a required query value, and unlike the other fields it is kept in JSON even
		/// when null.
		/// </summary>
		[XmlElement(ElementName = "rid"), JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Include), QueryProperty(QueryName = "rid", ChangeKeyToValue = true, IsRequired = true)]
		public string RID { get { return _rid.ToJsonValue(); } set { _rid = value; } }
		/// <summary>
		/// bool.ToString gives "True" or "False", lowered here to "true" or "false"; null gives
		/// null, so no element is written.
		/// </summary>
		[XmlElement(ElementName = "jenplatne"), JsonIgnore]
		public string JenPlatneAsString { get { return jenPlatne != null ? jenPlatne.ToString().ToLower() : null; } set { jenPlatne = value.ToBool(); } }
		[XmlIgnore, JsonProperty(PropertyName = "jenPlatne", NullValueHandling = NullValueHandling.Ignore)]
		public bool? jenPlatne { get; set; }
		[XmlElement(ElementName = "sort"), JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
		public string Sort { get { return _sort.ToJsonValue(); } set { _sort = value; } }
		[XmlElement(ElementName = "order"), JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
		public string Order { get { return _order.ToJsonValue(); } set { _order = value; } }
		[XmlIgnore, JsonProperty(PropertyName = "page", NullValueHandling = NullValueHandling.Ignore)]
		public int? Page { get; set; }
		/// <summary>
		/// Page and Size share one pattern: the int? goes to JSON, omitted when null, and its
		/// string twin goes to XML, parsed back with ToInt.
		/// </summary>
		[XmlElement(ElementName = "page"), JsonIgnore]
		public string PageAsString { get { return Page != null ? Page.ToString() : null; } set { Page = value.ToInt(); } }
		[XmlIgnore, JsonProperty(PropertyName = "size", NullValueHandling = NullValueHandling.Ignore)]
		public int? Size { get; set; }
		[XmlElement(ElementName = "size"), JsonIgnore]
		public string SizeAsString { get { return Size != null ? Size.ToString() : null; } set { Size = value.ToInt(); } }
	}
}
