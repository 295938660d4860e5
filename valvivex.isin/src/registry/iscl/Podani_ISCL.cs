using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Globalization;
using System.Xml.Serialization;
using valvivex.isin.Tools;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	/// <summary>
	/// XML root data for one drug administration within a treatment; numeric amounts travel as
	/// strings in XML and as numbers in JSON.
	/// </summary>
	[ComVisible(false)]
	[Serializable]
	[Guid("273978F9-28BD-4E1B-BE76-0A32E025E5AD")]
	[XmlRoot("data")]
	public class Podani_ISCL : IDisposable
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
				typeof(Podani_ISCL).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(Podani_ISCL)}",
				"1"
			);
		#endregion
		#region Public attribute
		/// <summary>
		/// Číslo léčby<br/>
		/// Číslo léčby vygenerované v rámci uživatelského rozhraní poskytovatele.
		/// </summary>
		[XmlElement(ElementName = "lecbacislo", IsNullable = false)]
		[JsonProperty(PropertyName = "lecbaCislo", NullValueHandling = NullValueHandling.Ignore)]
		public string LecbaCislo { get; set; }
		/// <summary>
		/// Číslo podání<br/>
		/// Číslo léčby vygenerované v rámci uživatelského rozhraní poskytovatele.
		/// </summary>
		[XmlElement(ElementName = "lecbapodani", IsNullable = false)]
		[JsonProperty(PropertyName = "cisloPodani", NullValueHandling = NullValueHandling.Ignore)]
		public string PodaniCislo { get; set; }
		/// <summary>
		/// Poskytovatel
		/// </summary>
		[XmlElement(ElementName = "poskytovatel", IsNullable = false)]
		[JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Include)]
		public Poskytovatel_ISCL Poskytovatel { get; set; }
		/// <summary>
		/// Lečba probíhá v rámci hospitalizace
		/// </summary>
		[XmlElement(ElementName = "lecbahospitalizace", IsNullable = false)]
		[JsonProperty(PropertyName = "lecbaHospitalizace", NullValueHandling = NullValueHandling.Include)]
		public bool LecbaHospitalizace { get; set; }
		/// <summary>
		/// Kód aktivní látky<br/>
		/// Povinný, ano<br/>
		/// Kód aktivní látky dle číselníku ATC_KOD<br/>
		/// Zápis z léčiva
		/// </summary>
		[XmlElement(ElementName = "lecivo", IsNullable = false)]
		[JsonProperty(PropertyName = "lecivo", NullValueHandling = NullValueHandling.Include)]
		public string Lecivo { get; set; }
		/// <summary>
		/// Množství aplikované léčivé přípravku
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "mnozstvi", NullValueHandling = NullValueHandling.Include)]
		public double? Mnozstvi { get; set; } = 0;
		/// <summary>
		/// String form of Mnozstvi used only for XML; a null Mnozstvi omits the value, and Mnozstvi
		/// defaults to 0.
		/// </summary>
		[XmlElement(ElementName = "mnozstvi", IsNullable = true)]
		[JsonIgnore]
		public string MnozstviField
		{
			// Uses the invariant culture, like CenaField, so 1.5 becomes "1.5" under any
			// culture.
			get => Mnozstvi.HasValue ? Mnozstvi.Value.ToString(CultureInfo.InvariantCulture) : null;
			set => Mnozstvi = value.ToDouble();
		}

		/// <summary>
		/// Vícedenní léčba
		/// </summary>
		[XmlElement(ElementName = "vicedenni", IsNullable = true)]
		[JsonProperty(PropertyName = "vicedenni", NullValueHandling = NullValueHandling.Ignore)]
		public bool? Vicedenni { get; set; } = null;
		/// <summary>
		/// Počet dnů podání<br/>
		/// Žlutá - Při více denní léčbě zde uvedete, po kolik dnů bude léčba probíhat.<br/>
		/// Při jednodenní léčbě tento údaj nevyplňujte.
		/// </summary>
		[XmlElement(ElementName = "pocetdnu", IsNullable = true)]
		[JsonProperty(PropertyName = "pocetDnu", NullValueHandling = NullValueHandling.Ignore)]
		public int? PocetDnu { get; set; } = null;
		/// <summary>
		/// Datum léčby<br/>
		/// Zelená - Lze zadat datum dřívější než je aktuální den, ale nelze zadat následující datum.
		/// </summary>
		[XmlElement(ElementName = "datumlecby", IsNullable = false)]
		[JsonProperty(PropertyName = "datumLecby", NullValueHandling = NullValueHandling.Include)]
		public DateTime DatumLecby { get; set; } = DateTime.Now;
		/// <summary>
		/// Cena<br/>
		/// Maximální úhrada<br/>
		/// Cena léku (u 100%ních potvrzení - nepovinný atribut)<br/>
		/// Omezení: Pouze u potvrzeních, kde sekce je uvedena jako "Věcná pomoc"
		/// </summary>
		[XmlIgnore]
		[JsonProperty(PropertyName = "cena", NullValueHandling = NullValueHandling.Include)]
		public double Cena { get; set; }

		/// <summary>
		/// XML form of Cena, always written with a dot as decimal separator, e.g. 12.5 becomes
		/// "12.5".
		/// </summary>
		[XmlElement(ElementName = "cena", IsNullable = false)]
		[JsonIgnore]
		public string CenaField
		{
			// Cena is non-nullable, so an unset price is written as "0" rather than left out.
			get => Cena.ToString(CultureInfo.InvariantCulture);
			set => Cena = value.ToDouble();
		}
		#endregion
		#region Public properties
		/// <summary>
		/// Becomes true on the first Dispose.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }
		#endregion
		#region Constructor
		/// <summary>
		/// Only logs; DatumLecby defaults to the local time of construction, so XML without
		/// datumlecby keeps that time.
		/// </summary>
		public Podani_ISCL()
		{
			logger.Method(ssIntf);
		}
		#endregion
		#region IDisposable Support
		/// <summary>
		/// The flag is set before the provider is disposed, so a second call never reaches the
		/// provider.
		/// </summary>
		public void Dispose()
		{
			if (Disposing)
				return;
			Disposing = true;
			Poskytovatel?.Dispose();
			logger.Result(ssIntf);
		}
		#endregion
	}
}
