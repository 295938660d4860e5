/*
 * Reads code lists from the ciselniky API: each string method except InfoStr sends a GET to
 * api/v1/ciselniky/Nacti, choosing the list only by the service name it passes, and asks for a
 * JSON response. A string method logs its input, calls SendToServices.SendToService and logs the
 * output and return code; the matching Xml method turns the input IStream into a string, calls it
 * and writes the output string to the output stream. NactiIcoIcpStr and NactiMestoPscStr also put
 * values read from xmlData into the service name and forward xmlData, and only those two catch
 * exceptions and return ExceptionWriter's XML; in the others an exception reaches the caller.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.isin
{
	/// <summary>
	/// Holds no fields, so its methods share no state and can be called in any order.
	/// </summary>
	[ComVisible(false)]
	[Guid("31DCBDA2-3622-42D9-ABBF-047715DC7004")]
	public class ApiIsinCiselniky
	{

		public int NactiAplikacniCestyXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			// strOutput is written to the output stream whatever return code
			// NactiAplikacniCestyStr gives, so error text reaches the caller the same way as data.
			int ret = NactiAplikacniCestyStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiAplikacniCestyStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = $@"api/v1/ciselniky/Nacti";
			var serviceName = $@"AplikacniCesty";
			ResponseType responseType = ResponseType.JSON;
			// Null is passed as the data argument, so only xmlUser and the service name
			// AplikacniCesty reach SendToService.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			// The output here is logged with MethodAndTrace, the call also used for the input,
			// while methods from NactiZemeStr on use ResultAndTrace.
			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiIndikaceXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiIndikaceStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiIndikaceStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = $@"api/v1/ciselniky/Nacti";
			var serviceName = $@"Indikace";
			ResponseType responseType = ResponseType.JSON;
			// Same request as NactiAplikacniCestyStr except for the service name Indikace; the
			// endpoint tells the lists apart only by that name.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiOckovaciLatkyXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiOckovaciLatkyStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiOckovaciLatkyStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"OckovaciLatky";
			ResponseType responseType = ResponseType.JSON;
			// With no try block, an exception from SendToService skips the output logging below
			// and propagates to the COM caller.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiTypyOckovaniXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiTypyOckovaniStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiTypyOckovaniStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"TypyOckovani";
			ResponseType responseType = ResponseType.JSON;
			// The service name TypyOckovani is the only thing that differs from the neighbouring
			// code-list methods.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiTypyVykonuXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiTypyVykonuStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiTypyVykonuStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"TypyVykonu";
			ResponseType responseType = ResponseType.JSON;
			// GET for the TypyVykonu list; the return code from SendToService is logged and
			// returned as is.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiMistoAplikaceXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiMistoAplikaceStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiMistoAplikaceStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"MistoAplikace";
			ResponseType responseType = ResponseType.JSON;
			// GET for the MistoAplikace list with no data XML.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.MethodAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiZemeXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiZemeStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiZemeStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"Zeme";
			ResponseType responseType = ResponseType.JSON;
			// GET for the Zeme list; from here on the output is logged with ResultAndTrace.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiLekXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiLekStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiLekStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"Lek";
			ResponseType responseType = ResponseType.JSON;
			// GET for the Lek list; no values from the caller other than xmlUser are sent.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiIcoIcpXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiIcoIcpStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		/// <summary>
		/// Starts from the service name IcoIcp, adds values read from xmlData under ico, icp and
		/// pocetZaznamu, and sends both xmlUser and xmlData.
		/// </summary>
		public int NactiIcoIcpStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			xmlOutput = string.Empty;
			var serviceName = @"IcoIcp";
			int ret = 0;
			try
			{
				// The reader is disposed before the request, so every value has to be read inside
				// this block.
				using (var reader = new ReaderXml(xmlData))
				{
					// serviceName is passed by ref, so each AppendParam call works on the string
					// the previous call left; the calls run in this fixed order and the final
					// string is the service name sent.
					UrlBuilder.AppendParam(ref serviceName, reader, @"ico", "ico", false);
					UrlBuilder.AppendParam(ref serviceName, reader, @"icp", "icp", false);
					UrlBuilder.AppendParam(ref serviceName, reader, @"pocetZaznamu", "pocetZaznamu", false);
				}

				var uri = @"api/v1/ciselniky/Nacti";
				ResponseType responseType = ResponseType.JSON;
				ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, xmlData, out xmlOutput);
			}
			catch (Exception ex)
			{
				// Any exception, including one from parsing xmlData or building the service name,
				// lands here and becomes ExceptionWriter's XML and error code.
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

		public int NactiZdravotniPojistovnaXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiZdravotniPojistovnaStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiZdravotniPojistovnaStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"ZdravotniPojistovna";
			ResponseType responseType = ResponseType.JSON;
			// GET for the ZdravotniPojistovna list; unlike NactiIcoIcpStr it takes no data XML.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiMestoPscXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiMestoPscStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		/// <summary>
		/// Same pattern as NactiIcoIcpStr, starting from MestoPsc and reading textKVyhledani,
		/// maxPocetZaznamu and vynechPocetZaznamu from xmlData.
		/// </summary>
		public int NactiMestoPscStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			xmlOutput = string.Empty;
			var serviceName = @"MestoPsc";
			int ret = 0;
			try
			{
				using (var reader = new ReaderXml(xmlData))
				{
					// As in NactiIcoIcpStr, the three by-ref calls run in this order, each on the
					// string left by the one before.
					UrlBuilder.AppendParam(ref serviceName, reader, @"textKVyhledani", "textKVyhledani", false);
					UrlBuilder.AppendParam(ref serviceName, reader, @"maxPocetZaznamu", "maxPocetZaznamu", false);
					UrlBuilder.AppendParam(ref serviceName, reader, @"vynechPocetZaznamu", "vynechPocetZaznamu", false);
				}

				var uri = @"api/v1/ciselniky/Nacti";
				ResponseType responseType = ResponseType.JSON;
				ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, xmlData, out xmlOutput);
			}
			catch (Exception ex)
			{
				// Exceptions are logged and turned into error XML and ExceptionWriter's code, so
				// the method always returns a code.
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

		public int NactiCovidTestTypPoctXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiCovidTestTypPoctStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		/// <summary>
		/// Internal, so only code in this assembly can call it, unlike the public code-list
		/// methods.
		/// </summary>
		internal int KontraindikaceDocasneCisXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = KontraindikaceDocasneCisStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		internal int KontraindikaceDocasneCisStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"KontraindikaceDocasneCis";
			ResponseType responseType = ResponseType.JSON;
			// GET for the KontraindikaceDocasneCis list, sent to the same Nacti path as the public
			// methods.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int NactiCovidTestTypPoctStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"CovidTestTypPoct";
			ResponseType responseType = ResponseType.JSON;
			// GET for the CovidTestTypPoct list; CovidTestOdberneMisto and VyrobceTestu below
			// follow the same shape.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}
		public int NactiCovidTestOdberneMistoXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiCovidTestOdberneMistoStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiCovidTestOdberneMistoStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"CovidTestOdberneMisto";
			ResponseType responseType = ResponseType.JSON;
			// GET for the CovidTestOdberneMisto list with no data XML.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}
		public int NactiVyrobceTestuXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = NactiVyrobceTestuStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiVyrobceTestuStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"VyrobceTestu";
			ResponseType responseType = ResponseType.JSON;
			// GET for the VyrobceTestu list; an exception is not caught here.
			int ret = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));

			return ret;
		}

		public int InfoXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = InfoStr(StreamConventor.ToString(xmlUser), out strOutput);

			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int InfoStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			ResponseType responseType = ResponseType.JSON;

			// Sends to api/v1/ciselniky instead of its Nacti subpath, with Info as service name,
			// the same request ApiIsin.StatusStr makes, but here an exception is not caught.
			var ret = SendToServices.SendToService("api/v1/ciselniky", "Info", RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);
			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
			return ret;
		}

		public int OckovaciLatkyKontraindikaceXml(IStream xmlUser, IStream xmlOutput)
		{
			string strOutput;
			int ret = OckovaciLatkyKontraindikaceStr(StreamConventor.ToString(xmlUser), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int OckovaciLatkyKontraindikaceStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
			var uri = @"api/v1/ciselniky/Nacti";
			var serviceName = @"OckovaciLatkyKontraindikace";
			ResponseType responseType = ResponseType.JSON;

			// statusResponse is simply SendToService's return code and is returned unchanged.
			int statusResponse = SendToServices.SendToService(uri, serviceName, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);

			Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", statusResponse.ToString()));

			return statusResponse;
		}
	}
}
