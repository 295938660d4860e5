using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	/// <summary>
	/// XML root data for one treatment case; incoming tag names are lower-cased by the provider
	/// before deserialization, so element names here must stay lower case.
	/// </summary>
	[Guid("C72A4275-0A7B-4D83-BADF-73DBFB5520B2")]
	[Serializable]
	[ComVisible(false)]
	[XmlRoot("data")]
	public class Lecba_ISCL : IDisposable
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
		/// Cislo lecby - Přerušen na hospitalizaci<br/>
		/// Číslo lečebného případu vygenerované v rámci uživatelského rozhraní poskytovatele.<br/>
		/// </summary>
		[XmlElement(ElementName = "cislolecby", IsNullable = true)]
		[JsonProperty(PropertyName = "cisloLecby", NullValueHandling = NullValueHandling.Ignore)]
		public string CisloLecby { get; set; }
		/// <summary>
		/// Pacient
		/// </summary>
		[XmlElement(ElementName = "pacient", IsNullable = true)]
		[JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
		public Pacient_ISCL Pacient { get; set; }
		/// <summary>
		/// Poskytovatel<br/>
		/// Strukturovaná informace o poskytovali.
		/// </summary>
		[XmlElement(ElementName = "poskytovatel", IsNullable = false)]
		[JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Include)]
		public Poskytovatel_ISCL Poskytovatel { get; set; }
		/// <summary>
		/// Indikace<br/>
		/// Kód důvodu vzniku lečebného případu - všechny hodnoty odpovídají řízenému číselníku KT IKA<br/>
		/// - Poskytnutí léčivé přípravky hrazené section "Věcná pomoc"<br/>
		///		<br/>
		///		povinný, pokud<br/>
		///			<br/>
		///			je vyplněn kód pojišťovny<br/>
		///			<br/>
		///			jedná se o podání hrazeného léčiva na recept<br/>
		///		<br/>
		///		Section	KT Sekce pojištění<br/>
		///		<br/>
		///		Kód	Popis<br/>
		///		<br/>
		///		Věcná pomoc - hrazené léky, prostředky<br/> 
		///       jejichž úhrada je zajišťována v rámci ústavní péče (lůžkový segment, ADOS/GERIS)<br/>
		/// </summary>
		[XmlElement(ElementName = "indikace")]
		[JsonProperty(PropertyName = "indikace", NullValueHandling = NullValueHandling.Ignore)]
		public string Indikace { get; set; }
		/// <summary>
		/// Datum zahájení indikace léčby
		/// </summary>
		[XmlElement(ElementName = "datumindikacelecby")]
		[JsonProperty(PropertyName = "datumIndikaceLecby", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? DatumIndikaceLecby { get; set; }
		/// <summary>
		/// Pojišťovna<br/>
		/// Kód pojišťovny pacienta Je vyplněn pouze pokud se jedná o léčivo<br/>
		/// hrazené v rámci ústavní péče,<br/>
		/// hrazená v rámci section 9 věcná pomoc<br/>
		/// </summary>
		[XmlElement(ElementName = "pojistovna", IsNullable = false)]
		[JsonProperty(PropertyName = "pojistovna", NullValueHandling = NullValueHandling.Include)]
		public string Pojistovna { get; set; }
		/// <summary>
		/// Samoplátce<br/>
		/// Příznak, zda se jedná o nepojištěnou osobu, která si hradí léčbu sama<br/>
		/// (oznámení u osob s platným dokladem o pojištění o vyčerpání pojistného limitu);<br/>
		/// do příznaku nespadají případy, kdy pojištěnec doplatí léčivý<br/>
		/// přípravek nad rámec stanovený kódem CHOP nebo nad<br/>
		/// stanovenou maximální úhradu.<br/>
		/// </summary>
		[XmlElement(ElementName = "samoplatce", IsNullable = false)]
		[JsonProperty(PropertyName = "samoplatce", NullValueHandling = NullValueHandling.Include)]
		public bool Samoplatce { get; set; }
		/// <summary>
		/// Diagnoza<br/>
		/// Diagnóza pacienta podle MKN-10
		/// </summary>
		[XmlElement(ElementName = "diagnoza", IsNullable = false)]
		[JsonProperty(PropertyName = "diagnoza", NullValueHandling = NullValueHandling.Include)]
		public string Diagnoza { get; set; }
		/// <summary>
		/// Diagnostická skupina<br/>
		/// Nepovinný atribut, kterým se řečená diagnóza váže ke kódu Diagnostické skupiny.<br/>
		/// Obsah elementu je kód z KT IKA    DG_SKP / DiagnozaSkupina.
		/// </summary>
		[XmlElement(ElementName = "diagnostickaskupina")]
		[JsonProperty(PropertyName = "diagnostickaSkupina", NullValueHandling = NullValueHandling.Ignore)]
		public string DiagnostickaSkupina { get; set; }
		/// <summary>
		/// Tumorboard<br/>
		/// Příznak o projednání případu pacienta na multidisciplinárním tumorboard
		/// </summary>
		[XmlElement(ElementName = "tumorboard")]
		[JsonProperty(PropertyName = "tumorboard", NullValueHandling = NullValueHandling.Ignore)]
		public bool? TumorBoard { get; set; }
		/// <summary>
		/// Datum začátku lecby
		/// Včetně
		/// </summary>
		[XmlElement(ElementName = "datumzahajeni", IsNullable = false)]
		[JsonProperty(PropertyName = "datumZahajeni", NullValueHandling = NullValueHandling.Include)]
		public DateTime DatumZahajeni { get; set; }
		/// <summary>
		/// Datum ukončení lecby
		/// </summary>
		[XmlElement(ElementName = "datumukonceni", IsNullable = true)]
		[JsonProperty(PropertyName = "datumUkonceni", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? DatumUkonceni { get; set; }
		/// <summary>
		/// Důvod ukončení léčby
		/// </summary>
		[XmlElement(ElementName = "duvodukonceni", IsNullable = false)]
		[JsonProperty(PropertyName = "duvodUkonceni", NullValueHandling = NullValueHandling.Ignore)]
		public string DuvodUkonceni { get; set; }
		/// <summary>
		/// Kod ATC<br/>
		/// Anatomicko-terapeuticko-chemická klasifikace léčiva
		/// </summary>
		[XmlElement(ElementName = "atc", IsNullable = false)]
		[JsonProperty(PropertyName = "atc", NullValueHandling = NullValueHandling.Ignore)]
		public string Atc { get; set; }
		#endregion
		#region Public properties
		/// <summary>
		/// Becomes true on the first Dispose call, which makes later calls no-ops.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }
		#endregion
		#region Constructor
		/// <summary>
		/// Only logs; DatumZahajeni stays at DateTime.MinValue until deserialization sets it, and
		/// that value is still written to JSON because it is not nullable.
		/// </summary>
		public Lecba_ISCL()
		{
			logger.Method(ssIntf);
		}
		#endregion
		#region IDisposable Support
		/// <summary>
		/// Disposes the owned provider and patient before setting the flag, so if one of them
		/// throws, the flag stays false and a later call tries again.
		/// </summary>
		public void Dispose()
		{
			if (Disposing)
				return;
			// Null-conditional because XML without a poskytovatel element leaves the property
			// null.
			Poskytovatel?.Dispose();
			Pacient?.Dispose();
			Disposing = true;
			// Logged only after a real dispose, not on the early-return path.
			logger.Result(ssIntf);
		}
		#endregion
	}
}
