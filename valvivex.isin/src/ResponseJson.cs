/*
 * Turns a JSON HTTP response into a JObject that always wraps the payload under the key "item".
 * Assigning webResponse reads the body through the logger and parses it, keeping the raw text in
 * OriginalContent. A body that fails to parse, or an exception passed to ExceptionToResult, is
 * replaced by the error JSON and ErrorCode produced by ExceptionWriter or WebExceptionWriter.
 * Dispose runs once and leaves json null.
 */
using valvivex.isin.logger;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    [ComVisible(false), Guid("CDBEC555-47DA-46F2-A884-25BB6168085D"), ClassInterface(ClassInterfaceType.None)]
    public class ResponseJson : IResponse
    {
        /// <summary>
        /// Trace switch named after the lowercased class name and enabled by default ("1"); Logger
        /// uses it to decide whether to record entry and exit.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ResponseJson).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ResponseJson)}", "1");

        public bool Disposing { get; private set; }

        public string ContentType => "application/json";

        public string OriginalContent { get; private set; }

        public WebResponse webResponse
        {
            set
            {
                if (value != null)
                {
                    ResponseFromServer(Logger.HttpResponse(value));
                }
            }
        }
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Starts as an empty object so callers reading json before any response arrives get an
        /// object rather than null.
        /// </summary>
        public JObject json { get; private set; } = new JObject();

        public ResponseJson()
        {
            Logger.Method(ssIntf);
        }

        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            Disposing = true;
            json.RemoveAll();
            json = null;
            Logger.Result(ssIntf);
        }

        /// <summary>
        /// Empty or null input leaves json unchanged; text that is not a JSON object replaces it
        /// with an empty object instead of throwing.
        /// </summary>
        public void Parse(string jsonAsString)
        {
            if (!String.IsNullOrEmpty(jsonAsString))
            {
                try
                {
                    json = JObject.Parse(jsonAsString);
                }
                catch
                {
                    json = new JObject();
                }
            }

        }

        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                // Stored before parsing so the raw body survives even when parsing fails and json
                // becomes error JSON.
                OriginalContent = responseFromServer;

                if (!string.IsNullOrEmpty(responseFromServer))
                {
                    // An array such as [1,2] is wrapped as {"item":[1,2]}; anything else is
                    // spliced into text, so {"a":1} becomes {"item":{"a":1}}, while plain non-JSON
                    // text fails to parse and goes to the catch.
                    if (responseFromServer.StartsWith("["))
                    {
                        JArray array = JArray.Parse(responseFromServer);
                        JProperty prop = new JProperty("item", array);
                        json = new JObject(prop);
                        return;
                    }
                    json = JObject.Parse("{\"item\": " + responseFromServer + "}");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);

                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    json = writer.toJson(responseFromServer);
                    ErrorCode = writer.ErrorCode;
                }
            }
        }

        /// <summary>
        /// Preda vyjimku do naseho objektu
        /// </summary>
        /// <param name="exception">pozadovana exception</param>
        public void ExceptionToResult(Exception exception)
        {
            // For web errors the server's error body becomes both OriginalContent and the source
            // of the error JSON; other exceptions reuse whatever OriginalContent was already
            // received.
            if (exception is WebExceptionWriter webExceptionWriter)
            {
                OriginalContent = webExceptionWriter.WebResponseText;

                json = webExceptionWriter.toJson(webExceptionWriter.WebResponseText);
                ErrorCode = webExceptionWriter.ErrorCode;
            }
            else
            {
                using (ExceptionWriter writer = new ExceptionWriter(exception))
                {
                    json = writer.toJson(OriginalContent);
                    ErrorCode = writer.ErrorCode;
                }
            }
        }
    }
}
