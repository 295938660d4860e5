/*
 * Holds one patient record read from XML and writes it back out, with an HttpResultProperty that
 * carries the HTTP outcome and an IsEmpty flag. LoadFromXml clears every field, then reads each
 * one by element name through local helpers that keep Result.IsEmpty true only while every value
 * read is null. SaveToXml chooses its output from Result: the fields when the code is 0 and
 * something was loaded, a message when nothing was loaded, the raw HTTP body on a nonzero code, or
 * the error message otherwise. The other patient result wrappers in this namespace hold a
 * PacientView and delegate to it.
 */
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ockovani.modules.pacient
{
	[ComVisible(false)]
	public class PacientView : IOckoDataWrapper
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
		/// Kept as text and read with SelectValue, unlike the numeric RUIAN ids.
		/// </summary>
		public string ObecNarozeniRuianId { get; protected set; }
		/// <summary>
		/// Filled from an int? read and widened to long?.
		/// </summary>
		public long? ObvodNarozeniRuianId { get; protected set; }
		/// <summary>
		/// Clear sets this to false rather than null. LoadFromXml then overwrites it with what
		/// SelectBool returns, using null as the default.
		/// </summary>
		public bool? JeCizinec { get; protected set; }
		public string ZdravotniPojistovnaKod { get; protected set; }
		public long? PobytObecRuianId { get; protected set; }
		public string PobytObec { get; protected set; }
		public string PobytPsc { get; protected set; }
		public string Poznamka { get; protected set; }

		/// <summary>
		/// ID pacienta, na kterého se zaměřujeme
		/// </summary>
		public string ID { get; set; }

		#region Constructor
		public PacientView()
		{
			Logger.Method();
		}
		#endregion

		/// <summary>
		/// Has no Disposing guard. It only calls Clear, so repeated calls just reset the fields
		/// again.
		/// </summary>
		public void Dispose()
		{
			Clear();
			Logger.Result();
		}

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();

		/// <summary>
		/// Example: code 0 with a loaded surname and a birth date of 1 May 1980 gives a root
		/// element with prijmeni and datumNarozeni 1980-05-01. Dates use the yyyy-MM-dd format.
		/// </summary>
		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();
			Xml result = null;
			try
			{
				result = new Xml($"<{root} />");
				// Both conditions are needed. A record with code 0 that loaded nothing falls
				// through to the message branch instead of an element full of empty fields.
				if (Result.HttpResultCode == 0 && !Result.IsEmpty)
				{
					result.CreateOrEditSingleValue("id", ID);
					result.CreateOrEditSingleValue("jmeno", Jmeno);
					result.CreateOrEditSingleValue("prijmeni", Prijmeni);
					result.CreateOrEditSingleValue("datumNarozeni", DatumNarozeni?.ToString("yyyy-MM-dd"));
					result.CreateOrEditSingleValue("zemeObcanstviKod", ZemeObcanstviKod);
					result.CreateOrEditSingleValue("cisloPojistence", CisloPojistence);
					result.CreateOrEditSingleValue("cisloObcanskehoPrukazu", CisloObcanskehoPrukazu);
					result.CreateOrEditSingleValue("pohlavi", Pohlavi);
					result.CreateOrEditSingleValue("datumUmrti", DatumUmrti?.ToString("yyyy-MM-dd"));
					result.CreateOrEditSingleValue("zemeNarozeniKod", ZemeNarozeniKod);
					result.CreateOrEditSingleValue("mistoNarozeniNazev", MistoNarozeniNazev);
					result.CreateOrEditSingleValue("obecNarozeniRuianId", ObecNarozeniRuianId);
					result.CreateOrEditSingleValue("obvodNarozeniRuianId", ObvodNarozeniRuianId);
					result.CreateOrEditSingleValue("jeCizinec", JeCizinec);
					result.CreateOrEditSingleValue("zdravotniPojistovnaKod", ZdravotniPojistovnaKod);
					result.CreateOrEditSingleValue("pobytObec", PobytObec);
					result.CreateOrEditSingleValue("pobytObecRuianId", PobytObecRuianId);
					// Trimmed again on save, although LoadFromXml already trims it.
					result.CreateOrEditSingleValue("pobytPsc", PobytPsc?.Trim());
					result.CreateOrEditSingleValue("poznamka", Poznamka);
				}
				else
				{
					if (Result.HttpResultCode == 0 && Result.IsEmpty)
					{
						result.CreateOrEditSingleValue("vysledek", "Error: Pacient neobsahuje žádná údaje.");
					}
					else
					{
						// The parsed body replaces the root built above, so the root name passed
						// in is not used. Any exception from parsing ends in the catch below.
						if (Result.HttpResultCode != 0 && Tools.Helper.IsNotNullOrEmpty(Result.HttpResult))
						{
							result = new Xml(Result.HttpResult);
						}
						else
						{
							result.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				// The message is stored in LastErrorMessage before returning, and Logger.Result is
				// skipped on this path.
				using (var exceptionWriter = new ExceptionWriter(ex))
				{
					Result.LastErrorMessage = ex.Message;
					result = exceptionWriter.ToXml();
				}
				// On failure this returns the exception XML, and the message stays in
				// Result.LastErrorMessage. Callers that use InsertXml receive that exception XML.
				return result;
			}
			Logger.Result();
			return result;
		}

		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}

		/// <summary>
		/// Returns true once every field has been read, even when all of them were missing. Callers
		/// tell that case apart through Result.IsEmpty.
		/// </summary>
		public bool LoadFromXml(Xml xml)
		{
			Logger.Method();
			// Pomocné metody, které prohledají dokument a sjednocují načítání. 
			string SelectValue(string key)
			{
				var value = xml.SelectSingleValue(key);
				// The helpers can only lower IsEmpty. Once any value is found, it stays false for
				// the rest of the load, starting from the state Result.Clear leaves.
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
			bool? SelectBool(string key, bool? defaultValue)
			{
				var value = xml.SelectSingleBool(key, defaultValue);
				Result.IsEmpty = Result.IsEmpty && value == null;
				return value;
			}

			// setteři, které řídí načítání
			try
			{
				// Clearing first means an element missing from this document cannot keep a value
				// from an earlier load.
				Clear();
				ID = SelectValue("id");
				Jmeno = SelectValue("jmeno");
				Prijmeni = SelectValue("prijmeni");
				DatumNarozeni = SelectDate("datumNarozeni");
				ZemeObcanstviKod = SelectValue("zemeObcanstviKod");
				CisloPojistence = SelectValue("cisloPojistence");
				CisloObcanskehoPrukazu = SelectValue("cisloObcanskehoPrukazu");
				CisloPasu = SelectValue("cisloPasu");
				// The key ends in uppercase OP. XML names are case-sensitive, so the element must
				// match exactly.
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
				// Surrounding whitespace is trimmed so the postcode is stored without padding.
				PobytPsc = SelectValue("pobytPsc")?.Trim();
				Poznamka = SelectValue("poznamka");
			}
			catch (Exception ex)
			{
				// Fields read before the failure keep their new values, while the rest stay
				// cleared.
				Result.LastErrorMessage = ex.Message;
				Logger.Exception(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Also resets Result, which returns the IsEmpty flag and HTTP details to whatever
		/// HttpResultProperty.Clear sets.
		/// </summary>
		public void Clear()
		{
			Logger.Method();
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
			Result.Clear();
		}
	}
}
