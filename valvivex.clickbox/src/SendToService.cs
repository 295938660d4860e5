/*
 * Wraps one request to a named service: the user XML lets SendersFaktory choose server settings,
 * the data XML is turned into a JSON body, and the reply is kept as Xml in XmlOutput with the HTTP
 * status in StatusCode. Instances are built from Xml, strings or COM IStreams; SendAsJson,
 * SendAsXml and SendAsPdf each run InternalJson with a different response reader. The static
 * helpers create, send and dispose in one call and copy the status into the static LastStatusCode.
 * Cancellation uses a per-call source when one is given, otherwise a static source shared by every
 * instance.
 */
namespace valvivex.clickbox
{
    using valvivex.clickbox.Communication;
    using valvivex.clickbox.Tools;
    using valvivex.logger;
    using System;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Obsluha pro poslani xml na clickbox
    /// </summary>
    [ComVisible(false)]
    public class SendToService : IDisposable
    {
        /// <summary>
        /// Static and overwritten by the static helpers, so it holds the status of the most recent
        /// helper call on any thread.
        /// </summary>
        internal static HttpStatusCode LastStatusCode { get; set; }



        private Xml xmlOutput;
        private String serviceName { get; set; }
        private Xml xmlUser { get; set; }
        private Xml xmlData { get; set; }
        /// <summary>
        /// One source for every instance; CancellationSource reads and replaces this same static,
        /// so setting it on one instance affects all.
        /// </summary>
        public static CancellationTokenSource CancellationTokenSource { get; private set; } = new CancellationTokenSource();
        public Xml XmlOutput { get { return xmlOutput; } set { xmlOutput = value; } }
        public HttpStatusCode StatusCode { get; private set; }

        public CancellationTokenSource CancellationSource { get { return CancellationTokenSource; } set { CancellationTokenSource = value; } }
        /// <summary>
        /// Set only by the Xml overload of Json; when present it takes precedence over the shared
        /// source.
        /// </summary>
        private CancellationTokenSource requestCancellationSource;

