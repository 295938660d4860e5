/*
 * Exposes a COM entry point whose properties Pacient, LekoveZadanky, CovidTesty, Nrzp, Ciselniky
 * and Vakcinace each hold an instance created with the object, and adds two connection checks.
 * Each check has an IStream form that reads the input stream into a string, calls the string form
 * and writes the text it produced back to the output stream. The string forms send a request
 * through SendToServices.SendToService and convert any exception into XML from ExceptionWriter, so
 * the caller gets a return code and an output text on success and on failure.
 */
using valvivex.isin.Tools.XmlHelper;
using valvivex.isin.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.isin.isin
{
	/// <summary>
	/// The class is marked hidden from COM while its sub-API properties are marked visible;
	/// Pacient, Nrzp and Vakcinace can also be replaced through their setters, the others only
	/// read.
	/// </summary>
	[ComVisible(false)]
	[Guid("626EDBE9-967D-4CA4-B688-5FF0A346C150")]
	public class ApiIsin
	{
		[ComVisible(true)]
		public ApiIsinPacient Pacient { get; set; } = new ApiIsinPacient();

		[ComVisible(true)]
		public ComIsinLekoveZadanky LekoveZadanky { get; } = new ComIsinLekoveZadanky();

		[ComVisible(true)]
		public ComCovidTesty CovidTesty { get; } = new ComCovidTesty();

		[ComVisible(true)]
		public ApiIsinNrzp Nrzp { get; set; } = new ApiIsinNrzp();

		[ComVisible(true)]
		public ApiIsinCiselniky Ciselniky { get; } = new ApiIsinCiselniky();

		[ComVisible(true)]
		public ApiIsinVakcinace Vakcinace { get; set; } = new ApiIsinVakcinace();

		public int StatusXml(IStream xmlUser, IStream xmlOutput)
		{
			var strOutput = string.Empty;
			// The return code from StatusStr passes through unchanged, and strOutput is written to
			// xmlOutput even when it holds error XML.
			int ret = StatusStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int StatusStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			int ret = 0;
			try
			{
				ResponseType responseType = ResponseType.JSON;
				// A GET to api/v1/ciselniky with service name Info and no data XML; ret and
				// xmlOutput are whatever SendToService yields.
				ret = SendToServices.SendToService("api/v1/ciselniky", "Info", RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex)
			{
				// Failures are logged and replaced by ExceptionWriter's XML and error code, so the
				// method returns normally instead of throwing to the COM caller.
				Logger.Exception(ex, false);
				using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
				{
					xmlOutput = exceptionWriter.ToXmlAsString();
					ret = exceptionWriter.ErrorCode;
				}
			}
			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int TestServiceXml(IStream xmlUser, IStream xmlOutput)
		{
			var strOutput = string.Empty;
			int ret = TestServiceStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		/// <summary>
		/// Checks the connection through the VALVIVEX Server module. Without a configured server it
		/// answers 404 locally and sends no request.
		/// </summary>
		public int TestServiceStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			int ret;
			try
			{
			var loginData = new XmlDocument();
			// Malformed xmlUser makes LoadXml throw; the catch below then returns
			// ExceptionWriter's error XML instead of the 404 answer.
			loginData.LoadXml(xmlUser);
			loginData = XmlHelper.TagNameToLower(loginData);

			string[] valvivexServerEmptyId = { "1", "-1" };
			if (valvivexServerEmptyId.Contains(loginData.SelectSingleNode(".//*/serverid")?.InnerText ?? "1"))
			{
				//chyba 404
				xmlOutput = "<result><exception>VALVIVEXServerException</exception><errorCode>404</errorCode><errorMessage>Test nelze provést, není " +
				            "nastavena komunikace přes VALVIVEX Server.</errorMessage></result>";

				// This path logs with Logger.Result and returns before the shared result logging
				// at the end of the method.
				Logger.Result(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", "404"));

				return 404;

			}


			ResponseType responseType = ResponseType.JSON;
			// POSTs to "module-alive" with an empty service name. The return code and xmlOutput
			// come straight from SendToService; an exception, as in StatusStr, comes back as error XML.
			ret = SendToServices.SendToService("module-alive", "", RequestMethod.POST, responseType, xmlUser, null, out xmlOutput);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex, false);
				using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
				{
					xmlOutput = exceptionWriter.ToXmlAsString();
					ret = exceptionWriter.ErrorCode;
				}
			}
			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}
	}
}
