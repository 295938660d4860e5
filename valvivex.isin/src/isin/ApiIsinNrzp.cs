/*
 * Queries the nrzp API with GET requests that expect JSON: NactiPracovniky uses a fixed service
 * name, and NactiPracovnika builds its service name from an id read from xmlData. The Xml forms
 * either hand the streams straight to an IStream overload of SendToService or wrap the string
 * form.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.logger;
using valvivex.Tools;

namespace valvivex.isin.isin
{
	[ComVisible(false)]
	[Guid("8FEA0998-519F-437E-A875-335A2D19B4D9")]
	public class ApiIsinNrzp
	{

		public int NactiPracovnikyXml(IStream xmlUser, IStream xmlOutput)
		{
			ResponseType responseType = ResponseType.JSON;

			// Neither NactiPracovniky form logs; this one passes the streams straight to an
			// IStream overload of SendToService.
			return SendToServices.SendToService("api/v1/nrzp", "NactiPracovniky", RequestMethod.GET, responseType, xmlUser, null, xmlOutput);
		}

		public int NactiPracovnikyStr(string xmlUser, out string xmlOutput)
		{
			ResponseType responseType = ResponseType.JSON;

			return SendToServices.SendToService("api/v1/nrzp", "NactiPracovniky", RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);
		}

		public int NactiPracovnikaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			string strOutput = string.Empty;
			int ret = NactiPracovnikaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out strOutput);
			StreamConventor.StringToIStream(xmlOutput, strOutput);
			return ret;
		}

		public int NactiPracovnikaStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
			int ret = 0;
			string id;
			// The id is read outside the try, so a failure while reading xmlData is not turned
			// into error XML; if XmlValue returns "" the query ends as pracovnikCislo= with no
			// value.
			using (var reader = new ReaderXml(xmlData))
			{
				id = reader.XmlValue("id", "");
			}
			try
			{
				// Example: id 1234 gives NactiPracovnika?pracovnikCislo=1234; the id is inserted
				// exactly as read, and xmlData itself is not sent, since null is passed below.
				var parametr = $"NactiPracovnika?pracovnikCislo={id}";

				ResponseType responseType = ResponseType.JSON;

				ret = SendToServices.SendToService("api/v1/nrzp", parametr, RequestMethod.GET, responseType, xmlUser, null, out xmlOutput);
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
