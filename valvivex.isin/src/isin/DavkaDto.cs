/*
 * Carries one vaccine dose. Load fills its properties from an XML string through the Xml adaptor,
 * and LoadFromXml combines construction with Load. ToJson writes the properties as a JObject under
 * the JSON names set by the attributes. Dispose only marks the object and logs once; it frees
 * nothing, and the object stays usable.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.isin
{
	[ComVisible(false)]
	public class DavkaDto : IDisposable
	{
		[JsonIgnore]
		private string _zdravotniPojistovnaKod = null;

		[JsonIgnore]
		private string _poznamka = null;

		[JsonIgnore]
		public bool Disposing { get; private set; } = false;

		public DavkaDto()
		{
			Logger.Method();
		}

		[JsonProperty(PropertyName = "pracovnik")]
		public Pracovnik Pracovnik { get; set; } = null;

		[JsonProperty(PropertyName = "id")]
		public string ID { get; set; } = null;

		[JsonProperty(PropertyName = "vakcinaceId")]
		public string VakcinaceId { get; set; } = null;

		[JsonProperty(PropertyName = "ockovaciLatkaKod")]
		public string OckovaciLatkaKod { get; set; } = null;

		[JsonProperty(PropertyName = "uznatJinouZemi")]
		public bool UznatJinouZemi { get; set; } = false;

		[JsonProperty(PropertyName = "datumVakcinace")]
		public DateTime DatumVakcinace { get; set; }

		[JsonProperty(PropertyName = "typVykonuKod")]
		public string TypVykonuKod { get; set; } = null;

		[JsonProperty(PropertyName = "sarze")]
		public string Sarze { get; set; } = null;

		[JsonProperty(PropertyName = "aplikacniCestaKod")]
		public string AplikacniCestaKod { get; set; } = null;

		[JsonProperty(PropertyName = "mistoAplikaceKod")]
		public string MistoAplikaceKod { get; set; } = null;

		[JsonProperty(PropertyName = "expirace")]
		public DateTime? Expirace { get; set; } = null;

		[JsonProperty(PropertyName = "bezObjednani")]
		public bool? BezObjednani { get; set; } = null;

		[JsonProperty(PropertyName = "polovicniDavka")]
		public bool? PolovicniDavka { get; set; } = null;

		/// <summary>
		/// Include overrides the Ignore setting used in ToJson, so this key is always written, as
		/// null when unset.
		/// </summary>
		[JsonProperty(PropertyName = "uznanaZemeKod", NullValueHandling = NullValueHandling.Include)]
		public string UznanaZemeKod { get; set; } = null;

		[JsonProperty(PropertyName = "zdravotniPojistovnaKod", NullValueHandling = NullValueHandling.Include)]
		public string ZdravotniPojistovnaKod
		{
			// An empty string reads as null, so ToJson writes "zdravotniPojistovnaKod": null for
			// both an empty and a missing value.
			get
			{
				return (_zdravotniPojistovnaKod == "" ? null : _zdravotniPojistovnaKod);
			}
			set
			{
				_zdravotniPojistovnaKod = value;
			}
		}

		[JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Include)]
		public string Poznamka
		{
			get
			{
				// Follows the same empty-to-null rule as ZdravotniPojistovnaKod.
				return (_poznamka == "" ? null : _poznamka);
			}
			set
			{
				_poznamka = value;
			}
		}

		/// <summary>
		/// This property is left out of the JSON output and is not filled by Load.
		/// </summary>
		[JsonIgnore]
		public string Reakce { get; set; } = null;

		public void Dispose()
		{
			// A second call returns at once, so the result is logged only on the first Dispose.
			if (Disposing)
				return;
			Disposing = true;
			Logger.Result();
		}

		public static DavkaDto LoadFromXml(string xmlDoc)
		{
			var davka = new DavkaDto();
			davka.Load(xmlDoc);
			return davka;
		}

		public void Load(string xmlDoc)
		{
			// Any exception is caught and logged, not rethrown. Properties assigned before the
			// failure keep their new values and later ones keep their old ones, so the caller can
			// get a partly loaded object.
			try
			{
				using (Xml xml = new Xml(xmlDoc))
				{
					ID = xml.SelectSingleNullValue("id");
					VakcinaceId = xml.SelectSingleNullValue("vakcinaceId");
					OckovaciLatkaKod = xml.SelectSingleNullValue("ockovaciLatkaKod");

					// The call gets DateTime.Now as its second argument, and its result is
					// unwrapped with Value to set the non-nullable DatumVakcinace.
					DateTime? datumVakcinace = xml.SelectSingleDate("datumVakcinace", DateTime.Now);
					DatumVakcinace = datumVakcinace.Value;
					TypVykonuKod = xml.SelectSingleNullValue("typVykonuKod");
					Sarze = xml.SelectSingleNullValue("sarze");
					AplikacniCestaKod = xml.SelectSingleNullValue("aplikacniCestaKod");
					MistoAplikaceKod = xml.SelectSingleNullValue("mistoAplikaceKod");
					Expirace = xml.SelectSingleDate("expirace", null);
					Poznamka = xml.SelectSingleNullValue("poznamka");
					bool? uznatJinouZemi = xml.SelectSingleBool("uznatJinouZemi", false);
					// A null answer becomes false, because UznatJinouZemi is not nullable.
					UznatJinouZemi = uznatJinouZemi.GetValueOrDefault();
					UznanaZemeKod = xml.SelectSingleNullValue("uznanaZemeKod");
					PolovicniDavka = xml.SelectSingleBool("polovicniDavka", null);
					BezObjednani = xml.SelectSingleBool("bezObjednani", null);
					_zdravotniPojistovnaKod = xml.SelectSingleNullValue("zdravotniPojistovnaKod");
					// A Pracovnik is created only if none is set, so a second Load overwrites the
					// fields of the same instance.
					if (this.Pracovnik == null)
						this.Pracovnik = new Pracovnik();
					this.Pracovnik.nrzpCislo = xml.SelectSingleNullValue("pracovnik/nrzpCislo");
					this.Pracovnik.rodneCislo = xml.SelectSingleNullValue("pracovnik/rodneCislo");
					this.Pracovnik.jmeno = xml.SelectSingleNullValue("pracovnik/jmeno");
					this.Pracovnik.prijmeni = xml.SelectSingleNullValue("pracovnik/prijmeni");
					this.Pracovnik.titulPred = xml.SelectSingleNullValue("pracovnik/titulPred");
					this.Pracovnik.titulZa = xml.SelectSingleNullValue("pracovnik/titulZa");
					this.Pracovnik.pcz = xml.SelectSingleNullValue("pracovnik/pcz");
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, true);
			}
		}

		public JObject ToJson()
		{
			JsonSerializerSettings settings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore
			};
			// Nulls are dropped except on members marked Include. A null Sarze leaves out "sarze",
			// while the non-nullable UznatJinouZemi and DatumVakcinace are always written.
			// Pracovnik uses its own member names, such as rodneCislo.
			return JObject.Parse(JsonConvert.SerializeObject(this, Formatting.Indented, settings));
		}
	}
}
