/*
 * Holds a flat patient record. LoadFromXml reads each field from a child element of the given XML,
 * SaveToXml writes the fields back under a chosen root, and Clear resets them. Loading also
 * decides Result.IsEmpty, which stays true only if every field lookup came back without a value.
 * SaveToXml uses that flag together with Result.HttpResultCode to choose between the patient
 * fields, a no-data message, the raw reply body or the status error message. Other result classes
 * in this namespace embed a PacientView and call these methods.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.lib;

namespace valvivex.isin.ocko
{

	[ComVisible(false)]
	public class PacientView : IOckoObjects
	{
		public string Jmeno { get; protected set; }
		public string Prijmeni { get; protected set; }
		public DateTime? DatumNarozeni { get; protected set; }

		public DateTime? DatumUmrti { get; protected set; }

		public string ZemeObcanstviKod { get; protected set; }
		public string CisloPojistence { get; protected set; }

		public string CisloObcanskehoPrukazu { get; protected set; }

		public string CisloPasu { get; protected set; }

		public string StatVydaniOp { get; protected set; }

		public string Pohlavi { get; protected set; }

		public string ZemeNarozeniKod { get; protected set; }

		public string MistoNarozeniNazev { get; protected set; }

		/// <summary>
		/// Kept as text, unlike the two Ruian ids below, so it is written back exactly as it was
		/// read.
		/// </summary>
		public string ObecNarozeniRuianId { get; protected set; }

		/// <summary>
		/// Loaded through SelectInt, so the value is read as an int and widened to long.
		/// </summary>
		public long? ObvodNarozeniRuianId { get; protected set; }

		/// <summary>
		/// Clear sets this to false, but LoadFromXml reads it with a null default, so after a load
		/// it is null when the element is absent.
		/// </summary>
		public bool? JeCizinec { get; protected set; }

		public string ZdravotniPojistovnaKod { get; protected set; }

		public long? PobytObecRuianId { get; protected set; }

		public string PobytObec { get; protected set; }

		public string PobytPsc { get; protected set; }

		public string Poznamka { get; protected set; }

		public string ID { get; set; }

		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();



		public PacientView()
		{
			valvivex.isin.logger.Logger.Method();
		}

		public void Dispose()
		{
			Clear();
			valvivex.isin.logger.Logger.Result();
		}


		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();


			Xml output = null;
			try
			{
				output = new Xml($"<{root} />");
				// Fields are written only when there is no transport error and the last load found
				// at least one value.
				if ((Result.HttpResultCode == 0) && (!Result.IsEmpty))
				{
					
					output.CreateOrEditSingleValue("id", ID);
					output.CreateOrEditSingleValue("jmeno", Jmeno);
					output.CreateOrEditSingleValue("prijmeni", Prijmeni);
					// Dates are written as yyyy-MM-dd; for example, 9 March 2001 becomes
					// 2001-03-09, and a missing date passes null.
					output.CreateOrEditSingleValue("datumNarozeni", DatumNarozeni?.ToString("yyyy-MM-dd"));
					output.CreateOrEditSingleValue("zemeObcanstviKod", ZemeObcanstviKod);
					output.CreateOrEditSingleValue("cisloPojistence", CisloPojistence);
					output.CreateOrEditSingleValue("cisloObcanskehoPrukazu", CisloObcanskehoPrukazu);
					output.CreateOrEditSingleValue("pohlavi", Pohlavi);
					output.CreateOrEditSingleValue("datumUmrti", DatumUmrti?.ToString("yyyy-MM-dd"));
					output.CreateOrEditSingleValue("zemeNarozeniKod", ZemeNarozeniKod);
					output.CreateOrEditSingleValue("mistoNarozeniNazev", MistoNarozeniNazev);
					output.CreateOrEditSingleValue("obecNarozeniRuianId", ObecNarozeniRuianId);
					output.CreateOrEditSingleValue("obvodNarozeniRuianId", ObvodNarozeniRuianId);
					output.CreateOrEditSingleValue("jeCizinec", JeCizinec);
					output.CreateOrEditSingleValue("zdravotniPojistovnaKod", ZdravotniPojistovnaKod);
					output.CreateOrEditSingleValue("pobytObec", PobytObec);
					output.CreateOrEditSingleValue("pobytObecRuianId", PobytObecRuianId);
					output.CreateOrEditSingleValue("pobytPsc", PobytPsc?.Trim());
					output.CreateOrEditSingleValue("poznamka", Poznamka);
				}
				else if ((Result.HttpResultCode == 0) && (Result.IsEmpty))
				{
					output.CreateOrEditSingleValue("vysledek", "Error: Pacient neobsahuje žádná údaje.");
				}
				else if ((Result.HttpResultCode != 0) && Helper.IsNotNullOrEmpty(Result.HttpResult))
				{
					// A non-zero code with a body replaces the whole document with that body, so
					// the requested root name is not used.
					output = new Xml(Result.HttpResult);
				}
				else
				{
					// A non-zero code without a body gives the ErrorMessage text; for example,
					// code 500 yields the fixed message containing 500.
					output.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
				}
			}
			catch (Exception exception)
			{
				// Any failure logs the exception and stores its message in
				// Result.LastErrorMessage, and the method then returns null rather than a
				// document.
				Logger.Exception(exception);
				using (ExceptionWriter vyjimka = new ExceptionWriter(exception))
				{
					Result.LastErrorMessage = exception.Message;
					output = vyjimka.ToXml();
				}
				return null;
			}

			Logger.Result();
			return output;
		}

		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}
		public bool LoadFromXml(Xml xml)
		{
			// Each lookup helper returns its value and folds it into Result.IsEmpty. The flag can
			// only go from true to false, so one field found marks the whole record as non-empty.
			String SelectValue(string key)
			{
				var res = xml.SelectSingleValue(key);
				Result.IsEmpty = Result.IsEmpty && (res == null);
				return res;
			}

			DateTime? SelectDate(string key)
			{
				var res = xml.SelectSingleDate(key);
				Result.IsEmpty = Result.IsEmpty && (!res.HasValue);
				return res;
			}

			int? SelectInt(string key)
			{
				var res = xml.SelectSingleInt(key);
				Result.IsEmpty = Result.IsEmpty && (!res.HasValue);
				return res;
			}

			// With a null default, an absent element gives null, which leaves IsEmpty untouched.
			bool? SelectBool(string key, bool? defaultValue)
			{
				var res = xml.SelectSingleBool(key, defaultValue);
				Result.IsEmpty = Result.IsEmpty && (!res.HasValue);
				return res;
			}


			Logger.Method();

			try
			{
				// Clear runs first, so fields missing from this XML do not keep values from an
				// earlier load, and IsEmpty starts out true.
				Clear();
				ID = SelectValue("id");
				Jmeno = SelectValue("jmeno");
				Prijmeni = SelectValue("prijmeni");
				DatumNarozeni = SelectDate("datumNarozeni");
				ZemeObcanstviKod = SelectValue("zemeObcanstviKod");
				CisloPojistence = SelectValue("cisloPojistence");
				CisloObcanskehoPrukazu = SelectValue("cisloObcanskehoPrukazu");
				CisloPasu = SelectValue("cisloPasu");
				StatVydaniOp = SelectValue("statVydaniOP");
				Pohlavi = SelectValue("pohlavi");
				DatumUmrti = SelectDate("datumUmrti");
				ZemeNarozeniKod = SelectValue("zemeNarozeniKod");
				MistoNarozeniNazev = SelectValue("mistoNarozeniNazev");
				ObecNarozeniRuianId = SelectValue("obecNarozeniRuianId");
				ObvodNarozeniRuianId = SelectInt("obvodNarozeniRuianId");
				JeCizinec = SelectBool("jeCizinec", null);
				ZdravotniPojistovnaKod = SelectValue("zdravotniPojistovnaKod");
				PobytObecRuianId = SelectInt("pobytObecRuianId");
				PobytObec = SelectValue("pobytObec");
				PobytPsc = SelectValue("pobytPsc")?.Trim();
				Poznamka = SelectValue("poznamka");

			}
			catch (Exception exception)
			{
				// A failure partway through leaves the fields read so far set, records the message
				// and reports false.
				Result.LastErrorMessage = exception.Message;
				valvivex.isin.logger.Logger.Exception(exception);
				return false;
			}
			return true;
		}
		public void Clear()
		{
			valvivex.isin.logger.Logger.Method();
			ID = null;
			Jmeno = null;
			Prijmeni = null;
			DatumNarozeni = null;
			DatumUmrti = null;
			ZemeObcanstviKod = null;
			CisloPojistence = null;
			CisloObcanskehoPrukazu = null;
			CisloPasu = null;
			StatVydaniOp = null;
			Pohlavi = null;
			ZemeNarozeniKod = null;
			MistoNarozeniNazev = null;
			ObecNarozeniRuianId = null;
			ObvodNarozeniRuianId = null;
			JeCizinec = false;
			ZdravotniPojistovnaKod = null;
			PobytObecRuianId = null;
			PobytObec = null;
			PobytPsc = null;
			Poznamka = null;
			// Puts IsEmpty back to true and the status code back to 0, ready for the next load.
			Result.Clear();
		}
	}
}
