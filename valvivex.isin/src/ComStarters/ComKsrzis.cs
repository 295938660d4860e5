/*
 * Exposes a COM-visible call to a KSRZIS server and returns the server's answer as XML text.
 * CudZadankaXml reads its input streams into strings, passes them to CudZadankaStr and writes the
 * resulting text into the output stream. CudZadankaStr sends the data to the service named
 * CudZadanka as a JSON POST through SendToKsrzis. It then checks the returned XML for a false
 * status. SendToKsrzis turns the data XML into JSON, builds server and request settings from the
 * user XML, and sends the request. It converts the JSON response to XML under a result root and
 * returns the request's error code, or the code of a caught exception.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace valvivex.isin.ComStarters
{
    /// <summary>
    /// Trieda komunikujúca s KSRZIS 2.4
    /// </summary>
    [ComVisible(true)]
    [Guid("C16C21D4-83A7-4F80-950C-65057B269EE3")]
    public class ComKsrzis
    {
        /// <summary>
        /// Rozhranie metódy CudZadanka
        /// Funkcia V4.1.1
        /// </summary>
        public int CudZadankaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // The string is written to the output stream whatever err is, so it may hold response
            // XML, error XML from ExceptionWriter, or nothing.
            string xmlOutputS = string.Empty;
            var err = CudZadankaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlOutputS);
            StreamConventor.StringToIStream(xmlOutput, xmlOutputS);
            return err;
        }

        /// <summary>
        /// Rozhranie metódy CudZadanka
        /// Funkcia V4.1.1
        /// </summary>
        public int CudZadankaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int err = SendToKsrzis(
                "CudZadanka",
                RequestMethod.POST,
                "application/json",
                xmlUser,
                xmlData,
                out xmlOutput);

            // Only a zero result is inspected; nonzero codes from SendToKsrzis are returned
            // unchanged.
            if (err == 0)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    // An empty or malformed response makes LoadXml throw; the catch below logs it
                    // and err stays 0.
                    doc.LoadXml(xmlOutput);
                    // The Status text is compared case-insensitively, so "False" also gives 600; a
                    // missing item/Status node or any other text leaves err at 0.
                    if (doc.DocumentElement.SelectSingleNode("item/Status") != null
                        && string.Equals(doc.DocumentElement.SelectSingleNode("item/Status").InnerText, "false", StringComparison.OrdinalIgnoreCase))
                    {
                        // 600 is not one of the codes SendToKsrzis documents; it marks a response
                        // that reached the caller but carries a false status.
                        err = 600;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                }
                finally
                {
                    doc.RemoveAll();
                    doc = null;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", err));
            return err;
        }

        #region Interne metody
        /// <summary>
        /// Odošle dáta na server KSRZIS a vráti dáta v json/xml formáte ako string
        /// </summary>
        /// <param name="serviceName">Identifikátor služby</param>
        /// <param name="requestMethod">Metóda požiadavky /GET, POST, PUT, PATCH, DELETE, COPY, HEAD, OPTIONS, LINK, UNLINK, PURGE, LOCK, UNLOCK, PROPFIND, VIEW/</param>
        /// <param name="contentType"> "application/json" (default) alebo "application/xml" alebo "application"</param>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <param name="jsonData"></param>
        /// <returns>
        /// 0   - Bez chyby.
        /// 501 - Nedefinovaná typ AIS.
        /// 510 - Nenájdené spojenie alebo spojenie nie je aktívne.
        /// 512 - Nenájdené referenčné údaje o serveri.
        /// </returns>
        private int SendToKsrzis(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, string xmlData, out string xmlOutput, JObject jsonData = null)
        {
            int ret = 0;
            xmlOutput = string.Empty;
            JObject json = null;
            JObject jsonOut = null;
            XmlDocument xmlU = null;

            try
            {
                // Parsing xmlData here makes malformed data throw into the catch before any
                // request is built; a supplied jsonData is used in place of the converted XML.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    var xmlD = new XmlDocument();
                    xmlD.LoadXml(xmlData);
                    json = jsonData ?? JsonTool.XmlToJson(xmlData, true);
                }
                else if (jsonData != null)
                {
                    // jsonData is used only when xmlData is null or empty; if both are absent,
                    // json stays null and no body is set below.
                    json = jsonData;
                }

                xmlU = new XmlDocument();
                // The user XML must be well-formed, since both the server settings and the request
                // settings are read from this one document.
                xmlU.LoadXml(xmlUser);

                string aisType = MainComStarter.Core.AisType;
                using (var sender = new Senders())
                {
                    using (var serverSet = new KsrzisServerSettings(xmlU))
                    {
                        using (var requestSet = new RequestSettings(xmlU))
                        {
                            serverSet.AisType = aisType;
                            // These values are the same for every call: an empty API root, the
                            // service name as the method, and a response read as an array.
                            requestSet.ApiRoot = "";
                            requestSet.ApiMethod = serviceName;
                            requestSet.DataIsJArray = false;
                            requestSet.ResponseIsArray = true;
                            requestSet.ContentType = contentType;
                            requestSet.RequestMethod = requestMethod;

                            if (json != null)
                                requestSet.Json = json;

                            ResponseJson dataOut = null;
                            sender.Send(serverSet, requestSet, out dataOut);

                            if (dataOut != null)
                            {
                                // If nothing came back, xmlOutput stays empty; if the conversion
                                // yields null, xmlOutput becomes null.
                                xmlOutput = JsonTool.JsonToXmlDoc(dataOut.json, "result")?.OuterXml;
                            }

                            // A nonzero request error code replaces 0 even when response XML was
                            // produced.
                            if (requestSet.ErrorCode != 0)
                            {
                                ret = requestSet.ErrorCode;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An OperationCanceledException is logged with the second flag false and every
                // other exception with true, along with the user XML and the request JSON when
                // they were built.
                Logger.Exception(ex, !(ex is OperationCanceledException),
                    new LoggerParams("xml", xmlU != null ? xmlU.OuterXml : null),
                    new LoggerParams("json", json != null ? json.ToString() : null)
                    );
                // When ShowErrorRequested is false the exception propagates to the COM caller;
                // otherwise the error XML and its code are returned.
                if (!MainComStarter.ShowErrorRequested)
                    throw;
                // The exception becomes error XML in xmlOutput, and its code becomes the return
                // value.
                using (var writer = new ExceptionWriter(ex))
                {
                    xmlOutput = writer.ToXmlAsString();
                    ret = writer.ErrorCode;
                }
            }
            finally
            {
                // This cleanup runs on every path, including the rethrow above.
                json?.RemoveAll();
                json = null;
                jsonOut?.RemoveAll();
                jsonOut = null;
                if (xmlU != null)
                    xmlU.RemoveAll();
                xmlU = null;
            }

            return ret;
        }

        #endregion Interne metody
    }
}
