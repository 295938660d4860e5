using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using valvivex.lib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.Common.HttpSender.ResponseReaders
{
    /// <summary>
    /// Reads a server reply as text and wraps it under an "item" property, so callers always get a
    /// JSON object whether the reply was an object, an array or a scalar.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    internal class JsonResponseReader : IResponseReader
    {
        public event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(JsonResponseReader).Name.ToLowerInvariant(),
            string.Format(@"Protokoluje rozhraní {0}", typeof(JsonResponseReader)), "1");

        public bool Disposing { get; private set; }

        /// <summary>
        /// Starts at 0, not null, so ExceptionToResult keeps 0 unless an OnUserMessageModify
        /// handler changes it.
        /// </summary>
        public int? ErrorCode { get; set; } = 0;

        /// <summary>
        /// Returns content type
        /// 
        /// </summary>
        public string ContentType { get { return "application/json"; } }

        public string ResponseContent { get; set; }

        public WebResponse WebResponse {
            set {
                if (value != null)
                {
                    // Only a non-null response is read; setting null leaves json and
                    // ResponseContent as they were.
                    ResponseFromServer(Logger.HttpResponse(value));            
                }
            }
        }

        /// <summary>
        /// return JObject
        /// 
        /// </summary>
        public JObject json { get; private set; } = new JObject();

        /// <summary>
        /// Constructor
        /// 
        /// </summary>
        public JsonResponseReader() {
            
        }

        /// <summary>
        /// provide the Dispose method to release all resource
        /// before the object get disposed
        /// 
        /// </summary>
        public void Dispose()
        {
            if (!Disposing)
            {
                // The flag makes a second Dispose do nothing; after it json is null, so later
                // reads of json throw.
                Disposing = true;
                json.RemoveAll();
                json = null;
            }
        }

        /// <summary>
        /// parsuje jsonStr na JSON objekt
        /// </summary>
        /// <param name="jsonAsString"></param>
        public void ParseJson(string jsonAsString)
        {
            json = new JObject();
            // Every "$" is removed, even inside string values, before the JSON check.
            jsonAsString = jsonAsString?.Replace("$", "");
            // Empty, null or invalid input leaves json as an empty object rather than throwing.
            if(jsonAsString.IsNotNullOrEmpty() && jsonAsString.IsJson()) {
                JToken token = JToken.Parse(jsonAsString);
                json = token as JObject ?? new JObject(new JProperty("item", token));
            }
        }

        /// <summary>
        /// parsuje xmlAsString na JSON objekt
        /// </summary>
        /// <param name="xmlAsString"></param>
        public void ParseXml(string xmlAsString)
        {
            if(xmlAsString.IsXml()) {
                json = xmlAsString.XmlToJson();
            }
        }

        /// <summary>
        /// Convert reponse as JObject
        /// </summary>
        /// <param name="responseFromServer"></param>
        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                // The raw text is kept even when parsing fails, so ExceptionToResult can attach
                // it.
                ResponseContent = responseFromServer;
                if (!String.IsNullOrEmpty(responseFromServer)) {
                    if (responseFromServer.StartsWith(@"[")) { //if array is transformed to string array, then fake create the json result object
                        JArray jObject = JArray.Parse(responseFromServer);
                        json = new JObject(new JProperty("item", jObject));
                    } else {
                        // Wrapping in {"item": ...} also accepts a bare scalar reply, e.g. 42
                        // becomes {"item": 42}.
                        json = JObject.Parse("{\"item\": " + responseFromServer + "}");
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                using (IExceptionWriter ew = new ExceptionWriter(exception))
                {
                    ew.OnUserMessageModify += (s, e) => { OnExceptionMessage?.Invoke(s, e); };
                    json = ew.ToJson();
                    // Parse failures become an error JSON result with a code instead of
                    // propagating to the caller.
                    ErrorCode = ew.ErrorCode.Value;
                }
            }
        }

        /// <summary>
        /// Convert exception to Jobject
        /// </summary>
        /// <param name="exception"></param>
        public void ExceptionToResult(Exception exception)
        {
            using (ExceptionWriter ew = new ExceptionWriter(new Exception(exception.Message, new Exception(ResponseContent)))) {
                ew.OnUserMessageModify += Ew_OnUserMessageModify;
                json = ew.ToJson();
                // An existing non-zero ErrorCode wins; Int32.MinValue is used only when neither this reader
                // nor the writer supplies one.
                ErrorCode = (!ErrorCode.HasValue || ErrorCode.Value == 0) ? (ew.ErrorCode.HasValue ? ew.ErrorCode.Value : Int32.MinValue) : ErrorCode;
                // The chosen code is written into the result so it travels with the JSON.
                json["code"] = ErrorCode;
                ResponseContent = (json.Root).ToString();
            }
        }

        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            OnExceptionMessage?.Invoke(sender, e);
            // The handler may replace ErrorCode while ToJson runs, before line 245 reads it.
            ErrorCode = e.ErrorCode;
        }
    }
}
