/*
 * Exposes two service calls, a status query and a connectivity test, each as a pair. The Xml
 * method reads the caller's IStream into a string, calls the Str method, and writes the resulting
 * XML back into the output stream. The Str methods log their input and call
 * SendToServices.SendToService with the user XML. If an exception is thrown, they replace the
 * output with ExceptionWriter's error XML and error code, so service failures reach the caller as
 * an int status plus error XML rather than as an exception.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.Request;
using valvivex.Tools;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json.Linq;
using System.Xml;
using valvivex.isin.Tools.XmlHelper;

namespace valvivex.isin
{
    [ComVisible(false)]
    [Guid("626EDBE9-967D-4CA4-B688-5FF0A346C150")]
    public class ApiIsin
    {
        /// <summary>
        /// The int returned is whatever StatusStr returns, and the output stream is written even
        /// when that value is an error code.
        /// </summary>
        public int StatusXml(IStream xmlUser, IStream xmlOutput)
        {
            string write;
            var result = StatusStr(StreamConventor.ToString(xmlUser), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }

        public int StatusStr( string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
            var response = 0;

            try
            {
                // Sends a GET to the Info endpoint under api/v1/ciselniky, expecting JSON. The
                // service's code becomes the return value and xmlOutput is filled by the call.
                response = SendToServices.SendToService("api/v1/ciselniky", "Info", RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e,false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        public int TestServiceXml(IStream xmlUser, IStream xmlOutput)
        {
            string write;
            var result = TestServiceStr(StreamConventor.ToString(xmlUser), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }

        public int TestServiceStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser));
            int response;
            try
            {
            XmlDocument xmlUserDoc = new XmlDocument();
            xmlUserDoc.LoadXml(xmlUser);
            //insensitive pro xml, malá písmena
            xmlUserDoc = XmlHelper.TagNameToLower(xmlUserDoc);
            // The serverid values 1 and -1 mean there is no VALVIVEX Server route. A missing
            // serverid defaults to 1, so <serverid>1</serverid>, <serverid>-1</serverid> or no
            // element at all each return 404 without contacting the service, while
            // <serverid>2</serverid> goes on to module-alive.
            string[] povolenaCisla = { "1", "-1" };
            string paramStudijni = xmlUserDoc.SelectSingleNode(".//*/serverid")?.InnerText ?? "1";
            if (povolenaCisla.Contains(paramStudijni))
            {
                xmlOutput = "<result><exception>VALVIVEXServerException</exception><errorCode>404</errorCode>" +
               "<errorMessage>Test nelze provést, není nastavena komunikace přes VALVIVEX Server.</errorMessage></result>";
                Logger.Result(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", "404"));
                return 404;
            }

            // Wrapped in try, as in StatusStr. Service exceptions, and malformed xmlUser at
            // LoadXml, come back as error XML plus an error code.
            response = SendToServices.SendToService("module-alive", "", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e,false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }
    }
}
