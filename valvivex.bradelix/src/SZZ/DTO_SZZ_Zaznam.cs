/*
 * Shared base for adverse event, reaction, effect and incident records on top of the patient
 * context: name, description, event type, detection date and time, and note. Each date value is
 * typed for JSON through its own converter and mirrored by a string twin for XML.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Společný Data Transfer Object pro záznamy nežádoucích událostí, reakcí, účinků a příhod.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class DTO_SZZ_Zaznam : DTO_SZZ_PacientContext {
		private string _nazev, _popis, _poznamka;
		[XmlElement(ElementName = "nazev"), JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
		public string Nazev { get { return _nazev.ToJsonValue(); } set { _nazev = value; } }
		[XmlElement(ElementName = "popis"), JsonProperty(PropertyName = "popis", NullValueHandling = NullValueHandling.Ignore)]
		public string Popis { get { return _popis.ToJsonValue(); } set { _popis = value; } }
		/// <summary>
		/// Distinct from the TypUdalosti alias in the adverse-event record, which maps to
		/// "typudalosti".
		/// </summary>
		[XmlElement(ElementName = "typudalost"), JsonProperty(PropertyName = "typUdalost", NullValueHandling = NullValueHandling.Ignore)]
		public DTO_Common_PolozkaCiselniku TypUdalost { get; set; }
		[XmlIgnore, JsonProperty(PropertyName = "datumZjisteni", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(DateTimeConverter))]
		public DateTime? DatumZjisteni { get; set; }
		/// <summary>
		/// The stored date and time to the second, with a "T" separator and no offset.
		/// </summary>
		[XmlElement(ElementName = "datumzjisteni"), JsonIgnore]
		public string DatumZjisteniAsString { get { return DatumZjisteni != null ? DatumZjisteni.Value.ToString("yyyy-MM-ddTHH:mm:ss") : null; } set { DatumZjisteni = value.TryToDateTime(); } }
		/// <summary>
		/// JSON uses TimeConverter here, where DatumZjisteni uses DateTimeConverter.
		/// </summary>
		[XmlIgnore, JsonProperty(PropertyName = "casZjisteni", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(TimeConverter))]
		public DateTime? CasZjisteni { get; set; }
		/// <summary>
		/// Uppercase Z is not a format specifier, so it is copied literally after the stored value;
		/// an empty string becomes null without calling TryToDateTime.
		/// </summary>
		[XmlElement(ElementName = "caszjisteni"), JsonIgnore]
		public string _casZjisteni { get { return CasZjisteni != null ? CasZjisteni.Value.ToString("yyyy-MM-ddTHH:mm:ssZ") : null; } set { CasZjisteni = string.IsNullOrEmpty(value) ? null : value.TryToDateTime(); } }

		[XmlElement(ElementName = "poznamka"), JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
		public string Poznamka { get { return _poznamka.ToJsonValue(); } set { _poznamka = value; } }
	}
}
