/*
 * Exposes, as a COM class, a set of calls that each forward one request to the web service under
 * the "api/v1/covidtesty" base path and hand back its status code and response text. Every
 * operation comes in two forms. The Xml form reads the caller's IStream objects into strings, runs
 * the matching Str form and writes the out string into the caller's output stream. The Str form
 * logs its inputs, builds a relative url from values in the data XML, passes the url and the user
 * XML through ComMainStarter.AppendUriOnPracovnik, and sends the request with
 * SendToServices.SendToService. Exceptions inside the send block are logged and turned into error
 * XML plus an error code by ExceptionWriter, so callers read failures from the same out string and
 * return value as successes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;

using valvivex.Tools;

using valvivex.isin.logger;

namespace valvivex.isin.isin
{
    /// <summary>
    /// The fixed Guid is the identity COM clients use to find this class, so changing it breaks
    /// clients already registered against it. The class has no fields, so calls do not depend on
    /// each other and may come in any order.
    /// </summary>
    [ComVisible(true)]
    [Guid("436655FD-422C-48F7-8A7A-2B85DA9C24F2")]
    public class ComCovidTesty : IDisposable
    {
        /// <summary>
        /// The class keeps no state, so Dispose has nothing to release.
        /// </summary>
        public void Dispose() { }

        #region ZapsatZadanku
        /// <summary>
        /// Stream form: the three IStream arguments belong to the COM caller, and xmlOutput must be
        /// writable because the response is written into it rather than returned.
        /// </summary>
        [ComVisible(true)]
        public int ZapsatZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // The out argument of the Str call overwrites this value, so the initial empty string
            // is never read.
            string localXmlOutput = string.Empty;
            int result = ZapsatZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            // Runs whether result reports success or an error, because the Str form fills its out
            // string with either the service response or ExceptionWriter's error XML.
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        /// <summary>
        /// Unlike the other operations in this class, the request data goes to the service as a
        /// JSON body built from xmlData, not as path segments.
        /// </summary>
        [ComVisible(true)]
        public int ZapsatZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Both raw inputs are logged before any conversion, so a failing call can be matched
            // to the exact input that caused it.
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            try
            {
                string url = "ZapsatZadanku";
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                Newtonsoft.Json.Linq.JObject jsonInput = null;
                // Converts the request XML into a JObject. This runs inside the try, so any
                // exception thrown here comes back as error XML and an error code instead of
                // reaching the COM caller.
                CovidZadanka.XmlToJson(xmlData, out jsonInput);
                // POST with null in the XML body position and the JObject passed separately,
                // together with a final true argument that no other call in this document sets.
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, jsonInput, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // ExceptionWriter supplies both outputs, the error XML for xmlOutput and the
                // numeric code the method returns, so the two stay consistent for the caller.
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            // Result logging runs on both the success and the error path, because the catch does
            // not return early.
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion ZapsatZadanku

        #region OveritZadanku
        /// <summary>
        /// Same stream form as ZapsatZadankuXml, wrapped around OveritZadankuStr.
        /// </summary>
        [ComVisible(true)]
        public int OveritZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = OveritZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int OveritZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            // Starting path. The query parameters are appended to it below, before
            // AppendUriOnPracovnik adds its part.
            string url = "OveritZadanku";

            // Parsing happens before the try block, so an exception from ReaderXml or from the
            // loop below reaches the COM caller instead of being turned into error XML.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                foreach (System.Xml.XmlNode node in reader.SelectNodes(""))
                {
                    // Comment nodes are skipped. Every other node returned is cast to XmlElement,
                    // so a node of another kind, such as text, throws InvalidCastException here.
                    if (!(node is System.Xml.XmlComment))
                    {
                        System.Xml.XmlElement element = (System.Xml.XmlElement)node;
                        // Each element becomes one parameter named after the element, with its
                        // inner text as the value, in document order. For example, elements a with
                        // 1 and b with 2 add a parameter a and then b.
                        UrlBuilder.AppendParam(ref url, element.Name, element.InnerText);
                    }
                }
            }

            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                // GET with no body, because all request data already travels in the url.
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion OveritZadanku

        #region NacistDetailyPacienta
        /// <summary>
        /// Stream form around NacistDetailyPacientaStr.
        /// </summary>
        [ComVisible(true)]
        public int NacistDetailyPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = NacistDetailyPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int NacistDetailyPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            string rodneCislo = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                // Only the id element is read; any other content of xmlData is ignored.
                rodneCislo = reader.XmlValue("id", "");
            }

            // The id is concatenated as is. For example, id "123" gives
            // "NacistDetailyPacienta/123" before AppendUriOnPracovnik is applied.
            string url = "NacistDetailyPacienta/" + rodneCislo;
            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion NacistDetailyPacienta

        #region VyhledatZadanku
        /// <summary>
        /// Stream form around VyhledatZadankuStr.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = VyhledatZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int VyhledatZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            string rodneCislo = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                rodneCislo = reader.XmlValue("id", "");
            }

            // Same id-in-path scheme as NacistDetailyPacienta, differing only in the path prefix.
            string url = "VyhledatZadanku/" + rodneCislo;
            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion VyhledatZadanku

        #region NacistSeznamCertifikatuTestu
        /// <summary>
        /// Stream form around NacistSeznamCertifikatuTestuStr.
        /// </summary>
        [ComVisible(true)]
        public int NacistSeznamCertifikatuTestuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = NacistSeznamCertifikatuTestuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int NacistSeznamCertifikatuTestuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            string rodneCislo = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                rodneCislo = reader.XmlValue("id", "");
            }
            // For example, id "123" gives "NacistSeznamCertifikatuTestu/123".
            string url = "NacistSeznamCertifikatuTestu/" + rodneCislo;

            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion NacistSeznamCertifikatuTestu

        #region StahnoutPdfCertifikatDleCislaTestu
        /// <summary>
        /// Stream form around StahnoutPdfCertifikatDleCislaTestuStr.
        /// </summary>
        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaTestuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = StahnoutPdfCertifikatDleCislaTestuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaTestuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            string rodneCislo = "";
            string cisloTestu = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                // This call reads the element pacientId, not id as the other patient calls do.
                rodneCislo = reader.XmlValue("pacientId", "");
                cisloTestu = reader.XmlValue("cisloTestu", "");
            }

            // Two path segments in fixed order. For example, pacientId "P1" and cisloTestu "T7"
            // give "StahnoutPdfCertifikatDleCislaTestu/P1/T7".
            string url = "StahnoutPdfCertifikatDleCislaTestu/" + rodneCislo + "/" + cisloTestu;
            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                // The PDF response still comes back through the string out parameter named
                // xmlOutput; how it is encoded there is decided inside SendToService.
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion StahnoutPdfCertifikatDleCislaTestu

        #region StahnoutPdfCertifikatDleCislaZadanky
        /// <summary>
        /// Stream form around StahnoutPdfCertifikatDleCislaZadankyStr.
        /// </summary>
        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaZadankyXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput = string.Empty;
            int result = StahnoutPdfCertifikatDleCislaZadankyStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaZadankyStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            string cisloZadanky = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                // Only cisloZadanky is read. Unlike the test-number variant, no patient value goes
                // into this url.
                cisloZadanky = reader.XmlValue("cisloZadanky", "");
            }

            string url = "StahnoutPdfCertifikatDleCislaZadanky/" + cisloZadanky;
            try
            {
                url = ComMainStarter.AppendUriOnPracovnik(url, xmlUser);
                // Requests a PDF the same way as StahnoutPdfCertifikatDleCislaTestuStr, returned
                // through the string out parameter.
                result = SendToServices.SendToService("api/v1/covidtesty", url, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion StahnoutPdfCertifikatDleCislaZadanky
    }
}
