/*
 * Describes a person for XML and JSON exchange. Each text property stores what it is given in a
 * private field, but its getter hands back null unless IsNotNullOrEmpty accepts the value, and
 * NullValueHandling.Ignore then leaves that member out of the JSON. Dates are kept as DateTime?
 * for JSON. XML reaches them through string twins that format on read and parse on write.
 */
using System;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [Serializable]
	public class DTO_Osoba
	{
		/// <summary>
		/// The backing fields keep the text exactly as it was set. The filtering to null happens
		/// only in the getters, so code inside the class that reads a field sees the raw value.
		/// </summary>
		private string _rid;
		private string _jmeno;
		private string _prijmeni;
		private string _rodnePrijmeni;
		private string _rodneCislo;
		private string _kontaktniEmail;
		private string _kontaktniTelefon;
		private string _cisloPojistence;
		private string _pohlavi;
		private string _statniObcanstvi;

		[XmlElement(ElementName = "rid")]
		[JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
		public string RID { get => _rid.IsNotNullOrEmpty() ? _rid : null; set => _rid = value; }

		[XmlElement(ElementName = "jmeno")]
		[JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
		public string Jmeno { get => _jmeno.IsNotNullOrEmpty() ? _jmeno : null; set => _jmeno = value; }


		[XmlElement(ElementName = "prijmeni")]
		[JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
		public string Prijmeni { get => _prijmeni.IsNotNullOrEmpty() ? _prijmeni : null; set => _prijmeni = value; }


		[XmlElement(ElementName = "rodneprijmeni")]
		[JsonProperty(PropertyName = "rodnePrijmeni", NullValueHandling = NullValueHandling.Ignore)]
		public string RodnePrijmeni { get => _rodnePrijmeni.IsNotNullOrEmpty() ? _rodnePrijmeni : null; set => _rodnePrijmeni = value; }


		/// <summary>
		/// Writes the birth date without time, e.g. 17 May 1980 becomes "1980-05-17". On set, null
		/// or text that DateTime.TryParse rejects leaves DatumNarozeni null instead of throwing.
		/// </summary>
		[XmlElement(ElementName = "datumnarozeni")]
		[JsonIgnore]
		public string DatumNarozeniString { get => DatumNarozeni?.ToString("yyyy-MM-dd"); set => DatumNarozeni = value != null && DateTime.TryParse(value, out var dt) ? dt : (DateTime?)null; }

		/// <summary>
		/// JSON carries the birth date through DateConverter, while XML goes through the string
		/// twin above; both read and write this one value.
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateConverter))]
		public DateTime? DatumNarozeni { get; set; }

		[XmlElement(ElementName = "rodnecislo")]
		[JsonProperty(PropertyName = "rodneCislo", NullValueHandling = NullValueHandling.Ignore)]
		public string RodneCislo { get => _rodneCislo.IsNotNullOrEmpty() ? _rodneCislo : null; set => _rodneCislo = value; }

		[XmlElement(ElementName = "kontaktniemail")]
		[JsonProperty(PropertyName = "kontaktniEmail", NullValueHandling = NullValueHandling.Ignore)]
		public string KontaktniEmail { get => _kontaktniEmail.IsNotNullOrEmpty() ? _kontaktniEmail : null; set => _kontaktniEmail = value; }

		[XmlElement(ElementName = "kontaktnitelefon")]
		[JsonProperty(PropertyName = "kontaktniTelefon", NullValueHandling = NullValueHandling.Ignore)]
		public string KontaktniTelefon { get => _kontaktniTelefon.IsNotNullOrEmpty() ? _kontaktniTelefon : null; set => _kontaktniTelefon = value; }


		[XmlElement(ElementName = "cislopojistence")]
		[JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
		public string CisloPojistenice { get => _cisloPojistence.IsNotNullOrEmpty() ? _cisloPojistence : null; set => _cisloPojistence = value; }

		/// <summary>
		/// Unlike the birth date, the death date keeps the time: 1 March 2020 14:05 becomes
		/// "2020-03-01T14:05:00". Parsing uses DateTime.TryParse with the current culture, and
		/// failed or null input sets DatumUmrti to null.
		/// </summary>
		[XmlElement(ElementName = "datumumrti")]
		[JsonIgnore]
		public string DatumUmrtiString { get => DatumUmrti?.ToString("yyyy-MM-ddTHH:mm:ss"); set => DatumUmrti = value != null && DateTime.TryParse(value, out var dt) ? dt : (DateTime?)null; }

		[XmlIgnore]
		[JsonProperty(PropertyName = "datumUmrti", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateConverter))]
		public DateTime? DatumUmrti { get; set; }

		[XmlElement(ElementName = "pohlavi")]
		[JsonProperty(PropertyName = "pohlavi", NullValueHandling = NullValueHandling.Ignore)]
		public string Pohlavi { get => _pohlavi.IsNotNullOrEmpty() ? _pohlavi : null; set => _pohlavi = value; }


		[XmlElement(ElementName = "statniobcanstvi")]
		[JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
		public string StatniObcanstvi { get => _statniObcanstvi.IsNotNullOrEmpty() ? _statniObcanstvi : null; set => _statniObcanstvi = value; }

		
	}
}
