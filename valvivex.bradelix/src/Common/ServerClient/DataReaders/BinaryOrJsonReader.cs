/*
 * Reads an HTTP response body as either JSON or a binary attachment and exposes the outcome as a
 * JObject in `json`. Setting `WebResponse` copies the body into a MemoryStream and passes it to
 * the stream overload of ResponseFromServer. JSON content is decoded as UTF-8 text; anything else
 * is saved to a GUID-named temp file whose path is reported as `soubor`. Both routes end in the
 * string overload, which wraps the result under `item`. Failures are logged and turned into error
 * JSON plus an `ErrorCode`.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using valvivex.lib;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    internal class BinaryOrJsonReader : IResponseReader
    {
        public event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        /// <summary>
        /// The switch name is the lowercased class name, and its default value "1" turns it on
        /// unless configuration overrides it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(BinaryOrJsonReader).Name.ToLowerInvariant(),
            string.Format(@"Protokoluje rozhraní {0}", typeof(BinaryOrJsonReader)), "1");

        public bool Disposing { get; private set; }

        /// <summary>
        /// Starts at 0, which ExceptionToResult treats as "no code yet".
        /// </summary>
        public int? ErrorCode { get; set; } = 0;

        /// <summary>
        /// nastavuje content type
        /// 
        /// </summary>
        public string ContentType { get { return "application/pdf"; } }

        public string ResponseContent { get; set; }

        public WebResponse WebResponse {
            set {
                // A null response is ignored, so `json` and `ResponseContent` keep their earlier
                // values.
                if (value != null)
                {
                    MemoryStream ms = Logger.HttpResponseBinary(value);
                    ResponseFromServer(ms);              
                }
            }
        }

        /// <summary>
        /// Replaced on every parse rather than merged; it becomes null after Dispose.
        /// </summary>
        public JObject json { get; private set; } = new JObject();

        public BinaryOrJsonReader() {

        }

        public void Dispose()
        {
            // The flag makes a second Dispose call a no-op, so `json` is not touched once it is
            // already null.
            if(!Disposing) {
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
            // Resets first, so empty or non-JSON input leaves an empty object rather than the
            // previous result.
            json = new JObject();
            // Every "$" is removed, not only those in property names.
            jsonAsString = jsonAsString?.Replace("$", "");
            if(jsonAsString.IsNotNullOrEmpty() && jsonAsString.IsJson()) {
                JToken token = JToken.Parse(jsonAsString);
                // Arrays and scalars are not JObjects, so they are wrapped, e.g. `[1,2]` becomes
                // `{"item":[1,2]}`.
                json = token as JObject ?? new JObject(new JProperty("item", token));
            }
        }

        /// <summary>
        /// parsuje xmlAsString na JSON objekt
        /// </summary>
        /// <param name="xmlAsString"></param>
        public void ParseXml(string xmlAsString)
        {
            // Input that is not XML leaves the current `json` unchanged.
            if(xmlAsString.IsXml()) {
                json = xmlAsString.XmlToJson();
            }
        }

        /// <summary>
        /// Convert reponse as JObject or File path in MemoryStream
        /// </summary>
        /// <param name="responseFromServer"></param>
        private void ResponseFromServer(MemoryStream responseFromServer)
        {
            try
            {
                if (!responseFromServer.CanRead)
                    throw new Exception("Stream responseFromServer nelze číst.");

                // The JSON path hands the decoded text to the string overload, which sets
                // `ResponseContent` and wraps the parsed value.
                if(responseFromServer.ContentIsJson())
                {
                    using (StreamReader sr = new StreamReader(responseFromServer, Encoding.UTF8)) {
                        string responseJSON = sr.ReadToEnd();
                        ResponseFromServer(responseJSON);
                    }
                } else
                {
                    string file=null;
                    // The file extension comes from inspecting the bytes, not from the response
                    // headers.
                    using (SouborInfo souborInfo = new SouborInfo(responseFromServer.ToByte()))
                    {
                        file = Path.Combine(Path.GetTempPath(), $"{System.Guid.NewGuid()}.{souborInfo.Extension}");
                    }

                    // When saving fails, the catch below receives the exception, and its message
                    // includes the intended path.
                    if (file != null && responseFromServer.SaveToFile(file)) {
                        JObject jObject = new JObject(new JProperty("soubor", file));
                        // The string overload wraps this object again, giving
                        // `{"item":{"soubor":"<temp path>"}}`.
                        ResponseFromServer(jObject.Root.ToString());
                    }
                    else {
                        throw new Exception("Příloha se nepodařila uložit do souboru '" + file + "'.");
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
                    // Only parse or save errors raised in this method reach here, because the
                    // string overload handles its own exceptions.
                    ErrorCode = ew.ErrorCode.Value;
                }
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
                ResponseContent = responseFromServer;
                if (!String.IsNullOrEmpty(responseFromServer)) {
                    // A leading "[" means a top-level array, which is parsed on its own because
                    // wrapping it as text would work as well but is handled explicitly here.
                    if (responseFromServer.StartsWith(@"[")) { //if array is transformed to string array, then fake create the json result object
                        JArray jObject = JArray.Parse(responseFromServer);
                        json = new JObject(new JProperty("item", jObject));
                    } else {
                        // The raw text is spliced in as the value of `item`, so `{"a":1}` becomes
                        // `{"item":{"a":1}}`. Text that is not valid JSON throws and ends in the
                        // catch.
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
            // The current `ResponseContent` becomes the inner exception, so the error JSON carries
            // the response text that failed.
            using (ExceptionWriter ew = new ExceptionWriter(new Exception(exception.Message, new Exception(ResponseContent)))) {
                ew.OnUserMessageModify += (s, e) => { OnExceptionMessage?.Invoke(s, e); };
                json = ew.ToJson();
                // An existing non-zero ErrorCode wins; Int32.MinValue is used only when neither this reader
                // nor the writer supplies one.
                ErrorCode = (!ErrorCode.HasValue || ErrorCode.Value == 0) ? (ew.ErrorCode.HasValue ? ew.ErrorCode.Value : Int32.MinValue) : ErrorCode;
                // `ResponseContent` is overwritten with the error JSON, which replaces the raw
                // server text.
                ResponseContent = (json.Root).ToString();
            }
        }
    }
}
