/*
 * Turns a plain-text HTTP response into a JObject of the form {"text": body} and keeps Content and
 * ContentBytes in step with that object as UTF-8 JSON. A response arrives through the WebResponse
 * setter, AssignHttpWebResponseWrapper or FromResponseData, and each of these ends in
 * ResponseFromServer, which rebuilds json and then overwrites Content and ContentBytes.
 * ExceptionToResult replaces the result with an error object from ExceptionWriter and settles
 * ErrorCode. ParseJson and ParseXml only replace json and leave Content untouched. After Dispose,
 * json is null.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.HttpSender;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.bradelix.Common.HttpSender.ResponseReaders
{
    /// <summary>
    ///     zajištuje zpracování dat vracející se z http volání
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class PlainTextResponseModifier : IResponseModifier
    {
        /// <summary>
        /// Trace switch named after the lower-cased class name, enabled by default through the "1"
        /// value.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PlainTextResponseModifier).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(PlainTextResponseModifier)}", "1");

        public event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        public bool Disposing { get; private set; }

        /// <summary>
        /// Starts at 0, and ExceptionToResult treats 0 and null alike as "no code yet".
        /// </summary>
        public int? ErrorCode { get; set; } = 0;

        public string ContentType { get => _contentType; set => _contentType = value; }

        public string Content { get; set; }

        public byte[] ContentBytes { get => _contentBytes; set => _contentBytes = value; }

        public JObject json { get; private set; } = new JObject();

        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        private string _contentType = "text/plain";
        private byte[] _contentBytes;

        private WebResponse _webResponse;

        public WebResponse WebResponse
        {
            get => _webResponse;
            set
            {
                // A null assignment is ignored, so the previous response and content stay in
                // place.
                if (value != null)
                {
                    HttpWrapper = new HttpWebResponseWrapper(value);
                    // These raw values last only briefly, because ResponseFromServer below
                    // replaces both with the JSON wrapping of the same text.
                    Content = HttpWrapper.Content;
                    ContentBytes = HttpWrapper.ContentBytes;

                    ResponseFromServer(HttpWrapper.Content);
                    // Stores the wrapper's response rather than value itself, so the getter
                    // returns whatever the wrapper exposes.
                    _webResponse = HttpWrapper.WebResponse;
                }
            }
        }

        public void Dispose()
        {
            // Second and later calls return at once, so json is cleared only on the first call.
            if (Disposing == true) { return; }
            Disposing = true;

            json.RemoveAll();
            json = null;
        }

        /// <summary>
        ///     zpracuje text jako json
        /// </summary>
        public void ParseJson(string jsonAsString)
        {
            json = new JObject();
            // Every dollar sign is removed before parsing, wherever it appears, including inside
            // string values.
            jsonAsString = jsonAsString.Replace("$", "");
            if (Helper.IsNotNullOrEmpty(jsonAsString) && Helper.IsJson(jsonAsString))
            {
                JToken token = JToken.Parse(jsonAsString);
                // A root that is not an object gets wrapped, so "[1,2]" becomes {"item":[1,2]} and
                // "5" becomes {"item":5}.
                json = token as JObject ?? new JObject(new JProperty("item", token));
            }
        }

        /// <summary>
        ///     zpracuje text jako xml
        /// </summary>
        public void ParseXml(string xmlAsString)
        {
            // Text that is not XML leaves the previous json unchanged, whereas ParseJson resets it
            // first.
            if (Helper.IsXml(xmlAsString))
            {
                json = Helper.XmlToJson(xmlAsString);
            }
        }

        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                json = new JObject();
                // Null or empty text yields an empty object, so Content becomes "{}".
                if (!string.IsNullOrEmpty(responseFromServer))
                {
                    json.Add(new JProperty("text", responseFromServer));
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                // On failure the result becomes the ExceptionWriter's JSON and its code, and
                // writer messages are forwarded to OnExceptionMessage subscribers.
                using (var iew = new ExceptionWriter(ex))
                {
                    iew.OnUserMessageModify += (object s, ExceptionMessageEvent e) => { OnExceptionMessage?.Invoke(s, e); };
                    json = iew.ToJson();
                    ErrorCode = iew.ErrorCode.Value;
                }
            }

            // Runs on success and on failure alike. JToken.ToString() gives indented JSON, and
            // ContentBytes always mirrors Content.
            Content = json.Root.ToString();
            ContentBytes = Encoding.UTF8.GetBytes(Content);
        }

        /// <summary>
        ///     Zajišťuje veškeré zpracování vzniklých chyb
        /// </summary>
        public void ExceptionToResult(Exception exception)
        {
            // The current Content is carried as the inner exception's message, so the body from
            // before the failure is handed to ExceptionWriter together with the message.
            using (var ew = new ExceptionWriter(new Exception(exception.Message, new Exception(Content))))
            {
                ew.OnUserMessageModify += Ew_OnUserMessageModify;
                json = ew.ToJson();
                // A non-zero code already set wins, then the writer's code, then Int32.MinValue. A
                // code of 404 stays 404; with 0 and a writer code of 500 the result is 500; with 0
                // and no writer code it is -2147483648.
                ErrorCode = (ErrorCode ?? 0) != 0 ? ErrorCode : ew.ErrorCode ?? int.MinValue;
                // The chosen code overwrites any "code" property the writer produced.
                json["code"] = ErrorCode;
                Content = json.Root.ToString();
                ContentBytes = Encoding.UTF8.GetBytes(Content);
            }
        }

        /// <summary>
        /// Besides relaying the event, this stores the event's code. If the writer raises the event
        /// during ToJson, that code counts as already set when ExceptionToResult chooses the final
        /// code.
        /// </summary>
        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            OnExceptionMessage?.Invoke(sender, e);
            ErrorCode = e.ErrorCode;
        }

        /// <summary>
        ///     Naplní se z jiné data response
        /// </summary>
        /// <param name="data"></param>
        public void FromResponseData(IResponseData data)
        {
            // The code is copied first, and ResponseFromServer changes it only if wrapping the
            // text fails.
            ErrorCode = data.ErrorCode;
            ResponseFromServer(data.Content);
        }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            // The HTTP status becomes the error code, for example 404 for Not Found. Unlike the
            // WebResponse setter, this method does not store HttpWrapper.
            ErrorCode = (int)httpWebResponseWrapper.StatusCode.Value;
            ContentType = httpWebResponseWrapper.ContentType;
            // Raw bytes are set here and then replaced straight away by the UTF-8 JSON from
            // ResponseFromServer.
            ContentBytes = httpWebResponseWrapper.ContentBytes;
            ResponseFromServer(httpWebResponseWrapper.Content);
        }
    }
}
