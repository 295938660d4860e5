/*
 * Turns an HTTP response, or another handler's response data, into a JSON result. Each entry point
 * sets headers and an ErrorCode, then ResponseFromServer builds the json object and rewrites
 * Content and ContentBytes from it. A zero ErrorCode wraps the body as a text property; any other
 * code raises OnExceptionHandler before the JSON is built. ExceptionToResult and the Parse methods
 * replace json directly.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.lib;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// valvivex.core service response structure  (ver. 2.0)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class PlainTextHttpResponseHandler : IHttpResponseHandler, IHttpResponseData, IDisposable
    {
        public event EventHandler<ExceptionMessageEvent> OnExceptionHandler;
        public bool Disposing { get; private set; }
        public string ContentType { get => _contentType; set => _contentType = value; }

        /// <summary>
        /// Kod chyby
        /// </summary>
        public int? ErrorCode { get; set; } = 0;
        /// <summary>
        /// Pole s json daty
        /// </summary>
        public JObject json { get; private set; } = new JObject();
        /// <summary>
        /// obsah celé odpovědi serveru
        /// </summary>
        public string Content { get; set; }
        public byte[] ContentBytes { get => _contentBytes; set => _contentBytes = value; }
        public HttpWebResponseWrapper HttpWrapper { get; private set; }
        /// <summary>
        /// Headers assigned directly take precedence; otherwise those of HttpWrapper are used, and
        /// only the WebResponse setter creates HttpWrapper.
        /// </summary>
        public NameValueCollection Headers { get => _headers ?? HttpWrapper?.Headers; set => _headers = value; }

        /// <summary>
        /// The trace switch is named after the lowercase class name and defaults to "1" when
        /// configuration does not set it.
        /// </summary>
        static internal System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(PlainTextHttpResponseHandler).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(PlainTextHttpResponseHandler)}", "1");
        public PlainTextHttpResponseHandler()
        {
        }

        #region Implementation of IDisposable
        public void Dispose()
        {
            // A second call returns here, so json is emptied and released only once.
            if (Disposing)
            {
                return;
            }
            Disposing = true;

#pragma warning disable S3966 // Objects should not be disposed more than once
            json.RemoveAll();

#pragma warning restore S3966 // Objects should not be disposed more than once
            json = null;
        }

        /// <summary>
        /// vrací objekt z json textu
        /// </summary>
        /// <param name="jsonAsString">json text</param>
        public void ParseJson(string jsonAsString)
        {
            // Any earlier result is dropped first, so input that is not JSON leaves an empty
            // object.
            json = new JObject();
            // Every $ is removed, including inside string values, so {"p":"$5"} parses as
            // {"p":"5"}.
            jsonAsString = jsonAsString.Replace("$", "");
            if (jsonAsString.IsNotNullOrEmpty() && jsonAsString.IsJson())
            {
                JToken token = JToken.Parse(jsonAsString);
                // A JSON array or scalar is wrapped, so [1,2] becomes {"item":[1,2]}.
                json = token as JObject ?? new JObject(new JProperty("item", token));
            }
        }
        /// <summary>
        /// vrací objekt z xml textu
        /// </summary>
        /// <param name="xmlAsString">xml text</param>
        public void ParseXml(string xmlAsString)
        {
            if (xmlAsString.IsXml())
                json = JsonExtensions.XmlToJson(xmlAsString);
        }
        /// <summary>
        /// Nastaví atribut Content s data v odpovědi serveru
        /// </summary>
        /// <param name="responseFromServer">server response as string</param>
        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                // Null counts as nonzero here, so a missing code takes the error path with
                // int.MinValue as the code handed to subscribers.
                if (ErrorCode != 0)
                {
                    var notification = responseFromServer;
                    var stackTrace = string.Empty;
                    int? code = ErrorCode ?? int.MinValue;
                    var parameter = new ExceptionMessageEvent(ref notification, ref stackTrace, ref code, responseFromServer);
                    OnExceptionHandler?.Invoke(this, parameter);
                    // The code and message are read from the event arguments after the handlers
                    // ran, so any change a handler made to them is kept.
                    ErrorCode = parameter.ErrorCode;
                    // A JSON message is used as the result as it is; other text becomes an object
                    // with message and detail properties.
                    json = ((parameter.Message).IsJson()) ? JObject.Parse(parameter.Message) : new JObject(new JProperty("message", parameter.Message), new JProperty("detail", parameter.InnerMessage));
                    Content = json.Root.ToString();
                    _contentBytes = Encoding.UTF8.GetBytes(Content);
                }
                else
                {
                    json = new JObject();
                    // An empty body gives {}, and any other body gives a single text property, so
                    // OK becomes {"text": "OK"}.
                    if (!string.IsNullOrEmpty(responseFromServer))
                        json.Add(new JProperty("text", responseFromServer));
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, false);
                // A failure while building the result is turned into JSON from the exception
                // itself, and the writer's code replaces ErrorCode.
                using (var ew = new ExceptionWriterWrapper(exc))
                {
                    #pragma warning disable S927
                    ew.OnUserMessageModify += (s, e) => {OnExceptionHandler?.Invoke(s, e); };
                    #pragma warning restore S927
                    json = ew.ToJson();
                    ErrorCode = ew.ErrorCode ?? int.MinValue;
                }
            }
            // Runs on every path, so Content always ends up as the JSON text of json instead of
            // the raw body, and ContentBytes as its UTF-8 bytes.
            Content = json.Root.ToString();
            ContentBytes = Encoding.UTF8.GetBytes(Content);
        }
        #endregion

        private string _contentType = "text/plain";
        private NameValueCollection _headers;
        private byte[] _contentBytes;

        public void ExceptionToResult(Exception exception)
        {
            // The current Content becomes the inner exception's message, next to the outer
            // exception's message.
            using (var ew = new ExceptionWriterWrapper(new Exception(exception.Message, new Exception(Content))))
            {
                ew.OnUserMessageModify += Ew_OnUserMessageModify;
                json = ew.ToJson();
                // Keeps an existing nonzero code; when it is null or 0 the writer's code is used.
                ErrorCode = ErrorCode.HasValue && ErrorCode != 0 ? ErrorCode : ew.ErrorCode ?? int.MinValue;
                json["code"] = ErrorCode;
                Content = json.Root.ToString();
                ContentBytes = Encoding.UTF8.GetBytes(Content);
            }
        }

        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            OnExceptionHandler?.Invoke(sender, e);
            // A subscriber's change to the code is copied back to this handler.
            ErrorCode = e.ErrorCode;
        }

        public void FromResponseData(IHttpResponseData data)
        {
            // ErrorCode is set before ResponseFromServer because it chooses between the text path
            // and the error path.
            ErrorCode = data.ErrorCode;
            Headers = data.Headers;
            ResponseFromServer(data.Content);
        }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            Headers = httpWebResponseWrapper.Headers;
            // StatusCode is set by both wrapper constructors, so .Value is available for a wrapper
            // built there; a 404, for example, is kept as ErrorCode 404 and takes the error path.
            var status = (int) httpWebResponseWrapper.StatusCode.Value;
            // A 2xx status counts as success and is stored as 0.
            ErrorCode = status >= 200 && status < 300 ? 0 : status;
            ContentType = httpWebResponseWrapper.ContentType;
            ContentBytes = httpWebResponseWrapper.ContentBytes;
            ResponseFromServer(httpWebResponseWrapper.Content); 
        }

        private WebResponse _webResponse;

        public WebResponse WebResponse
        {
            get
            {
                return _webResponse;
            }
            set
            {
                // A null value is ignored and the previous response stays.
                if (value == null)
                {
                    return;
                }
                HttpWrapper = new HttpWebResponseWrapper(value);
                Content = HttpWrapper.Content;
                ContentBytes = HttpWrapper.ContentBytes;
#pragma warning disable S927
                // ErrorCode is not derived from the status here, so its current value, 0 unless
                // set earlier, decides the path.
                ResponseFromServer(HttpWrapper.Content);
#pragma warning restore S927
                // Stores a MemoryWebResponse over the buffered body, or null when the body was
                // empty.
                _webResponse = HttpWrapper.WebResponse;
            }
        }

        private void ForwardExceptionMessage(object s, ExceptionMessageEvent e)
        {
            OnExceptionHandler?.Invoke(s, e);
        }
    }
}
