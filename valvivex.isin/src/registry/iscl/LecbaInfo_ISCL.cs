/*
 * Holds a record read from a data root element: the nested Pacient, Poskytovatel and two nullable
 * dates. Its XML and JSON shapes differ. Pacient is read from XML but hidden from JSON, and
 * read-only properties copy single patient values to the top level of the JSON instead. Nothing
 * here checks values; XmlSerializer and Json.NET fill and write the properties according to their
 * attributes.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	/// <summary>
	/// Each flattened property reads through Pacient with ?., so a missing Pacient gives null and
	/// JSON omits that property. DatumNarozeni is a non-nullable DateTime, so its Include setting
	/// never meets a null and the property is always written, as 0001-01-01 when Pacient is absent.
	/// </summary>
	[Guid("CD73B691-79D4-4357-8A11-64C84A9CDB25")]
	[Serializable]
	[ComVisible(false)]
	[XmlRoot("data")]
	public class LecbaInfo_ISCL : IDisposable
	{
		#region Private fields
		/// <summary>
		/// Přepínač protokolu rozhraní na konzoli
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch
			(
				typeof(Lecba_ISCL).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(Lecba_ISCL)}",
				"1"
			);
		#endregion
		#region Public attribute
		/// <summary>
		/// Disposing is kept out of both XML and JSON. Dispose only sets it and calls Dispose on
		/// neither Pacient nor Poskytovatel.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }

		#endregion
		#region Public properties
		/// <summary>
		/// Pacient
		/// </summary>
		[XmlElement(ElementName = "pacient")]
		[JsonIgnore]
		public Pacient_ISCL Pacient { get; set; }
		/// <summary>
		/// RID pacientuv záznam
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "pacientRid", NullValueHandling = NullValueHandling.Ignore)]
		public string PacientRid => Pacient?.PacientRid;
		/// <summary>
		/// Křestní jméno pacienta
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
		public string Jmeno => Pacient?.Jmeno;

		/// <summary>
		/// Příjmení pacienta
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
		public string Prijmeni => Pacient?.Prijmeni;

		/// <summary>
		/// Datum narození pacienta
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Include)]
		public DateTime DatumNarozeni => Pacient?.DatumNarozeni ?? default(DateTime);
		/// <summary>
		/// Číslo pojištěnce
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
		public string CisloPojistence => Pacient?.CisloPojistence;
		/// <summary>
		/// Poskytovatel - ordinace
		/// </summary>
		[XmlElement(ElementName = "poskytovatel")]
		[JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Include)]
		public Poskytovatel_ISCL Poskytovatel { get; set; }
		/// <summary>
		/// Datum začátku lecby
		/// </summary>
		[XmlElement(ElementName = "datumzacatek")]
		[JsonProperty(PropertyName = "datumZacatek", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? DatumZacatek { get; set; } = null;
		/// <summary>
		/// Datum konce lecby
		/// </summary>
		[XmlElement(ElementName = "datumkonec")]
		[JsonProperty(PropertyName = "datumKonec", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? DatumKonec { get; set; } = null;

		#endregion
		#region Constructor
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor and calls it for each loaded
		/// record, which passes ssIntf to logger.Method.
		/// </summary>
		public LecbaInfo_ISCL()
		{
			logger.Method(ssIntf);
		}

		#endregion
		#region IDisposable Support
		public void Dispose()
		{
			if (Disposing)
				return;
			Disposing = true;
		}

		#endregion
	}
}
