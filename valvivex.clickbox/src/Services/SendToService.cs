/*
 * Sends a named service request to the server: user XML plus an optional body given as XML or
 * JSON, with the answer read as JSON, XML or PDF and turned into an Xml output. The static
 * wrappers create an instance, call SendAsJson, SendAsXml or SendAsPdf, copy StatusCode into the
 * static LastStatusCode and hand back the output. All three Send methods funnel into InternalJson,
 * which builds the JSON body, adds language fields and runs SendersFaktory. The wrappers catch
 * failures and return -1 or an ExceptionWriter error code with exception XML, while
 * PutContractUploadAsync builds a multipart PUT on its own path.
 */
using valvivex.clickbox.Communication;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Xml;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// One instance serves one request; the static wrappers create it and dispose it inside a using
    /// block.
    /// </summary>
    [ComVisible(false)]
    public class SendToService : IDisposable
    {
        private Xml xmlOutput;

        private string serviceName { get; set; }

        private Xml xmlUser { get; set; }

        private Xml xmlData { get; set; }

        private JObject jsonData { get; set; }

        /// <summary>
        /// Per-request cancellation, set only by the public Json wrapper. When it is null,
        /// InternalJson falls back to the shared static source.
        /// </summary>
        private CancellationTokenSource requestCancellationSource;

        public Xml XmlOutput { get => xmlOutput; set => xmlOutput = value; }

        /// <summary>
        /// Set to Continue just before sending and to the sender's last status afterwards, so it
        /// stays Continue when Send throws.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>
        /// Shared across all instances. Each static wrapper except PutContractUploadAsync
        /// overwrites it after its request, so it reflects the most recently finished wrapper call.
        /// </summary>
        internal static HttpStatusCode LastStatusCode { get; set; }

        /// <summary>
        /// One source shared by every instance that has no per-request source, so cancelling it
        /// affects all such requests.
        /// </summary>
        public static CancellationTokenSource CancellationTokenSource { get; private set; } = new CancellationTokenSource();

        /// <summary>
        /// Instance view of the static source: setting it replaces the source for all instances,
        /// not just this one.
        /// </summary>
        public CancellationTokenSource CancellationSource
        {
            get
            {
                return CancellationTokenSource;
            }
            set
            {
                CancellationTokenSource = value;
            }
        }

        #region Constructors

        /// <summary>
        /// Vstupem jsou textove streamy, naplnuji se /object/Data
        /// Metoda vraci JSON data
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        public SendToService(String serviceName, Xml xmlUser, Xml xmlData = null)
        {
            this.serviceName = serviceName;
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
            // Stores the Xml references as given. With xmlData null and no jsonData, InternalJson
            // sends an empty JSON object.
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData?.ToString()));
        }

        public SendToService(String serviceName, String xmlUser, String xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = new Xml(xmlUser);
            // A null or empty string leaves xmlData null instead of being parsed, so the request
            // body becomes an empty object.
            if (Helper.IsNotNullOrEmpty(xmlData))
            {
                this.xmlData = new Xml(xmlData);
            }
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData?.ToString()));
        }

        public SendToService(String serviceName, IStream xmlUser, IStream xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = new Xml(xmlUser);
            // A null stream likewise leaves xmlData null.
            if (xmlData != null) this.xmlData = new Xml(xmlData);
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData?.ToString()));
        }

        /// <summary>
        /// Only this constructor fills jsonData; xmlData stays null, so InternalJson takes no tag
        /// name and sends a copy of jsonData plus the language fields.
        /// </summary>
        public SendToService(String serviceName, Xml xmlUser, JObject jsonData)
        {
            this.serviceName = serviceName;
            this.xmlUser = new Xml(xmlUser);
            this.jsonData = jsonData;
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("jsonData", jsonData.ToString()));
        }

        #endregion Constructors

        /// <summary>
        /// Slouzi k uklizeni pameti
        /// </summary>
        public void Dispose()
        {
            // Only drops the references to the XML objects. The cancellation sources are not
            // touched, so the shared static one stays usable by other instances.
            Logger.Method();
            xmlUser = null;
            xmlData = null;
            xmlOutput = null;
        }

        #region WebMethods

        /// <summary>
        /// Odesila XML a vraci JSON
        /// </summary>
        /// <returns>HTTPStatus</returns>
        public int SendAsJson(RequestMethod requestMethod)
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            int returnValue = 0;
            try
            {
                // Anything InternalJson rethrows is caught below, stored in xmlOutput as exception
                // XML and reported as -1. The static wrappers' own catch blocks therefore only see
                // errors raised outside this call, for example during construction.
                returnValue = InternalJson(new JsonResponseReader(), requestMethod);
            }
            catch (Exception ex)
            {
                xmlOutput = ExceptionWriter.ToXml(ex);
                Logger.Exception(ex, false);
                return -1;
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Odesila XML a vraci XML
        /// </summary>
        /// <returns>HTTPStatus</returns>
        public int SendAsXml(RequestMethod requestMethod)
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            int returnValue = 0;
            try
            {
                // Differs from SendAsJson only in the reader. The exception is not logged again
                // here, since InternalJson already logged it before rethrowing.
                returnValue = InternalJson(new XmlResponseReader(), requestMethod);
            }
            catch (Exception ex)
            {
                xmlOutput = ExceptionWriter.ToXml(ex);
                return -1;
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Odesila XML a vraci PDF
        /// </summary>
        /// <returns></returns>
        public int SendAsPdf(RequestMethod requestMethod)
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            int returnValue = 0;
            try
            {
                // PDF variant: the PdfResponseReader decides what the sender's Output holds, and
                // that becomes xmlOutput.
                returnValue = InternalJson(new PdfResponseReader(), requestMethod);
            }
            catch (Exception ex)
            {
                xmlOutput = ExceptionWriter.ToXml(ex);
                return -1;
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Shared path for all three response formats; the reader decides how the answer is turned
        /// into xmlOutput. Exceptions inside are logged and passed on to the caller.
        /// </summary>
        private int InternalJson(IResponse responseReader, RequestMethod requestMethod)
        {
            int returnValue = 0;
            JObject jsonWorking = null;
            string tagNameForData = null;

            try
            {
                // An XML body is serialized to JSON text, its entity escapes are turned back into
                // characters and the text is parsed. The root element's name is kept so its
                // content can be unwrapped below.
                if (xmlData != null)
                {
                    jsonWorking = JObject.Parse(JsonConvert.SerializeXmlNode(xmlData).Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&apos;", "'").Replace("&quote;", "\""));
                    tagNameForData = xmlData.DocumentElement?.Name;
                }

                // A JSON body takes precedence and is deep-cloned, so the added language fields
                // and the final RemoveAll never touch the caller's object. Without jsonData, the
                // statement below unwraps the root: <object><a>1</a></object> becomes
                // {"object":{"a":"1"}} and then the body {"a":"1"}. Missing or empty root content,
                // or no body at all, gives an empty object.
                if (jsonData != null)
                {
                    jsonWorking = (JObject)jsonData.DeepClone();
                }

                //Pokud node není, nastaví se empty object, aby dotaz fungoval.
                if (jsonData == null)
                jsonWorking = string.IsNullOrEmpty(tagNameForData) || string.IsNullOrEmpty(jsonWorking.SelectToken(tagNameForData)?.ToString()) ? new JObject() : JObject.Parse(jsonWorking.SelectToken(tagNameForData).ToString());

                // The factory takes the user XML and the service name, exposes the server settings
                // used below and is disposed right after the send.
                using (SendersFaktory send = new SendersFaktory(xmlUser, serviceName))
                {
                    // A per-request source set by the public Json wrapper takes precedence over
                    // the shared static one.
                    send.CancellationTokenSource = requestCancellationSource ?? CancellationSource;
                    #region jazykova verze
                    // Standalone mode adds no language fields. Otherwise language is the first two
                    // characters of ServerLocalCodes and countrycode the two starting at index 3,
                    // so cs-CZ gives cs and CZ. A value shorter than five characters makes
                    // Substring throw, and a body that already has either property makes Add
                    // throw.
                    if (send.serverSettings.RequestMethod != CommunicationMethods.Standalone)
                    {
                        if (xmlUser.SelectNodes("countrycode") != null)
                        {
                            jsonWorking.Add("countrycode", send.serverSettings.ServerLocalCodes.Substring(3, 2));
                        }
                        jsonWorking.Add(new JProperty("language", send.serverSettings.ServerLocalCodes.Substring(0, 2)));
                    }

                    #endregion jazykova verze

                    // jsonWorking becomes the request body through this writer.
                    IRequestWriter dataWriter = new DataFromJson(jsonWorking, false);
                    StatusCode = HttpStatusCode.Continue;
                    returnValue = send.Send(dataWriter, responseReader, requestMethod);
                    StatusCode = send.LastStatusCode;
                    // The sender's textual output is wrapped as Xml whatever format the reader
                    // produced.
                    xmlOutput = new Xml(send.Output);
                }
            }
            catch (Exception ex)
            {
                // Logged here and rethrown; the Send methods catch it and turn it into exception
                // XML.
                Logger.Exception(ex, true);
                throw;
            }
            finally
            {
                // Clears the working object in every case. Because it is a clone or a freshly
                // parsed object, the caller's data is not affected.
                jsonWorking?.RemoveAll();
            }

            // Outputs under 10000 characters are logged in full. A larger output, or a null one
            // (whose comparison is false), logs only the return code.
            if (xmlOutput?.OuterXml?.Length < 10000)
            {
                Logger.Result(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", returnValue.ToString()));
            }
            else
            {
                Logger.Result(new LoggerParams("return", returnValue.ToString()));
            }
            return returnValue;
        }

        #endregion WebMethods

        #region COM interfaces

        /// <summary>
        /// JSON API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public static int Json(String serviceName, Xml xmlUser, Xml xmlData, out Xml xmlOutput, RequestMethod requestMethod = RequestMethod.POST, CancellationTokenSource cancellationSource = null)
        {
            // The only wrapper that accepts a cancellation source. With the defaults it sends a
            // POST using the shared static source.
            int returnValue = -1;
            try
            {
                using (SendToService oStjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    // The optional cancellationSource is used for this request only; without it
                    // the shared static source applies.
                    oStjo.requestCancellationSource = cancellationSource;
                    returnValue = oStjo.SendAsJson(requestMethod);
                    LastStatusCode = oStjo.StatusCode;
                    xmlOutput = oStjo.XmlOutput;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                // Reached only for errors outside SendAsJson, such as in construction or while
                // reading the output, since SendAsJson catches its own.
                xmlOutput = ExceptionWriter.ToXml(ex);
                return -1;
            }

            return returnValue;
        }

        /// <summary>
        /// JSON API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int Json(String serviceName, IStream xmlUser, IStream xmlData, IStream xmlOutput, RequestMethod requestMethod)
        {
            // Stream overload: the answer is written into the caller's stream rather than
            // returned, and on failure the exception is written into that same stream.
            int returnValue = -1;
            try
            {
                using (SendToService stjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = stjo.SendAsJson(requestMethod);
                    LastStatusCode = stjo.StatusCode;
                    stjo.XmlOutput.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                //hodey na serveru, naplnime výstup.
                Logger.Exception(ex, true);
                ExceptionWriter.ToIstream(ex, xmlOutput);
                returnValue = -1;
            }

            return returnValue;
        }

        /// <summary>
        /// JSON API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="jsonData">Json data</param>
        /// <returns>návratový kód z API</returns>
        internal static int JsonObject(String serviceName, Xml xmlUser, JObject jsonData, out Xml xmlOutput, RequestMethod requestMethod)
        {
            // Sends a ready JObject body through the constructor that sets jsonData; that body is
            // cloned before sending.
            int returnValue = -1;
            try
            {
                using (SendToService stjo = new SendToService(serviceName, xmlUser, jsonData))
                {
                    returnValue = stjo.SendAsJson(requestMethod);
                    LastStatusCode = stjo.StatusCode;
                    xmlOutput = stjo.XmlOutput;
                }
            }
            catch (Exception ex)
            {
                //hodey na serveru, naplnime výstup.
                Logger.Exception(ex, true);
                xmlOutput = ExceptionWriter.ToXml(ex);
                return -1;
            }

            return returnValue;
        }

        /// <summary>
        /// JSON API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int Json(String serviceName, String xmlUser, String xmlData, out String xmlOutput, RequestMethod requestMethod)
        {
            // String overload: on failure xmlOutput holds the exception text from
            // ExceptionWriter.ToString and the result is -1.
            int returnValue = -1;
            try
            {
                using (SendToService oStjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = oStjo.SendAsJson(requestMethod);
                    LastStatusCode = oStjo.StatusCode;
                    xmlOutput = oStjo.XmlOutput.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                xmlOutput = ExceptionWriter.ToString(ex);
                return -1;
            }

            return returnValue;
        }

        /// <summary>
        /// XMLl API rozhraní pro COM, pouze pokud je potřeba odeslat XML s formátu IStream
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int Xml(String serviceName, IStream xmlUser, IStream xmlData, IStream xmlOutput, RequestMethod requestMethod)
        {
            // Same shape as the stream Json overload, but the answer is read as XML.
            int returnValue = -1;
            try
            {
                using (SendToService stjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = stjo.SendAsXml(requestMethod);
                    LastStatusCode = stjo.StatusCode;
                    stjo.XmlOutput.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                //hodey na serveru, naplnime výstup.
                Logger.Exception(ex, true);
                ExceptionWriter.ToIstream(ex, xmlOutput);
                returnValue = -1;
            }

            return returnValue;
        }

        /// <summary>
        /// XMLl API rozhraní pro COM, pouze pokud je potřeba odeslat XML s formátu String
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int Xml(String serviceName, String xmlUser, String xmlData, out String xmlOutput, RequestMethod requestMethod)
        {
            int returnValue = -1;
            try
            {
                using (SendToService oStjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = oStjo.SendAsXml(requestMethod);
                    LastStatusCode = oStjo.StatusCode;
                    xmlOutput = oStjo.XmlOutput.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                xmlOutput = ExceptionWriter.ToString(ex);
                returnValue = -1;
            }

            return returnValue;
        }

        /// <summary>
        /// XMLl API rozhraní pro jazyk C#, pouze pokud je potřeba odeslat/přijmout XML z/jako Xml
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int Xml(String serviceName, Xml xmlUser, Xml xmlData, out Xml xmlOutput, RequestMethod requestMethod)
        {
            // On failure this overload and the Xml PDF overload return the ExceptionWriter's error
            // code instead of -1, so callers cannot test for -1 alone.
            int returnValue;
            try
            {
                using (SendToService oStjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = oStjo.SendAsXml(requestMethod);
                    LastStatusCode = oStjo.StatusCode;
                    xmlOutput = oStjo.XmlOutput;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exWriter.ToXml();
                    returnValue = exWriter.ErrorCode;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// PDF API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int PDF(String serviceName, string xmlUser, string xmlData, out string xmlOutput, RequestMethod requestMethod)
        {
            // Wraps both strings in Xml, delegates to the Xml overload and returns its output as
            // text.
            Xml xml;
            int result = PDF(serviceName, new Xml(xmlUser), new Xml(xmlData), out xml, requestMethod);
            xmlOutput = xml.ToString();
            return result;
        }

        /// <summary>
        /// PDF API rozhraní pro COM
        /// </summary>
        /// <param name="serviceName">Název služby</param>
        /// <param name="xmlUser">xml s údaji o uživateli</param>
        /// <param name="xmlData">Xml data</param>
        /// <returns>návratový kód z API</returns>
        internal static int PDF(String serviceName, Xml xmlUser, Xml xmlData, out Xml xmlOutput, RequestMethod requestMethod)
        {
            int returnValue = -1;
            try
            {
                using (SendToService oStjo = new SendToService(serviceName, xmlUser, xmlData))
                {
                    returnValue = oStjo.SendAsPdf(requestMethod);
                    LastStatusCode = oStjo.StatusCode;
                    xmlOutput = oStjo.XmlOutput;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    xmlOutput = exWriter.ToXml();
                    returnValue = exWriter.ErrorCode;
                }
            }

            return returnValue;
        }

        #endregion COM interfaces

        #region extended methods

        /// <summary>
        /// Builds a multipart PUT to contract-upload-async directly with SendersFaktory, bypassing
        /// InternalJson. No language fields are added, LastStatusCode is not updated and exceptions
        /// reach the caller.
        /// </summary>
        internal static int PutContractUploadAsync(String xmlUser, String xmlData, out String xmlOutput)
        {
            xmlOutput = string.Empty;
            int returnValue = 0;
            Logger.Method(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            using (DataFromMultipartForm multipartForm = new DataFromMultipartForm())
            {
                string method = "contract-upload-async";
                string separator = "?";

                using (valvivex.clickbox.Tools.Xml xml = new Xml(xmlData))
                {
                    // Each root child whose name contains file has its inner XML passed to
                    // AddFile; every other child becomes a query parameter. For
                    // <data><id>5</id><file1>a</file1><type>B</type></data> the method becomes
                    // contract-upload-async?id=5&type=B, with one file added.
                    foreach (XmlElement element in xml.DocumentElement)
                    {
                        if (!element.Name.Contains("file"))
                        {
                            method += separator + element.Name + "=" + element.InnerText;
                            // The first parameter follows ?, and every later one follows &.
                            separator = "&";
                        }
                        else
                        {
                            multipartForm.AddFile(element.InnerXml);
                        }
                    }
                }

                multipartForm.PrepareData();
                using (SendersFaktory sender = new SendersFaktory(new Xml(xmlUser), method))
                {
                    // The JSON answer comes back as text in xmlOutput.
                    returnValue = sender.Send(multipartForm, new JsonResponseReader(), RequestMethod.PUT);
                    xmlOutput = sender.Output;
                }
            }

            Logger.Result(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        #endregion extended methods
    }
}
