/*
 * Turns a SARI service response into the XML handed back to the caller. The constructor can
 * preload an error from a request that failed to load. Send in SariServices then overwrites the
 * code with the HTTP result and calls LoadFromString with the raw response, which fills the
 * identifiers, status and description and collects the server's field errors. SaveToXml picks its
 * output by the stored result code.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	[ComVisible(false)]
	[Guid("97FD5315-353F-4B92-BDEA-5D5100923015")]
	internal class HlaseniSariResultW : HlaseniSariResult, IOckoDataWrapper
	{
		public HlaseniSariResultW(int errorCode = 0, Exception e = null)
		{
			Logger.Method(ssIntf);
			// An error is recorded only when the code is nonzero and an exception is given;
			// SariServices always passes 600, so the exception alone decides.
			if (errorCode == 0 || e == null) return;

			Result.HttpResultCode = errorCode;
			Result.LastErrorMessage = Result.ErrorMessage = e.Message;
			// The inner message is appended only to ErrorMessage, so LastErrorMessage keeps just
			// the outer one.
			if (e.InnerException != null)
				Result.ErrorMessage += " " + e.InnerException.Message;
		}

		#region IDisposable Support
		/// <inheritdoc />
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Logger.Result(ssIntf);
		}

		/// <inheritdoc />
		public void Clear()
		{
			Logger.Method(ssIntf);
			ID = null;
			StatusCode = null;
		}
		#endregion

		#region Metody a funkce
		/// <inheritdoc />
		public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

		/// <inheritdoc />
		public bool LoadFromXml(Xml xml)
		{
			// Each lookup ANDs its miss into Result.IsEmpty, so IsEmpty can only go from true to
			// false, and it ends true only if every lookup made returned nothing.
			string SelectValue(string key)
			{
				var r = xml.SelectSingleValue(key);
				Result.IsEmpty = Result.IsEmpty && r == null;
				return r;
			}

			Logger.Method(ssIntf);
			
			try
			{
				string br     = "";
				Clear();
				ID            = SelectValue(".//*/idHlaseni");
				IDEpizody     = SelectValue(".//*/idEpizody");
				// Falls back to code and then to "200", so a response carrying neither counts as
				// successful; a missing ID still sends it down the error branch.
				StatusCode    = SelectValue(".//*/statusCode") ?? SelectValue(".//*/code") ?? "200";
				Description   = SelectValue(".//*/description") ?? SelectValue("errorMessage");
				// Errors are gathered as "fieldName: message" pairs joined by |, so two errors
				// give "a: x|b: y". For code 400, SaveToXml splits that string back into one
				// detail element per pair.
				if (Helper.IsNullOrEmpty(ID) || StatusCode != "200")
				{
					Result.HttpErrorMessage = "";
					foreach (XmlElement node in xml.DocumentElement.SelectNodes("originalErrors/errors"))
					{
						var message   = node.SelectSingleNode("message")?.InnerXml;
						var fieldName = node.SelectSingleNode("fieldName")?.InnerXml;
						Result.HttpErrorMessage += $"{br}{fieldName}: {message}";
						br = "|";
					}
				}
			}
			catch (Exception e)
			{
				Result.LastErrorMessage = e.Message;
				Logger.Exception(e, false);
				// With error display requested, the failure is reported through false and
				// LastErrorMessage; otherwise it propagates.
				if (ComMainStarter.ShowErrorRequested) return false;
				throw;
			}
			Logger.Result(ssIntf);
			return true;
		}

		/// <inheritdoc />
		public Xml SaveToXml(string root = "result")
		{
			Logger.Method(ssIntf);
			Xml result;
			try
			{
				result = new Xml($"<{root} />");
				var response = new ResponseDetail();
				response.LoadFromXml(Result.HttpResult);
				// Only code 0 writes the parsed fields. Any code not listed, such as the 600 set
				// by the constructor, takes the default branch.
				switch (Result.HttpResultCode)
				{
					case 0:
						// If IsEmpty is still true, the response had none of the looked-up values,
						// so a fixed message stands in for the fields.
						if (!Result.IsEmpty)
						{
							result.CreateOrEditSingleValue("idHlaseni", ID);
							result.CreateOrEditSingleValue("idEpizody", IDEpizody);
							result.CreateOrEditSingleValue("statusCode", StatusCode);
							result.CreateOrEditSingleValue("vysledek", Description);
						}
						else
						{
							result.CreateOrEditSingleValue("vysledek", "Error: Odpověd ze serveru ÚZISu neobsahuje očekávané údaje.");
						}
						break;
					case 400:
						result.CreateSingleValue("vysledek", "Vzdálený server vrátil chybu: (400) Chybný požadavek.", false);
						if (Helper.IsNotNullOrEmpty(Result.HttpErrorMessage))
						{
							foreach (var message in Result.HttpErrorMessage.Split('|'))
								result.CreateSingleValue("detail", message, true);
						}
						break;
					case 401:
						result.CreateOrEditSingleValue("vysledek", "Error (401): Neoprávněný přístup.");
						result.CreateOrEditSingleValue("detail", response.ErrorMessage ?? Result.ErrorMessage);
						break;
					case 403:
						result.CreateOrEditSingleValue("vysledek", "Error (403): Přistup byl zamítnut.");
						result.CreateOrEditSingleValue("detail", response.ErrorMessage ?? Result.ErrorMessage);
						break;
					case 404:
					case 4040:
						// With no parsed values, the fixed server-unavailable text is used;
						// otherwise the server's own message follows the code.
						if (Result.IsEmpty)
						{
							result.CreateOrEditSingleValue("vysledek", "Error (404): Server ÚZISu není dostupný.");
						}
						else
						{
							result.CreateOrEditSingleValue("vysledek", "Error (404): " + (response.Message ?? "Hlášení nenalezeno."));
							result.CreateOrEditSingleValue("detail", response.ErrorMessage ?? Result.ErrorMessage);
						}
						break;
					case 409:
						result.CreateOrEditSingleValue("vysledek", "Error (409): " + (response.Description ??
							"Hlášení bylo odmítnuto z důvodu konfliktu. Pravděpodobně toto hlášení bylo již odesláno."));
						result.CreateOrEditSingleValue("detail", response.ErrorMessage ?? Result.ErrorMessage);
						break;
					default:
						// A non-empty raw response replaces the whole result, so the root name is
						// not applied in this branch.
						if (Helper.IsNotNullOrEmpty(Result.HttpResult))
							result = new Xml(Result.HttpResult);
						else
							result.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
						break;
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e, false);
				using (ExceptionWriter ex = new ExceptionWriter(e))
				{
					Result.LastErrorMessage = e.Message;
					result =  ex.ToXml();
				}

				// With error display requested, the error XML built above is returned.
				if (ComMainStarter.ShowErrorRequested) return result;
				throw;
			}
			Logger.Result(ssIntf);
			return result;
		}

		#endregion
	}
}
