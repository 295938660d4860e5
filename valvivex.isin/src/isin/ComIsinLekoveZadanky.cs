/*
 * Exposes, as a COM class, calls that each forward one request to the web service under the
 * "api/v1/lekovezadanky" base path and hand back its status code and response text. Each operation
 * has an Xml form that converts the caller's IStream objects to strings, runs the matching Str
 * form and writes the out string into the caller's output stream. Five of the six Str forms read
 * an id, and for AplikovatLek also a datum, from the data XML and place them as path segments.
 * Those forms pass the url and user XML through ComMainStarter.AppendUriOnPracovnik and send it
 * with null as the body. VytvorZadanku instead sends the data XML itself to a fixed path.
 * Exceptions inside the send block become error XML and an error code through ExceptionWriter.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using valvivex.Tools;

using valvivex.isin.logger;

namespace valvivex.isin.isin
{
    /// <summary>
    /// The fixed Guid is the identity COM clients use to find this class, so changing it breaks
    /// clients already registered against it.
    /// </summary>
    [ComVisible(true)]
    [Guid("528E8075-430F-451B-9858-5E6989A5D946")]
    public class ComIsinLekoveZadanky : IDisposable
    {
        /// <summary>
        /// No fields are kept, so Dispose has nothing to release and calls do not depend on each
        /// other.
        /// </summary>
        public void Dispose() { }

        #region ZkontrolovatPacienta
        /// <summary>
        /// Stream form: reads both input streams to strings, runs ZkontrolovatPacientaStr and
        /// writes its out string into xmlOutput, which must be writable.
        /// </summary>
        [ComVisible(true)]
        public int ZkontrolovatPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Declared without a value; the out argument of the Str call assigns it before it is
            // written to the stream.
            string localXmlOutput;
            int result = ZkontrolovatPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int ZkontrolovatPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // This operation logs through Logger.Method and Logger.Result, while the others in
            // this class use the MethodAndTrace and ResultAndTrace variants.
            Logger.Method(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            int result = 0;
            // Parsing runs before the try block, so an exception from ReaderXml reaches the COM
            // caller instead of coming back as error XML.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id", "");
            }

            try
            {
                // The id is concatenated as is. For example, id "42" gives
                // "ZkontrolovatPacienta/42" before AppendUriOnPracovnik adds its part.
                string url = ComMainStarter.AppendUriOnPracovnik("ZkontrolovatPacienta/" + id, xmlUser);
                result = SendToServices.SendToService("api/v1/lekovezadanky", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                // Logged first, then ExceptionWriter fills both xmlOutput and the return code, so
                // the caller sees the same shape of output on failure as on success.
                Logger.Exception(ex);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    result = exceptionWriter.ErrorCode;
                }
            }
            Logger.Result(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));
            return result;
        }
        #endregion ZkontrolovatPacienta

        #region VytvorZadanku
        /// <summary>
        /// Stream form around VytvorZadankuStr.
        /// </summary>
        [ComVisible(true)]
        public int VytvorZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput;
            int result = VytvorZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int VytvorZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int result = 0;
            try
            {
                // The path is fixed and is not passed through AppendUriOnPracovnik, and xmlData
                // goes unchanged in the body position. Unlike ZapsatZadankuStr, no JSON conversion
                // happens here.
                result = SendToServices.SendToService("api/v1/lekovezadanky", "VytvorZadanku", RequestMethod.POST, ResponseType.JSON, xmlUser, xmlData, out xmlOutput);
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

        #endregion VytvorZadanku

        #region NactiZadankyPacienta
        /// <summary>
        /// Stream form around NactiZadankyPacientaStr.
        /// </summary>
        [ComVisible(true)]
        public int NactiZadankyPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput;
            int result = NactiZadankyPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int NactiZadankyPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            int result = 0;
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id", "");
            }

            try
            {
                // For example, id "42" gives "NactiZadankyPacienta/42". Only the id element of
                // xmlData is used.
                string url = ComMainStarter.AppendUriOnPracovnik("NactiZadankyPacienta/" + id, xmlUser);
                result = SendToServices.SendToService("api/v1/lekovezadanky", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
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
        #endregion NactiZadankyPacienta

        #region NactiZadankuDleId
        /// <summary>
        /// Stream form around NactiZadankuDleIdStr.
        /// </summary>
        [ComVisible(true)]
        public int NactiZadankuDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput;
            int result = NactiZadankuDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int NactiZadankuDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            int result = 0;
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id", "");
            }

            try
            {
                // For example, id "7" gives "NactiZadankuDleId/7" before AppendUriOnPracovnik adds
                // its part.
                string url = ComMainStarter.AppendUriOnPracovnik("NactiZadankuDleId/" + id, xmlUser);
                result = SendToServices.SendToService("api/v1/lekovezadanky", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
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
        #endregion NactiZadankuDleId

        #region AplikovatLek
        /// <summary>
        /// Stream form around AplikovatLekStr.
        /// </summary>
        [ComVisible(true)]
        public int AplikovatLekXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput;
            int result = AplikovatLekStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int AplikovatLekStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            string datum;
            int result = 0;
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id", "");
                // The datum text goes into the path exactly as given; no parsing or date
                // formatting happens here.
                datum = reader.XmlValue("datum", "");
            }

            try
            {
                // Two path segments in fixed order. For example, id "42" and datum "D" give
                // "AplikovatLek/42/D".
                string url = ComMainStarter.AppendUriOnPracovnik("AplikovatLek/" + id + "/" + datum, xmlUser);
                // POST even though the body argument is null; all request data travels in the
                // path.
                result = SendToServices.SendToService("api/v1/lekovezadanky", url, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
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
        #endregion AplikovatLek

        #region ZrusitZadanku
        /// <summary>
        /// Stream form around ZrusitZadankuStr.
        /// </summary>
        [ComVisible(true)]
        public int ZrusitZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string localXmlOutput;
            int result = ZrusitZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out localXmlOutput);
            StreamConventor.StringToIStream(xmlOutput, localXmlOutput);
            return result;
        }

        [ComVisible(true)]
        public int ZrusitZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            int result = 0;
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id", "");
            }

            try
            {
                string url = ComMainStarter.AppendUriOnPracovnik("ZrusitZadanku/" + id, xmlUser);
                // POST with a null body, so the id in the path is the only request data the
                // service receives from this method.
                result = SendToServices.SendToService("api/v1/lekovezadanky", url, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);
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
        #endregion ZrusitZadanku

    }
}