        #region Constructor section
        /// <summary>
        /// Konstruktor 1
        /// </summary>
        public SendToService(string serviceName, Xml xmlUser, Xml xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
            // xmlUser must not be null here, since ToString is called on it; a null xmlData leads
            // to an empty JSON body.
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData?.ToString()));
        }
        /// <summary>
        /// Konstruktor 2 pro zpetnou kompatibilitu COM API
        /// </summary>
        public SendToService(string serviceName, string xmlUser, string xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData != null ? xmlData.ToString() : null));
        }
        /// <summary>
        /// Konstruktor 3 pro COM rozhrani
        /// </summary>
        public SendToService(string serviceName, IStream xmlUser, IStream xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName), new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("xmlData", xmlData != null ? xmlData.ToString() : null));
        }

        #endregion
        /// <summary>
        /// Only drops references, so an Xml already handed to a caller stays usable.
        /// </summary>
        public void Dispose()
        {
            Logger.Method();
            xmlUser = null;
            xmlData = null;
            xmlOutput = null;
        }
        #region Public section
        public int SendAsJson()
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            Int32 res = 0;
            try
            {
                res = InternalJson(new JsonResponseReader());
            }
            catch (Exception exc)
            {
                // The exception is turned into XML output so callers always get a result document
                // with -1.
                XmlOutput = ExceptionWriter.ToXml(exc);
                Logger.Exception(exc, false);
                return -1;
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", res.ToString()));
            return res;
        }
        public int SendAsXml()
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            Int32 res = 0;
            try
            {
                // Same pipeline as SendAsJson; only the response reader differs, and exceptions
                // here are not logged.
                res = InternalJson(new XmlResponseReader());
            }
            catch (Exception exc)
            {
                XmlOutput = ExceptionWriter.ToXml(exc);
                return -1;
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", res.ToString()));
            return res;

        }
        public int SendAsPdf()
        {
            Logger.MethodAndTrace(new LoggerParams("serviceName", serviceName));
            Int32 res = 0;
            try
            {
                res = InternalJson(new PdfResponseReader());
            }
            catch (Exception exc)
            {
                XmlOutput = ExceptionWriter.ToXml(exc);
                return -1;
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", res.ToString()));
            return res;
        }
        #endregion

        private Int32 InternalJson(IResponse responseReader)
        {
            Int32 res = 0;
            var xmlJson = new Newtonsoft.Json.Linq.JObject();
            string lang = null;
            try
            {
                //data input section
                if (xmlData != null)
                {
                    // Newtonsoft wraps the XML in a property named after the root element, for
                    // example <cs><a>1</a></cs> becomes {"cs":{"a":"1"}}.
                    xmlJson = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeXmlNode(xmlData));
                    lang = xmlData.DocumentElement?.Name;
                }

                // Unwraps that property, so {"cs":{"a":"1"}} becomes the body {"a":"1"}. The body
                // is empty when there is no data, no root name, or the root's value is empty.
                xmlJson = String.IsNullOrEmpty(lang) ||
                    String.IsNullOrEmpty(xmlJson.SelectToken(lang)?.ToString()) ?
                    new Newtonsoft.Json.Linq.JObject()
                    : Newtonsoft.Json.Linq.JObject.Parse(xmlJson.SelectToken(lang).ToString());

                using (var s = new SendersFaktory(xmlUser, serviceName))
                {
                    // A per-call source wins over the shared static one.
                    s.CancellationTokenSource = requestCancellationSource ?? CancellationSource;
                    // Only non-GET requests get countrycode and language added to the body.
                    if (s.serverSettings.RequestMethod != RequestMethod.GET)
                    {
                        //pro poztadavky typu GET se tento parametr nesmi zacpat true
                        if ((xmlUser.SelectNodes("countrycode") != null))
                        {
                            // ServerLocalCodes is sliced by position: characters 3–4 give
                            // countrycode and 0–1 give language, so "ab-CD" yields "CD" and "ab".
                            // A shorter value, or data that already has either key (JObject.Add
                            // rejects duplicates), throws and ends as -1.
                            xmlJson.Add("countrycode", s.serverSettings.ServerLocalCodes.Substring(3, 2));
                        }
                        xmlJson.Add(new Newtonsoft.Json.Linq.JProperty("language", s.serverSettings.ServerLocalCodes.Substring(0, 2)));
                    }
                    IRequestWriter requestDataWriter = new DataFromJson(xmlJson, false);
                    // Continue marks a request in progress until Send returns the real status.
                    StatusCode = HttpStatusCode.Continue;
                    res = s.Send(requestDataWriter, responseReader, s.serverSettings.RequestMethod);
                    StatusCode = s.LastStatusCode;
                    xmlOutput = new Xml(s.Output);

                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                xmlOutput = ExceptionWriter.ToXml(exc);
                res = -1;
            }
            finally
            {
                // Empties the JSON object whether or not the send succeeded.
                xmlJson?.RemoveAll();
            }
            // Output is logged only under 10000 characters; a null output makes the comparison
            // false, so only the code is logged.
            if (xmlOutput?.OuterXml?.Length < 10000)
            {
                Logger.Result(new LoggerParams("xmlOutput", xmlOutput.ToString()), new LoggerParams("return", res.ToString()));
            }
            else
            {
                Logger.Result(new LoggerParams("return", res.ToString()));
            }

            return res;
        }

        /// <summary>
        /// The only overload that passes a per-call cancellation source through.
        /// </summary>
        public static Int32 Json(string serviceName, Xml xmlUser, Xml xmlData, out Xml xmlOutput, CancellationTokenSource cancellationSource=null)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    s.requestCancellationSource = cancellationSource;
                    res = s.SendAsJson();
                    LastStatusCode = s.StatusCode;
                    // The out parameter keeps the Xml object even after Dispose clears the field.
                    xmlOutput = s.XmlOutput;
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                xmlOutput = ExceptionWriter.ToXml(exc);
                return -1;
            }
            return res;
        }
                
        /// <summary>
        /// clickbox led api - tady se musi odfiltrovat system.xml.xmlexceptin
        /// </summary>
        internal static Int32 Json(string serviceName, IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    res = s.SendAsJson();
                    LastStatusCode = s.StatusCode;
                    // The reply is written into the caller's stream before the instance is
                    // disposed.
                    s.XmlOutput.ToIStream(xmlOutput);
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                // On failure the exception is written into the same output stream, and -1 is
                // returned.
                ExceptionWriter.ToIstream(exc, xmlOutput);
                res = -1;
            }
            return res;
        }

        /// <summary>
        /// pouze zpetna kompatibilita COM, nemenit bez domluvy
        /// </summary>
        internal static Int32 Json(string serviceName, string xmlUser, string xmlData, out string xmlOutput)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    res = s.SendAsJson();
                    LastStatusCode = s.StatusCode;
                    // Converted to a string before Dispose clears the field.
                    xmlOutput = s.XmlOutput.ToString();
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                xmlOutput = ExceptionWriter.ToString(exc);
                return -1;
            }
            return res;
        }
        /// <summary>
        /// clickbox led api - tady se musi odfiltrovat system.xml.xmlexceptin
        /// </summary>
        internal static Int32 Xml(string serviceName, IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    res = s.SendAsXml();
                    LastStatusCode = s.StatusCode;
                    s.XmlOutput.ToIStream(xmlOutput);
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                ExceptionWriter.ToIstream(exc, xmlOutput);
                res = -1;
            }

            return res;
        }

        /// <summary>
        /// pouze zpetna kompatibilita COM, nemenit bez domluvy
        /// </summary>
        internal static Int32 Xml(string serviceName, string xmlUser, string xmlData, out string xmlOutput)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    res = s.SendAsXml();
                    LastStatusCode = s.StatusCode;
                    xmlOutput = s.XmlOutput.ToString();
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                xmlOutput = ExceptionWriter.ToString(exc);
                res = -1;
            }
            return res;
        }

        /// <summary>
        /// pouze zpetna kompatibilita COM, nemenit bez domluvy
        /// </summary>
        internal static Int32 PDF(string serviceName, string xmlUser, string xmlData, out string xmlOutput)
        {
            Int32 res = -1;
            try
            {
                using (var s = new SendToService(serviceName, xmlUser, xmlData))
                {
                    res = s.SendAsPdf();
                    LastStatusCode = s.StatusCode;
                    xmlOutput = s.XmlOutput.ToString();
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, true);
                xmlOutput = ExceptionWriter.ToString(exc);
                res = -1;
            }
            return res;
        }

        /// <summary>
        /// kmen asynchroni komunikace
        /// pouze na asynchr. server
        /// </summary>
        internal static Int32 PutContractUploadAsync(string xmlUser, string xmlData, out string xmlOutput)
        {
            xmlOutput = String.Empty;
            Int32 res = 0;
            Logger.Method(new LoggerParams("xmlUser",xmlUser), new LoggerParams("xmlData", xmlData));
            using (var request = new DataFromMultipartForm())
            {
                string ws = "contract-upload-async?";
                // Unlike the other helpers this method has no catch, so parse or send exceptions
                // reach the caller.
                using (var xmlTemp = new Xml(xmlData))
                foreach (XmlElement inst in xmlTemp.DocumentElement)
                {
                    if (!inst.Name.Contains("file"))
                    {
                        ws = ws + inst.Name + "=" + inst.InnerText + "&";
                    }
                    else
                    {
                        request.AddFile(inst.InnerXml);
                    }
                }
                // Must run after every file is added and before Send.
                request.PrepareData();
                using (var s = new SendersFaktory(new Xml(xmlUser), ws))
                {
                    // Always uses PUT, whatever request method the server settings hold.
                    res = s.Send(request, new JsonResponseReader(), RequestMethod.PUT);
                    xmlOutput = s.Output;
                }
            }
            Logger.Result(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", res.ToString()));
            return res;
        }
    }
}
