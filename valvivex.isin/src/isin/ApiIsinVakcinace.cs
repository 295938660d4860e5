/*
 * Exposes vaccination operations as pairs of public methods. The Xml variant reads two IStream
 * inputs into strings, calls the matching Str variant and writes the returned string into the
 * caller's output stream. Each Str variant logs its inputs and builds a relative request path from
 * the operation name plus values read from the xmlData document. Apart from the two JSON-body
 * methods, it then lets ComMainStarter.AppendUriOnPracovnik extend the path using xmlUser, and
 * calls SendToServices.SendToService under the fixed base "api/v1/vakcinace". Depending on
 * ComMainStarter.ShowErrorRequested, a failure becomes error XML plus an error code, or is logged
 * and rethrown.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Linq;

namespace valvivex.isin.isin
{
	/// <summary>
	/// ComVisible(false) keeps this class out of COM type export while the fixed Guid stays on the
	/// type. Every public method here returns an int code and hands its text back either through an
	/// out string or through an output IStream.
	/// </summary>
	[ComVisible(false), Guid("44DCFA79-3DA7-49EA-9629-7F4FAD896EFF")]
	public class ApiIsinVakcinace
	{
		/// <summary>
		/// BooleanSwitch whose name is the lowercased class name, "apiisinvakcinace", so
		/// configuration refers to it under that key. The default value "1" leaves it enabled
		/// unless configuration says otherwise. Being static, one switch is shared by all instances
		/// and is passed to the Logger trace calls.
		/// </summary>
		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ApiIsinVakcinace).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ApiIsinVakcinace)}", "1");
		#region Vakcinace

		/// <summary>
		/// Získání vakcinace dle id
		/// </summary>
		public int NacistVakcinaciDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Both input streams are turned into strings before anything else, the Str variant
			// does all request work, and only afterwards is the text written into xmlOutput. If
			// the Str variant rethrows, the output stream is never written and the exception
			// reaches the caller.
			string xmlOutputStr;
			int ret = NacistVakcinaciDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			// The code from the Str variant passes through unchanged, so callers must check it and
			// not only the text in the output stream.
			return ret;
		}
		/// <summary>
		/// Získání vakcinace dle id
		/// </summary>
		public int NacistVakcinaciDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// Inputs are logged before ReaderXml parses anything, so even a malformed xmlData
			// shows up in the trace when the reader then throws.
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			// Starts at 0, but either the service call or the error branch overwrites it before
			// the final log.
			int ret = 0;
			try
			{
				// The request path begins as the bare operation name and is extended through the
				// ref calls below, then by AppendUriOnPracovnik.
				string uri = "NacistVakcinaciDleId";

				// The reader is disposed at the end of this block, before the network call, so the
				// parsed document is held only while the path is built.
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Takes the "id" value from xmlData and works on uri in place through the ref
					// parameter.
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
				}

				// Called after all xmlData values are applied, so it receives the complete path;
				// its return value replaces uri rather than updating it by ref.
				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// GET with a JSON response type; the reply text comes back through the out
				// argument, which also assigns xmlOutput on the success path as the out parameter
				// rule requires.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				// This filter branch runs when ShowErrorRequested is true: the exception is
				// logged, then converted into XML text and an error code, so the caller receives a
				// normal return instead of an exception.
				Logger.Exception(ex, false);

				// xmlOutput must be assigned here because the throw may have happened before
				// SendToService set it; the writer is disposed only after both values are read
				// from it.
				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				// When ShowErrorRequested is false the exception is logged and rethrown with a
				// bare throw, keeping the original stack trace; the result log and the return
				// below are then skipped.
				Logger.Exception(ex, false);

				throw;
			}

			// Reached only when no exception escaped, so the logged text and code are exactly what
			// the caller receives.
			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Získání vakcinací daného pacienta
		/// </summary>
		public int NacistVakcinacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream wrapper as above; xmlOutput is written only after
			// NacistVakcinacePacientaStr returns normally.
			string xmlOutputStr;
			int ret = NacistVakcinacePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Získání vakcinací daného pacienta
		/// </summary>
		public int NacistVakcinacePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;

			try
			{
				string uri = "NacistVakcinacePacienta";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Same flow as NacistVakcinaciDleIdStr, but the key read from xmlData is
					// "pacientId", so the caller's document must contain that element rather than
					// "id".
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// A plain GET with JSON response; no request body is passed.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				// The error code taken from ExceptionWriter replaces whatever ret held, so a
				// failure after a partial run never returns the earlier 0.
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Získání očkování pro dané období
		/// </summary>
		public int NacistMojeOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for NacistMojeOckovaniStr; the returned code is passed through as is.
			int ret = NacistMojeOckovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Získání očkování pro dané období
		/// </summary>
		public int NacistMojeOckovaniStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			// Given an empty value up front; every path still overwrites it, either through the
			// service call's out argument or in the error branch.
			xmlOutput = "";
			try
			{
				string uri = "NacistMojeOckovani";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// The two date values are applied in this order, datumOd then datumDo, to the
					// same uri; swapping the calls changes the order in which they are applied.
					UrlBuilder.AppendToUrl(ref uri, doc, "datumOd", true);
					UrlBuilder.AppendToUrl(ref uri, doc, "datumDo", true);

				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// Same base and GET form as the other read methods; only the path differs.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Smaze danou davku
		/// </summary>
		public int SmazatDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for SmazatDavkuStr using the same stream conversion.
			int ret = SmazatDavkuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Smaze danou davku
		/// </summary>
		public int SmazatDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "SmazatDavku";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// The item to act on is identified only by the "id" value placed into the
					// path.
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// Unlike the reads above, this sends POST, still with no body argument, so all
				// input reaches the service through the path.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Vytvořní vakcinaci v DB a dávky k ní pro daného pacienta
		/// </summary>
		public int VytvorNeboZmenVakcinaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for VytvorNeboZmenVakcinaciStr; xmlData is converted to a string here and to
			// JSON later inside the Str variant.
			int ret = VytvorNeboZmenVakcinaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Vytvořní vakcinaci v DB a dávky k ní pro daného pacienta
		/// </summary>
		public int VytvorNeboZmenVakcinaciStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				// This freshly created object is replaced, because VakcinaceXmlToJson takes it as
				// an out argument and must assign it.
				JObject jsonData = new JObject();

				VakcinaceData.VakcinaceXmlToJson(xmlData, out jsonData);

				// The path is the fixed operation name with no xmlData values and no
				// AppendUriOnPracovnik step; the data travels as the JSON object passed as the
				// last argument of this POST.
				ret = SendToServices.SendToService("api/v1/vakcinace", "VytvorNeboZmenVakcinaci", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, jsonData);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Vytvoř nebo změn davku
		/// </summary>
		public int VytvorNeboZmenDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for VytvorNeboZmenDavkuStr.
			int ret = VytvorNeboZmenDavkuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Vytvoř nebo změn davku
		/// </summary>
		public int VytvorNeboZmenDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				JObject jsonData = new JObject();

				// DavkaXmlToJson, not VakcinaceXmlToJson, builds the JSON here; as before the
				// initial JObject is overwritten through the out argument.
				VakcinaceData.DavkaXmlToJson(xmlData, out jsonData);

				// Same body-carrying POST form as VytvorNeboZmenVakcinaciStr, again without the
				// AppendUriOnPracovnik step.
				ret = SendToServices.SendToService("api/v1/vakcinace", "VytvorNeboZmenDavku", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, jsonData);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Zmen stav vakcinace
		/// </summary>
		public int ZmenStavVakcinaceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for ZmenStavVakcinaceStr.
			int ret = ZmenStavVakcinaceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Zmen stav vakcinace
		/// </summary>
		public int ZmenStavVakcinaceStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "ZmenStavVakcinace";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// "id" is applied before "stavVakcinace", and both go through AppendToUrl with
					// true, the same form used for single keys elsewhere.
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
					UrlBuilder.AppendToUrl(ref uri, doc, "stavVakcinace", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// The state change is sent as a POST without a body; both values travel in the
				// path.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}
		#endregion Vakcinace

		#region PDF dokumenty

		/// <summary>
		/// Získání PDF Očkovacího průkazu daného pacient.
		/// </summary>
		public int NacistOckovaciPrukazPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for NacistOckovaciPrukazPdfStr; the PDF result is written into the output
			// stream as the same string the Str variant returns.
			int ret = NacistOckovaciPrukazPdfStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Získání PDF Očkovacího průkazu daného pacient.
		/// </summary>
		public int NacistOckovaciPrukazPdfStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;

			try
			{
				string uri = "NacistOckovaciPrukazPdf";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// ResponseType.PDF is passed instead of JSON, yet the result still comes back as a
				// string in xmlOutput, and the error branches below produce XML text in that same
				// out parameter.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Získání PDF Vakcinace certifikátu daného pacienta.
		/// </summary>
		public int NacistVakcinaceCertifikatPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for NacistVakcinaceCertifikatPdfStr.
			int ret = NacistVakcinaceCertifikatPdfStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Získání PDF Vakcinace certifikátu daného pacienta.
		/// </summary>
		public int NacistVakcinaceCertifikatPdfStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;

			try
			{
				string uri = "NacistVakcinaceCertifikatPdf";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// The key read from xmlData here is "vakcinaceId".
					UrlBuilder.AppendToUrl(ref uri, doc, "vakcinaceId", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// GET with the PDF response type, like NacistOckovaciPrukazPdfStr.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}
		#endregion

		#region Registrační seznam

		/// <summary>
		/// Metoda přidá pacienta na očkovací seznam s plánovaným datem očkování.
		/// </summary>
		public int PridatNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for PridatNaOckovaciSeznamStr.
			int ret = PridatNaOckovaciSeznamStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Metoda přidá pacienta na očkovací seznam s plánovaným datem očkování.
		/// </summary>
		public int PridatNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "PridatNaOckovaciSeznam";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
					// AppendParam receives two different names here, "datum" and
					// "datumPlanovanehoOckovani", whereas most other AppendParam calls in this
					// class pass the same name twice.
					UrlBuilder.AppendParam(ref uri, doc, "datum", "datumPlanovanehoOckovani", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// POST without a body; both the id and the date reach the service through the
				// path.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(
				  new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Metoda vraci informaci zda je možné vakcinovanou osobu znova pridat na očkovací seznam.
		/// </summary>
		public int JeMoznePridatPacientaNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for JeMoznePridatPacientaNaOckovaciSeznamStr.
			int ret = JeMoznePridatPacientaNaOckovaciSeznamStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		///  Metoda vraci informaci zda je možné vakcinovanou osobu znova pridat na očkovací seznam.
		/// </summary>
		public int JeMoznePridatPacientaNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "JeMoznePridatPacientaNaOckovaciSeznam";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// A GET, so this check sends only the path built from "id" and the user data.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// zmeni očekávané datum očkování
		/// </summary>
		public int ZmenitDatumPlanovanehoOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for ZmenitDatumPlanovanehoOckovaniStr.
			int ret = ZmenitDatumPlanovanehoOckovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// zmeni očekávané datum očkování
		/// </summary>
		public int ZmenitDatumPlanovanehoOckovaniStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "ZmenitDatumPlanovanehoOckovani";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
					// Uses the same "datum"/"datumPlanovanehoOckovani" pair as
					// PridatNaOckovaciSeznamStr, so both methods read the date from the same
					// element of xmlData.
					UrlBuilder.AppendParam(ref uri, doc, "datum", "datumPlanovanehoOckovani", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// POST without a body, like the other changing calls in this region.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Odebere daného pacienta z očkovacího seznamu.
		/// </summary>
		public int OdebratPacientaZOckovacihoSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for OdebratPacientaZOckovacihoSeznamuStr.
			int ret = OdebratPacientaZOckovacihoSeznamuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Odebere daného pacienta z očkovacího seznamu.
		/// </summary>
		public int OdebratPacientaZOckovacihoSeznamuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "OdebratPacientaZOckovacihoSeznamu";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// The removal is sent as a POST whose only input is the path built from "id" and
				// the user data.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Metoda vraci seznam pacientu, kteří jsou naplánovaní k očkování.
		/// </summary>
		public int NacistPacientyNaOckovacimSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for NacistPacientyNaOckovacimSeznamuStr.
			int ret = NacistPacientyNaOckovacimSeznamuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Metoda vraci seznam pacientu, kteří jsou naplánovaní k očkování.
		/// </summary>
		public int NacistPacientyNaOckovacimSeznamuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "NacistPacientyNaOckovacimSeznamu";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// There is no AppendToUrl call here; three AppendParam calls with identical
					// source and target names, each passed true, are applied in the order
					// vcetneOdebranych, datumOd, datumDo.
					UrlBuilder.AppendParam(ref uri, doc, "vcetneOdebranych", "vcetneOdebranych", true);
					UrlBuilder.AppendParam(ref uri, doc, "datumOd", "datumOd", true);
					UrlBuilder.AppendParam(ref uri, doc, "datumDo", "datumDo", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// A GET with JSON response, using the path built from the three values above.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}


		/// <summary>
		/// Vrati seznam pacientu s údaji o očkování na Covid
		/// </summary>
		public int NacistMojePacientyOckovaniCovid19Xml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for NacistMojePacientyOckovaniCovid19Str.
			int ret = NacistMojePacientyOckovaniCovid19Str(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Vrati seznam pacientu s údaji o očkování na Covid
		/// </summary>
		public int NacistMojePacientyOckovaniCovid19Str(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "NacistMojePacientyOckovaniCovid19";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Eight AppendParam calls, all passed false, unlike the true used by most
					// other methods; they are applied in the order written, each on the uri left
					// by the one before.
					UrlBuilder.AppendParam(ref uri, doc, "maxPocetZaznamu", "maxPocetZaznamu", false);
					UrlBuilder.AppendParam(ref uri, doc, "vynechPocetZaznamu", "vynechPocetZaznamu", false);
					UrlBuilder.AppendParam(ref uri, doc, "registraceOckovani", "registraceOckovani", false);
					UrlBuilder.AppendParam(ref uri, doc, "rezervaceOckovani", "rezervaceOckovani", false);
					UrlBuilder.AppendParam(ref uri, doc, "ockovani", "ockovani", false);
					UrlBuilder.AppendParam(ref uri, doc, "naOckovacimSeznamu", "naOckovacimSeznamu", false);
					UrlBuilder.AppendParam(ref uri, doc, "datumNarozeniOd", "datumNarozeniOd", false);
					UrlBuilder.AppendParam(ref uri, doc, "datumNarozeniDo", "datumNarozeniDo", false);
					
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// GET with JSON response; every filter travels in the path.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}
		#endregion

		#region Rezervační systém
		/// <summary>
		/// Získání seznamu registrací a rezervací
		/// </summary>
		public int SeznamRegistraciARezervaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			// Wrapper for SeznamRegistraciARezervaciStr.
			int ret = SeznamRegistraciARezervaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}
		/// <summary>
		/// Získání seznamu registrací a rezervací
		/// </summary>
		public int SeznamRegistraciARezervaciStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			try
			{
				string uri = "SeznamRegistraciARezervaci";

				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "id", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				// This listing is sent as POST, not GET, with only the "id" value and the user
				// data in the path.
				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}
		#endregion

		#region Evidence pacientů - ockovani

		/// <summary>
		/// Stream wrapper for VytvorKontraindikaciStr, with the same conversion as the wrappers
		/// above.
		/// </summary>
		public int VytvorKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = VytvorKontraindikaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		/// <summary>
		/// Builds the path from "pacientId" and five further values, POSTs it, and on a 400 result
		/// rewrites one specific message text; the 400 code itself is kept and returned.
		/// </summary>
		public int VytvorKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;
			// uri is declared outside the try here, unlike the earlier methods; the catch branches
			// do not read it.
			string uri = "VytvorKontraindikaci";
			try
			{
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
					// pacientId goes through AppendToUrl with true, while the five remaining
					// values use AppendParam with false.
					UrlBuilder.AppendParam(ref uri, doc, "kontraindikaceKod", "kontraindikaceKod", false);
					UrlBuilder.AppendParam(ref uri, doc, "cisloHlaseni", "cisloHlaseni", false);
					UrlBuilder.AppendParam(ref uri, doc, "duvod", "duvod", false);
					UrlBuilder.AppendParam(ref uri, doc, "platnostDo", "platnostDo", false);
					UrlBuilder.AppendParam(ref uri, doc, "icp", "icp", false);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);

				// Post-processing applies only when ret is exactly 400; every other code returns
				// the service text untouched.
				if (ret == 400)
				{
					// Contains checks only the message text, but Replace needs the exact
					// surrounding message tags, so if the text appears with other markup xmlOutput
					// stays as it was. When it matches, the "InvalidOperationException " prefix is
					// dropped from inside the message element.
					if (xmlOutput.Contains("InvalidOperationException Pro pacienta již existuje platná kontraindikace."))
						xmlOutput = xmlOutput.Replace("<message>InvalidOperationException Pro pacienta již existuje platná kontraindikace.</message>", "<message>Pro pacienta již existuje platná kontraindikace.</message>");
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Stream wrapper for SmazKontraindikaciStr.
		/// </summary>
		public int SmazKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = SmazKontraindikaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		/// <summary>
		/// POSTs SmazKontraindikaci with pacientId and kontraindikaceKod; a 400 reply containing a
		/// fixed prefix text is turned into a one-item result with code 0.
		/// </summary>
		public int SmazKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			string uri = "SmazKontraindikaci";
			try
			{
				string kontraindikaceKod;
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Copied into a local before the reader is disposed, because the replacement
					// message built after the service call needs it.
					kontraindikaceKod = doc.XmlValue("kontraindikaceKod");
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
					UrlBuilder.AppendParam(ref uri, doc, "kontraindikaceKod", "kontraindikaceKod", false);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);

				if (ret == 400)
				{
					// Matched by substring only, so any 400 text containing this prefix is
					// converted. For example, with kontraindikaceKod "K1" the output becomes a
					// result element holding one item whose text contains 'K1', and ret becomes 0.
					if (xmlOutput.Contains("Kontraindikace pro pacienta id="))
					{
						XDocument outputDoc = new XDocument(
						new XElement("result",
							new XElement("item", $"Kontraindikace '{kontraindikaceKod}' u pacienta nebyla nenalezena.")
						));
						// Root.ToString() gives the element markup without an XML declaration and,
						// by default, with indentation.
						xmlOutput = outputDoc.Root.ToString();
						ret = 0;
					}
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Stream wrapper for NacistKontraindikacePacientaStr.
		/// </summary>
		public int NacistKontraindikacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = NacistKontraindikacePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		/// <summary>
		/// Reads via GET with "pacientId" and maps one particular reply to an empty result.
		/// </summary>
		public int NacistKontraindikacePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			string uri = "NacistKontraindikacePacienta";
			try
			{
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);

				// Only code 4040 together with the fixed text is rewritten: the caller then gets 0
				// and "<result><item/></result>" instead of an error. A 4040 reply with any other
				// text passes through unchanged.
				if (ret == 4040)
				{
					if (xmlOutput.Contains("Požadovaný záznam nebyl nalezen."))
					{
						ret = 0;
						xmlOutput = "<result><item/></result>";
					}
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Stream wrapper for VytvorKontraindikaciDocasnouStr.
		/// </summary>
		public int VytvorKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = VytvorKontraindikaciDocasnouStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		public int VytvorKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;
			string uri = "VytvorKontraindikaciDocasnou";
			try
			{
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Unlike VytvorKontraindikaciStr, pacientId also goes through AppendParam with
					// false here, so all six values use the same call form.
					UrlBuilder.AppendParam(ref uri, doc, "pacientId", "pacientId", false);
					UrlBuilder.AppendParam(ref uri, doc, "kontraindikaceDocasnaKod", "kontraindikaceDocasnaKod", false);
					UrlBuilder.AppendParam(ref uri, doc, "mkn10Kod", "mkn10Kod", false);
					UrlBuilder.AppendParam(ref uri, doc, "duvod", "duvod", false);
					UrlBuilder.AppendParam(ref uri, doc, "platnostDo", "platnostDo", false);
					UrlBuilder.AppendParam(ref uri, doc, "icp", "icp", false);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);

				// Same 400 message rewrite as in VytvorKontraindikaciStr, with the same dependence
				// on the exact message tags.
				if (ret == 400)
				{
					if (xmlOutput.Contains("InvalidOperationException Pro pacienta již existuje platná kontraindikace."))
						xmlOutput = xmlOutput.Replace("<message>InvalidOperationException Pro pacienta již existuje platná kontraindikace.</message>", "<message>Pro pacienta již existuje platná kontraindikace.</message>");
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Stream wrapper for SmazKontraindikaciDocasnouStr.
		/// </summary>
		public int SmazKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = SmazKontraindikaciDocasnouStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		public int SmazKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));
			int ret = 0;
			// Declared before the try and assigned inside the reader block; it is only read after
			// the service call, on the 400 path.
			string cislo;
			string uri = "SmazKontraindikaciDocasnou";
			try
			{
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// Read before AppendParam so the value is still available once the reader has
					// been disposed.
					cislo = doc.XmlValue("cislo");
					UrlBuilder.AppendParam(ref uri, doc, "cislo", "cislo", false);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);

				if (ret == 400)
				{
					// Substring match as in SmazKontraindikaciStr. For example, with cislo "7" the
					// output becomes a single item whose text contains '7', and the 400 becomes 0.
					if (xmlOutput.Contains("Dočasná kontraindikace číslo="))
					{

						XDocument outputDoc = new XDocument(
						new XElement("result",
							new XElement("item", $"Dočasná kontraindikace '{cislo}' u pacienta nebyla nenalezena.")
						));
						xmlOutput = outputDoc.Root.ToString();
						ret = 0;
					}
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}

		/// <summary>
		/// Stream wrapper that delegates to NacistKontraindikaceDocasnePacientaStr.
		/// </summary>
		public int NacistKontraindikaceDocasnePacientXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string xmlOutputStr;
			int ret = NacistKontraindikaceDocasnePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputStr);
			StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);

			return ret;
		}

		public int NacistKontraindikaceDocasnePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(ssIntf
				, new LoggerParams("xmlUser", xmlUser)
				, new LoggerParams("xmlData", xmlData));

			int ret = 0;
			string uri = "NacistKontraindikaceDocasnePacienta";
			try
			{
				using (ReaderXml doc = new ReaderXml(xmlData))
				{
					// pacientId is the only value read from xmlData and goes through AppendToUrl
					// with true.
					UrlBuilder.AppendToUrl(ref uri, doc, "pacientId", true);
				}

				uri = ComMainStarter.AppendUriOnPracovnik(uri, xmlUser);

				ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);

				// Same 4040 handling as NacistKontraindikacePacientaStr: the fixed text yields
				// code 0 and an empty item list, while anything else is returned as received.
				if (ret == 4040)
				{
					if (xmlOutput.Contains("Požadovaný záznam nebyl nalezen."))
					{
						ret = 0;
						xmlOutput = "<result><item/></result>";
					}
				}
			}
			catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				using (ExceptionWriter exception = new ExceptionWriter(ex))
				{
					xmlOutput = exception.ToXmlAsString();
					ret = exception.ErrorCode;
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex, false);

				throw;
			}

			Logger.ResultAndTrace(ssIntf
				, new LoggerParams("xmlOutput", xmlOutput)
				, new LoggerParams("return", ret.ToString()));

			return ret;
		}
		#endregion
	}
}
