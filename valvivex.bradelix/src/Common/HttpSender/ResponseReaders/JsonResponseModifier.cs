/*
 * Turns an HTTP response body into a JSON object held in json, alongside the raw bytes, content
 * type, text and an error code. The WebResponse setter, FromResponseData and
 * AssignHttpWebResponseWrapper first copy bytes and type from their source. They then hand the
 * body text to ResponseFromServer, which wraps it under an "item" property. When parsing fails, or
 * a caller reports a failure through ExceptionToResult, an ExceptionWriter builds the JSON
 * instead, and Content and ContentBytes are rewritten from it so all three describe the error.
 * Messages the writer raises are forwarded through OnExceptionMessage.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.HttpSender;
using valvivex.lib;

namespace valvivex.bradelix.Common.HttpSender.ResponseReaders
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class JsonResponseModifier : IResponseModifier
    {
        byte[] _contentBytes = null;
        private string _contentType = "application/json";
        WebResponse _webResponse = null;
        public event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        public bool Disposing
        {
            get;
            private set;
        }

        public string ContentType
        {
            get
            {
                return this._contentType;
            }
            set
            {
                this._contentType = value;         
            }
        }

        public string Content
        {
            get;
            set;
        }

        public byte[] ContentBytes
        {
            get
            {
                return _contentBytes;
            }
            set
            {
                this._contentBytes = value;
            }
        }

        /// <summary>
        /// Starts at 0, which ExceptionToResult treats as unset; each entry point overwrites it
        /// with a status code or the source's code.
        /// </summary>
        public Int32? ErrorCode { get; set; } = 0;      

        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        public WebResponse WebResponse
        {
            get
            {
                return _webResponse;
            }
            set
            {
                // A null assignment is ignored, leaving the previous response and everything
                // derived from it in place.
                if (value != null)
                {
                    HttpWrapper = new HttpWebResponseWrapper(value);
                    _contentBytes = HttpWrapper.ContentBytes;
                    ContentType = HttpWrapper.ContentType;
                    _webResponse = value;
                    // Parsing runs last, so on failure its error JSON replaces the bytes copied a
                    // few lines above.
                    ResponseFromServer(HttpWrapper.Content);
                }
            }
        }

        public JObject json { get; private set; } = new JObject();

        public JsonResponseModifier() { }
        /// <summary>
        /// A second call returns at once; after the first call json is null, so later readers of
        /// json get null.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;

            json.RemoveAll();
            json = null;
        }

        /// <summary>
        /// Unlike ResponseFromServer, a top-level array here goes under "data", not "item", and
        /// every "$" is removed from the text before the checks. Empty text, or text the helper
        /// does not accept as JSON, leaves json as an empty object.
        /// </summary>
        public void ParseJson(string jsonAsString)
        {
            json = new JObject();
            jsonAsString = jsonAsString.Replace("$", "");
            if (Helper.IsNotNullOrEmpty(jsonAsString))
            {
                if (Helper.IsJson(jsonAsString))
                {
                    if (Helper.IsJsonArray(jsonAsString))
                    {
                        var dataArray = JArray.Parse(jsonAsString);
                        json = new JObject()
                        {
                            ["data"] = dataArray
                        };
                    }
                    else
                    {
                        json = JObject.Parse(jsonAsString);
                    }
                }
            }
        }

        public void ParseXml(string xmlAsString)
        {
            if (Helper.IsXml(xmlAsString))
            {
                // Text the helper does not recognise as XML leaves the current json untouched,
                // whereas ParseJson resets it first.
                json = Helper.XmlToJson(xmlAsString);
            }
        }



        /// <summary>
        /// Wraps the body so callers find it under "item": "[1,2]" becomes {"item":[1,2]} and
        /// {"a":1} becomes {"item":{"a":1}}. Null or empty text sets Content to that text but
        /// leaves json as it was.
        /// </summary>
        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                this.Content = responseFromServer;
                if (!String.IsNullOrEmpty(responseFromServer))
                {
                    if (responseFromServer.StartsWith("["))
                    {
                        var rr = JArray.Parse(responseFromServer);
                        json = new JObject(new JProperty("item", rr));
                    }
                    else
                    {
                        // Because of the concatenation any JSON value works, e.g. "42" gives
                        // {"item":42}; text that is not JSON throws and goes to the catch.
                        json = JObject.Parse("{\"item\": " + responseFromServer + "}");
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err, false);

                using (IExceptionWriter ew = new ExceptionWriter(err))
                {
                    ew.OnUserMessageModify += new EventHandler<ExceptionMessageEvent>((s, e) =>
                    {
                        OnExceptionMessage?.Invoke(s, e);
                    });

                    // The writer's JSON replaces the response, and Content and ContentBytes are
                    // rebuilt from it so all three describe the error.
                    this.json = ew.ToJson();
                    this.ErrorCode = ew.ErrorCode.Value;

                    Content = json.Root.ToString();
                    this._contentBytes = System.Text.Encoding.UTF8.GetBytes(this.Content);
                }
            }
        }

        public void ExceptionToResult(Exception exception)
        {
            // The current Content becomes the inner exception, so the writer sees both the message
            // and the body that led to it.
            using (IExceptionWriter ew = new ExceptionWriter(new Exception(exception.Message, new Exception(this.Content))))
            {
                // If the writer raises OnUserMessageModify while building its JSON, the handler's
                // ErrorCode takes part in the choice below.
                ew.OnUserMessageModify += Ew_OnUserMessageModify;
                json = ew.ToJson();
                // A null or 0 ErrorCode (its initial value) takes the writer's code, falling back
                // to Int32.MinValue.
                ErrorCode = (ErrorCode ?? 0) != 0 ? ErrorCode : (ew.ErrorCode ?? Int32.MinValue);
                // The chosen code is written into the JSON as "code", replacing any value the
                // writer put there.
                json["code"] = ErrorCode;
                this.Content = json.Root.ToString();
                this._contentBytes = System.Text.Encoding.UTF8.GetBytes(this.Content);
            }
        }

        /// <summary>
        /// Forwards the writer's message and adopts the error code carried by the event.
        /// </summary>
        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            OnExceptionMessage?.Invoke(sender, e);
            ErrorCode = e.ErrorCode;
        }

        public void FromResponseData(IResponseData data)
        {
            ErrorCode = data.ErrorCode;
            // Missing bytes are rebuilt from the text, so ContentBytes reflects the body even when
            // the source supplied only a string.
            ContentBytes = data.ContentBytes ?? ConverterHelper.ToBytes(data.Content);
            ResponseFromServer(data.Content);
        }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            this.HttpWrapper = httpWebResponseWrapper;
            // The HTTP status becomes ErrorCode, e.g. 404 for Not Found.
            ErrorCode = (int)httpWebResponseWrapper.StatusCode.Value;
            ContentType = httpWebResponseWrapper.ContentType;
            ContentBytes = httpWebResponseWrapper.ContentBytes;
            ResponseFromServer(httpWebResponseWrapper.Content);
        }

        /// <summary>
        /// Trace switch named after the lowercased class name with default value "1", so it is on
        /// unless configuration sets it otherwise.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(JsonResponseModifier).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(JsonResponseModifier)), "1");

    }
}
