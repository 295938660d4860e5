/*
 * Abstract base for prevention records, shared by the cardiovascular-risk and HPV-vaccination
 * records, adding the date performed, a note and a self-payer flag to the patient context. The
 * date is typed for JSON and kept as a string twin for XML.
 */
using System;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// DTO_SZZ_PrevenceZaznam Data Transfer Object pro Prevenci.zaznam.
	/// </summary>
	[Serializable, ComVisible(false)]
	public abstract class DTO_SZZ_PrevenceZaznam : DTO_SZZ_PacientContext {
		private string _poznamka;

		[XmlIgnore, JsonProperty(PropertyName = "datumProvedeni", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(DateConverter))]
		public DateTime? DatumProvedeni { get; set; }
		/// <summary>
		/// Writes only the date part as year-month-day with a four-digit year. Any time of day is
		/// dropped, so a round trip through XML loses it.
		/// </summary>
		[XmlElement(ElementName = "datumprovedeni"), JsonIgnore]
		public string DatumProvedeniAsString { get { return DatumProvedeni != null ? DatumProvedeni.Value.ToString("yyyy-MM-dd") : null; } set { DatumProvedeni = value.TryToDateTime(); } }
		[XmlElement(ElementName = "poznamka"), JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
		public string Poznamka { get { return _poznamka.ToJsonValue(); } set { _poznamka = value; } }
		[XmlElement(ElementName = "samoplatce"), JsonProperty(PropertyName = "samoplatce", NullValueHandling = NullValueHandling.Ignore)]
		public bool? Samoplatce { get; set; }
	}
}
