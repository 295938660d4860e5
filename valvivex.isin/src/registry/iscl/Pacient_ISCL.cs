/*
 * Patient record used for both XML input and JSON output. Its element names are lowercase so they
 * match tag names lowercased before deserialization, while its JSON names are camelCase. Each
 * string member is left out of the JSON when it is null.
 */
namespace valvivex.isin.registry.iscl
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Xml.Serialization;
	using valvivex.isin.logger;
	using Newtonsoft.Json;

	[System.Runtime.InteropServices.Guid("7D25956A-6A1D-43FE-9417-5838B79EC0D2")]
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Xml.Serialization.XmlRoot(ElementName = "pacient")]
	public class Pacient_ISCL
	{
		#region Static & Application protocol
		/// <summary>
		/// The logging switch is shared by all instances and is excluded from both serializers.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(Pacient_ISCL).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(Pacient_ISCL)}", "1");

		/// <summary>
		/// Disposing is bookkeeping only and is also kept out of both formats.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }
		#endregion
		#region Root element of the data.xml
		[XmlElement(ElementName = "pacientrid")]
		[JsonProperty(PropertyName = "pacientRid", NullValueHandling = NullValueHandling.Ignore)]
		public string PacientRid { get; set; }

		[XmlElement(ElementName = "jmeno")]
		[JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
		public string Jmeno { get; set; }

		[XmlElement(ElementName = "prijmeni")]
		[JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
		public string Prijmeni { get; set; }

		/// <summary>
		/// DatumNarozeni is a non-nullable DateTime, so Include has no null to act on. The date is
		/// always written, and a missing datumnarozeni element leaves it at DateTime.MinValue.
		/// </summary>
		[XmlElement(ElementName = "datumnarozeni")]
		[JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Include)]
		public DateTime DatumNarozeni { get; set; }

		[XmlElement(ElementName = "cislopojistence")]
		[JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
		public string CisloPojistence { get; set; }

		[XmlElement(ElementName = "statniprislusnost")]
		[JsonProperty(PropertyName = "statniPrislusnost", NullValueHandling = NullValueHandling.Ignore)]
		public string StatniPrislusnost { get; set; }

		[XmlElement(ElementName = "aktualnibydlisteobec")]
		[JsonProperty(PropertyName = "aktualniBydlisteObec", NullValueHandling = NullValueHandling.Ignore)]
		public string AktualniBydlisteObec { get; set; }

		[XmlElement(ElementName = "pohlavi")]
		[JsonProperty(PropertyName = "pohlavi", NullValueHandling = NullValueHandling.Ignore)]
		public string Pohlavi { get; set; }
		#endregion

		#region Life cycle methods
		/// <summary>
		/// XmlSerializer calls this constructor for each pacient element, so every deserialized
		/// patient passes through Logger.Method.
		/// </summary>
		public Pacient_ISCL() : base() { Logger.Method(ssIntf); }

		/// <inheritdoc/>
		internal void Dispose()
		{
			// The class does not implement IDisposable, so this internal method runs only when it
			// is called directly; it sets the flag and logs once.
			if (Disposing)
				return;

			Disposing = true;

			Logger.Result(ssIntf);
		}
		#endregion
	}
}
