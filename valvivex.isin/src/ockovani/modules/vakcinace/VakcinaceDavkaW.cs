/*
 * Converts one vaccine dose between the server's XML and the properties inherited from
 * VakcinaceDavka, plus a VakcinaceSubjekt. LoadFromString accepts either the dose element itself
 * or a root that wraps it in an "item" child. LoadFromXml reads each field through helpers that
 * also decide Result.IsEmpty. SaveToXml picks its output from Result: the full field list when the
 * request succeeded and data was found, a fixed error text when it succeeded but nothing came
 * back, split details or the server's XML for HTTP 400, and the raw response or error message for
 * other codes. Dispose runs Clear once.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Newtonsoft.Json;
using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace
{
	[ComVisible(false)]
	[Guid("7A8163CD-8A11-4B6A-A3BC-AA5AA2697C09")]
	class VakcinaceDavkaW : VakcinaceDavka, IOckoDataWrapper
	{
		/// <summary>
		/// Flips to true on the first Dispose, so repeated disposal does nothing.
		/// </summary>
		public bool Disposing { get; private set; } = false;
		public string ID { get; set; }

		/// <summary>
		/// Filled from the nested "subjekt" element but written out as three flat fields.
		/// </summary>
		public VakcinaceSubjekt Subjekt { get; private set; } = new VakcinaceSubjekt();
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();

		public VakcinaceDavkaW()
		{
			Logger.Method(ssIntf);
		}

		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			Logger.Result(ssIntf);
		}

		public Xml SaveToXml(string root = "result")
		{
			Logger.Method(ssIntf);

			Xml xml = null;

			try
			{
				xml = new Xml("<" + root + " />");

				// Both conditions are needed: a successful call with no fields found goes to the
				// error text below instead of writing an all-null record.
				if (Result.HttpResultCode == 0 && !Result.IsEmpty)
				{
					xml.CreateOrEditSingleValue("id", Ident);
					xml.CreateOrEditSingleValue("cisloDavky", CisloDavky);
					xml.CreateOrEditSingleValue("cisloPacienta", CisloPacienta);
					xml.CreateOrEditSingleValue("email", Email);
					xml.CreateOrEditSingleValue("telefon", Telefon);
					xml.CreateOrEditSingleValue("ockovaciLatkaKod", OckovaciLatkaKod);
					xml.CreateOrEditSingleValue("ockovaciLatkaSUKLKod", OckovaciLatkaSUKLKod);
					xml.CreateOrEditSingleValue("ockovaciLatkaNazev", OckovaciLatkaNazev);
					// Dates are written date-only, so the time part of DatumVakcinace and Expirace
					// is not kept on output.
					xml.CreateOrEditSingleValue("datumVakcinace", DatumVakcinace?.ToString("yyyy-MM-dd"));
					xml.CreateOrEditSingleValue("typVakcinace", TypVakcinace);
					xml.CreateOrEditSingleValue("typVakcinaceKod", TypVakcinaceKod);
					xml.CreateOrEditSingleValue("poradiPodaneDavky", PoradiPodaneDavky);
					xml.CreateOrEditSingleValue("sarze", Sarze);
					xml.CreateOrEditSingleValue("aplikacniCestaSUKLKod", AplikacniCestaSUKLKod);
					xml.CreateOrEditSingleValue("aplikacniCestaKod", AplikacniCestaKod);
					xml.CreateOrEditSingleValue("aplikacniCestaNazev", AplikacniCestaNazev);
					xml.CreateOrEditSingleValue("mistoAplikaceKod", MistoAplikaceKod);
					xml.CreateOrEditSingleValue("mistoAplikaceNazev", MistoAplikaceNazev);
					// Input and output names differ here: LoadFromXml reads this value from
					// nemociNazev, while this line writes nazevNemoci.
					xml.CreateOrEditSingleValue("nazevNemoci", NazevNemoci);
					xml.CreateOrEditSingleValue("zdravotniPojistovnaKod", ZdravotniPojistovnaKod);
					xml.CreateOrEditSingleValue("expirace", Expirace?.ToString("yyyy-MM-dd"));
					xml.CreateOrEditSingleValue("poznamka", Poznamka);
					xml.CreateOrEditSingleValue("pcz", Pcz);
					xml.CreateOrEditSingleValue("icp", Icp);
					// Subjekt values are written flat under their own names, such as subjektIco,
					// not inside a subjekt element as they are read.
					xml.CreateOrEditSingleValue("subjektIco", Subjekt.SubjectIco);
					xml.CreateOrEditSingleValue("nazevPracoviste", Subjekt.NazevPracoviste);
					xml.CreateOrEditSingleValue("jmenoAPrijmeniUzivatele", Subjekt.JmenoAPrijmeniUzivatele);
					xml.CreateOrEditSingleValue("warningMessage", WarningMessage);
				}
				else
				{
					if (Result.HttpResultCode == 0 && Result.IsEmpty)
						xml.CreateOrEditSingleValue("vysledek", "Error: Odpověd ze serveru ÚZISu neobsahuje očekávané údaje.");
					else
					{
						// For a 400 the vysledek message is added first. If the response body is
						// XML, it replaces the document wrapped under root, and that message is
						// then no longer present.
						if (Result.HttpResultCode == 400)
						{
							xml.CreateSingleValue("vysledek", "Vzdálený server vrátil chybu: (400) Chybný požadavek.", false);
							if (Tools.XmlHelper.XmlHelper.IsXml(Result.HttpResult))
								xml = new Xml(root, Result.HttpResult);
							else
							{
								if (Result.HttpErrorMessage.IsNotNullOrEmpty())
								{
									// Example: a non-XML 400 with HttpErrorMessage "a|b" gives two
									// detail elements, "a" and "b", after the vysledek element.
									var details = Result.HttpErrorMessage.Split('|');
									foreach (var detail in details) xml.CreateSingleValue("detail", detail, true);
								}
							}
						}
						else
						{
							// For any other non-zero code the HTTP body, if present, becomes the
							// whole document and root is not used.
							if (Result.HttpResult.IsNotNullOrEmpty())
								xml = new Xml(Result.HttpResult);
							else
								xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				using (var w = new ExceptionWriter(ex))
				{
					xml = new Xml(w.ToXmlAsString());
					Result.LastErrorMessage = ex.Message;
				}
			}

			Logger.Result(ssIntf);
			return xml;
		}

		public bool LoadFromXml(Xml xml)
		{
			// Each helper returns what it read and leaves Result.IsEmpty true only while every
			// field read so far was missing, so a single present field makes the dose non-empty.
			string SelectValue(string key)
			{
				var value = xml.SelectSingleValue(key);
				Result.IsEmpty = Result.IsEmpty && value == null;
				return value;
			}

			DateTime? SelectDate(string key)
			{
				var value = xml.SelectSingleDate(key);
				Result.IsEmpty = Result.IsEmpty && value == null;
				return value;
			}

			int? SelectInt(string key)
			{
				var value = xml.SelectSingleInt(key);
				Result.IsEmpty = Result.IsEmpty && value == null;
				return value;
			}

			Logger.Method(ssIntf);

			try
			{
				// Any exception from a read ends the load with false and its message in
				// Result.LastErrorMessage; fields read before it keep their new values.
				Ident = SelectInt("id");
				CisloDavky = SelectValue("cisloDavky");
				CisloPacienta = SelectValue("cisloPacienta");
				Email = SelectValue("email");
				Telefon = SelectValue("telefon");
				OckovaciLatkaKod = SelectValue("ockovaciLatkaKod");
				OckovaciLatkaSUKLKod = SelectValue("ockovaciLatkaSUKLKod");
				OckovaciLatkaNazev = SelectValue("ockovaciLatkaNazev");
				DatumVakcinace = SelectDate("datumVakcinace");
				TypVakcinace = SelectValue("typVakcinace");
				TypVakcinaceKod = SelectValue("typVakcinaceKod");
				PoradiPodaneDavky = SelectInt("poradiPodaneDavky");
				Sarze = SelectValue("sarze");
				AplikacniCestaSUKLKod = SelectValue("aplikacniCestaSUKLKod");
				AplikacniCestaKod = SelectValue("aplikacniCestaKod");
				AplikacniCestaNazev = SelectValue("aplikacniCestaNazev");
				MistoAplikaceKod = SelectValue("mistoAplikaceKod");
				MistoAplikaceNazev = SelectValue("mistoAplikaceNazev");
				NazevNemoci = SelectValue("nemociNazev");
				ZdravotniPojistovnaKod = SelectValue("zdravotniPojistovnaKod");
				Expirace = SelectDate("expirace");
				Poznamka = SelectValue("poznamka");
				Pcz = SelectValue("pcz");
				Icp = SelectValue("icp");
				WarningMessage = SelectValue("warningMessage");
				// Paths with a slash read from the nested subjekt element.
				Subjekt.SubjectIco = SelectInt("subjekt/subjektIco");
				Subjekt.NazevPracoviste = SelectValue("subjekt/nazevPracoviste");
				Subjekt.JmenoAPrijmeniUzivatele = SelectValue("subjekt/jmenoAPrijmeniUzivatele");
			}
			catch (Exception ex)
			{
				Result.LastErrorMessage = ex.Message;
				Logger.Exception(ex);
				return false;
			}

			Logger.Result(ssIntf);
			return true;
		}

		public bool LoadFromString(string xml)
		{
			var xmlDocument = new Xml(xml);
			// If the root has no item child, the root itself is the dose. Otherwise only the first
			// item child is loaded, e.g. a result root wrapping item elements loads just the first
			// item.
			if (xmlDocument.DocumentElement.SelectSingleNode("item") == null)
				return LoadFromXml(new Xml(xmlDocument.DocumentElement.OuterXml));
			return LoadFromXml(new Xml(xmlDocument.DocumentElement.SelectSingleNode("item").OuterXml));
		}

		public void Clear()
		{
			Logger.Method(ssIntf);

			// Every dose field inherited from VakcinaceDavka is nulled here.
			Ident = null;
			CisloDavky = null;
			CisloPacienta = null;
			Email = null;
			Telefon = null;
			OckovaciLatkaKod = null;
			OckovaciLatkaSUKLKod = null;
			OckovaciLatkaNazev = null;
			DatumVakcinace = null;
			TypVakcinace = null;
			PoradiPodaneDavky = null;
			Sarze = null;
			AplikacniCestaSUKLKod = null;
			AplikacniCestaNazev = null;
			MistoAplikaceKod = null;
			MistoAplikaceNazev = null;
			NazevNemoci = null;
			ZdravotniPojistovnaKod = null;
			Expirace = null;
			Poznamka = null;
			Pcz = null;
			Icp = null;
			WarningMessage = null;

			AplikacniCestaKod = null;
			TypVakcinaceKod = null;

			Result.Clear();

			Logger.Result(ssIntf);
		}

	}


}
