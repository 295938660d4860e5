/*
 * Turns a server HTTP response into a JSON result held in json, with Content and ContentBytes
 * holding its text and UTF-8 bytes. Setting WebResponse, calling AssignHttpWebResponseWrapper or
 * calling FromResponseData feeds bytes or text into the two ResponseFromServer overloads. The
 * stream overload reads the whole body and hands JSON text to the string overload; any other body
 * is saved to a temp file and described by a small JSON object. The string overload chooses its
 * branch from ErrorCode, so that code must be set before it runs. Caught exceptions are logged and
 * turned into JSON through an exception writer, so callers read failures from the properties
 * rather than catching them.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.IO;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Net;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// zpracování odpovědi od VALVIVEX eZdravotnictví serveru
    /// </summary>
    class BinaryHttpResponseHandler : IHttpResponseHandler, IHttpResponseData, IDisposable
    {
        /// <summary>
        /// Trace switch named by the lowercased class name, with default value "1".
        /// </summary>
        internal static BooleanSwitch ssIntf =
new BooleanSwitch(nameof (BinaryHttpResponseHandler).ToLowerInvariant(), $"Protokoluje rozhraní {typeof (BinaryHttpResponseHandler)}", "1");
#region [== Events ==]

        /// <summary>
        /// Event nastane v případě, že došlo k nějaké chybě. data jsou v poli volaném Message
        /// </summary>
        public event EventHandler<ExceptionMessageEvent> OnExceptionHandler;

    #endregion
    #region [== Properties ==]

        /// <summary>
        /// Signalizuje zda- li se := Dispose používá pro destrukci objektu
        /// </summary>
        public bool Disposing { get; private set; }
        
        /// <summary>
        /// Chybový kód
        /// </summary>
        public int? ErrorCode { get; set; } = 0;

        /// <summary>
        /// J-object který reprezentuje request
        /// </summary>
        public JObject json { get; private set; } = new JObject();
        
        /// <summary>
        /// Default value until WebResponse or AssignHttpWebResponseWrapper replaces it with the
        /// wrapper's content type.
        /// </summary>
        private string _contentType = "application/pdf,application/problem+json;charset=UTF-8";
        
        /// <summary>
        /// Contenta jako bytes
        /// </summary>
        private byte[] _contentBytes = new byte[0];
        
        /// <summary>
        /// Pomocná proměnná
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Other methods also write _contentBytes directly, so the getter returns whatever the last
        /// parsing step stored.
        /// </summary>
        public byte[] ContentBytes { get => _contentBytes;  set => _contentBytes= value; }

        /// <summary>
        /// Data hlaviček požadavku.
        /// </summary>
        private NameValueCollection _headers;

        /// <summary>
        /// Obal odpovědi od serveru.
        /// </summary>
        public HttpWebResponseWrapper HttpWrapper { get; private set; }
        /// <summary>
        /// Data hlaviček požadavku.
        /// </summary>
        public NameValueCollection Headers { get { return _headers ?? HttpWrapper?.Headers; } set => _headers = value; }
        
        /// <summary>
        /// Typ obsahu
        /// </summary>
        public string ContentType { get => _contentType; set => _contentType = value; }
        
        /// <summary>
        /// Originální odpověď od serveru
        /// </summary>
        private WebResponse _webResponse;
        
        /// <summary>
        /// Signalizuje zdali již response byl jednou načten
        /// </summary>
        public bool IsReaded { get; private set; }

        /// <summary>
        /// Originální odpověď od serveru
        /// </summary>
        public WebResponse WebResponse { get => _webResponse; set {
                // Assigning null is ignored, so the previous response, wrapper and parsed result
                // stay in place.
                if (value!=null)
                {
                    _webResponse = value;
                    HttpWrapper =  new HttpWebResponseWrapper(value);
                    // The wrapper's bytes and content type are stored first. ResponseFromServer
                    // then usually overwrites _contentBytes with the UTF-8 text of the JSON it
                    // builds.
                    _contentBytes = HttpWrapper.ContentBytes;
                    _contentType = HttpWrapper.ContentType;
                    ResponseFromServer(HttpWrapper.ResponseStream);
                }
            } }
        
        /// <summary>
        /// Set only when the stream overload saves a non-JSON body to disk. FromResponseData uses
        /// it to skip a second save.
        /// </summary>
        public Soubor File { get; private set; }
#endregion
#region [== Constructor ==]

        /// <summary>
        /// Konstruktor
        /// </summary>
        public BinaryHttpResponseHandler()
        {
        }
        
#endregion
#region [== Destructor & Dispose Pattern ==]

        /// <summary>
        /// A second call returns at once. After the first call json is null until ParseJson,
        /// ParseXml or a response method assigns it again.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
            json.RemoveAll ();
            json = null;
        }

    #endregion
    #region [== Methods ==]

        /// <summary>
        /// Zpracuje zprávu přijatou od serveru ve formátu JSON
        /// </summary>
        /// <param name="jsonAsString">JSON jako string</param>
        public void ParseJson(string jsonAsString)
        {
            // Reset first, so empty or non-JSON input leaves an empty object rather than the
            // previous result.
            json = new JObject();
            jsonAsString = jsonAsString.JsonTextNormalize();
            if ( jsonAsString.IsNotNullOrEmpty() && jsonAsString.IsJson() )
            {
                // A JObject cannot hold a bare array, so it goes under "response". For example,
                // "[1,2]" becomes {"response":[1,2]}. The string overload of ResponseFromServer
                // uses "item" instead.
                if (jsonAsString.IsJsonArray())
                {
                    JArray resultArray = JArray.Parse(jsonAsString);
                    json = new JObject { ["response"] = resultArray };
                }
                else
                    json = JObject.Parse(jsonAsString);
            }
        }

        /// <summary>
        /// Zpracuje zprávu přijatou od serveru ve formátu XML, pokud je validní
        /// </summary>
        /// <param name="xmlAsString">XML jako string</param>
        public void ParseXml(string xmlAsString)
        {
            // Unlike ParseJson, invalid XML leaves the current json unchanged.
            if (xmlAsString.IsXml())
            {
                json = xmlAsString.XmlToJson();
            }
        }

        /// <summary>
        /// Načte response ze streamu
        /// </summary>
        /// <param name="responseFromServer"></param>
        private void ResponseFromServer(Stream responseFromServer)
        {
            try
            {
                // This throw is caught below, so an unreadable stream still ends as JSON error
                // content.
                if (!responseFromServer.CanRead)
                    throw new Exception("Stream responseFromServer nelze číst.");
                byte[] bytesResult;
                // The whole body is buffered in memory before its type is checked.
                using (var ms = new MemoryStream())
                {
                    responseFromServer.CopyTo(ms);
                    bytesResult = ms.ToArray();
                }

                // ContentIsJson hands back the decoded text, and JSON bodies take the string path
                // so they are parsed the same way as text responses.
                if (bytesResult.ContentIsJson(out var result))
                {
                    ResponseFromServer(result);
                }
                else
                {
                    Soubor f = null;
                    // DetectedFileInfo supplies only the extension. The new GUID gives each saved
                    // body its own name under the temp path.
                    using (DetectedFileInfo fi = new DetectedFileInfo(bytesResult))
                    {
                        f = new Soubor(Path.GetTempPath(), "VALVIVEX", "BRADELIX",
                            string.Format("{0}.{1}", Guid.NewGuid(), fi.Extension));
                    }

                    // If the save fails, the throw below reaches the catch and turns the failure
                    // into JSON.
                    if (f != null && bytesResult.SaveToFile(f.FileName))
                    {
                        // Both properties carry the same full path of the saved file.
                        JObject oJson = new JObject(new JProperty("soubor", f.FileName), new JProperty("path", f.FileName));
                        Content = oJson.Root.ToString();
                        _contentBytes = Encoding.UTF8.GetBytes(Content);
                        File = f;
                    }
                    else throw new Exception($"Příloha se nepodařila uložit do souboru '{f}'.");
                }
            }
            catch (Exception exception)
            {
                // Every failure in this method is logged before it is converted.
                logger.Logger.Exception(exception, false);
                
                using (IExceptionWriter exceptionWriter = new ExceptionWriterWrapper(exception))
                {
                    // Forwarding the writer's event lets OnExceptionHandler subscribers adjust the
                    // user message while the JSON is built.
                    exceptionWriter.OnUserMessageModify += (s, e) => { OnExceptionHandler?.Invoke(s, e); };
                    json = exceptionWriter.ToJson();
                    var errorCode = exceptionWriter?.ErrorCode;
                    // The current ErrorCode is kept when the writer has none. For example, a
                    // stored 404 stays when the writer's code is null.
                    ErrorCode = errorCode.HasValue ? errorCode : ErrorCode;
                    Content = json.Root.ToString();
                    _contentBytes = Encoding.UTF8.GetBytes(Content);
                }
            }
        }
        
        /// <summary>
        /// Prazpracuje odpověď ze serveru
        /// </summary>
        /// <param name="responseFromServer"></param>
        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                // The raw text survives only when it is null or empty with ErrorCode 0. Every
                // other path overwrites Content with JSON.
                Content = responseFromServer;
                // A null ErrorCode also counts as non-zero, so it takes this error branch.
                if ( ErrorCode != 0 )
				{
                    var message = responseFromServer;
                    var innerMessage = "";
                    // A null ErrorCode is passed to the event as int.MinValue.
                    int? eventErrorCode = ErrorCode.GetValueOrDefault(int.MinValue);
					// The ref arguments let a handler rewrite the message, inner message and code.
					// The values are read back from ev afterwards.
					var ev = new ExceptionMessageEvent(ref message, ref innerMessage, ref eventErrorCode, responseFromServer );
					OnExceptionHandler?.Invoke(this, ev);
                    ErrorCode = ev.ErrorCode;
				    // A JSON message is used as it is. Any other message becomes {"message":…,
				    // "detail":…}.
				    json = ev.Message.IsJson() ? JObject.Parse(ev.Message) : new JObject(new JProperty("message", ev.Message), new JProperty("detail", ev.InnerMessage));
				    Content = json.Root.ToString();
                    _contentBytes = Encoding.UTF8.GetBytes(Content);
				}
				else if ( !string.IsNullOrEmpty(responseFromServer) )
				{
					// Only the first character is tested, with no trimming. For example, "[1,2]"
					// becomes {"item":[1,2]}, while "OK" becomes {"item":"OK"}.
					if (responseFromServer.StartsWith("["))
					{
						JArray resultArray = JArray.Parse( responseFromServer );
						json = new JObject(new JProperty("item", resultArray));
					}
					else
						json = responseFromServer.StartsWith("{") ? JObject.Parse(responseFromServer) : new JObject( new JProperty("item", responseFromServer ) );
				    // Content and ContentBytes are replaced by the normalized JSON text, not the
				    // raw server text.
				    Content = json.Root.ToString();
				    ContentBytes = Encoding.UTF8.GetBytes(Content);
				}
            }
			catch ( Exception ex )
			{
                // This is the same conversion as in the stream overload, so parse errors of
                // malformed JSON also end as JSON error content.
                logger.Logger.Exception(ex, false);
                
                using (IExceptionWriter exceptionWriter = new ExceptionWriterWrapper(ex))
                {
                    exceptionWriter.OnUserMessageModify += (s, e) => { OnExceptionHandler?.Invoke(s, e); };
                    json = exceptionWriter.ToJson();
                    var errorCode = exceptionWriter?.ErrorCode;
                    ErrorCode = errorCode.HasValue ? errorCode : ErrorCode;
                    Content = json.Root.ToString();
                    ContentBytes = Encoding.UTF8.GetBytes(Content);
                }
			}
        }
        
        

        /// <summary>
        /// Převede exception do result
        /// </summary>
        public void ExceptionToResult(Exception exception)
        {
#pragma warning disable 618
            // The current Content becomes the inner exception's message, so the writer sees both
            // the caller's error and the last response text.
            using (IExceptionWriter exceptionWriter = new ExceptionWriterWrapper(new Exception(exception.Message, new Exception(Content))))
            {
                exceptionWriter.OnUserMessageModify += (s, e) => { OnExceptionHandler?.Invoke(s, e); };
                json = exceptionWriter.ToJson();
                // The code changes only when it is null or 0. For example, 500 stays 500, while 0
                // with no writer code becomes -2147483648.
                ErrorCode = (!ErrorCode.HasValue || ErrorCode == 0) ? (exceptionWriter.ErrorCode.HasValue ? exceptionWriter.ErrorCode.Value : -2147483648) : ErrorCode;
                Content = json.Root.ToString();
                ContentBytes = Encoding.UTF8.GetBytes(Content);
            }
#pragma warning restore 618
        }

        #endregion

        /// <summary>
        /// Code and headers are copied before parsing because ErrorCode decides which branch of the
        /// string overload runs.
        /// </summary>
        public void FromResponseData(IHttpResponseData data)
        {
            ErrorCode = data.ErrorCode;
            Headers = data.Headers;
            // The JSON path is chosen when the content type mentions "json" or when the content
            // itself parses as JSON.
            if ((data.ContentType?.Contains("json") ?? false) || (!string.IsNullOrEmpty(data.Content) && data.Content.IsJson()))
            {
                ResponseFromServer(data.Content);
            }
            else
            {
                // A body already saved to a file is not processed again.
                if (File == null)
                {
                    // Non-empty raw bytes are preferred over Content. Empty bytes with null
                    // Content give an empty stream.
                    var bytes = data.ContentBytes != null && data.ContentBytes.Length > 0 ? data.ContentBytes : Encoding.UTF8.GetBytes(data.Content ?? string.Empty);
                    var stream = new MemoryStream(bytes);
                    ResponseFromServer(stream);
                }
            }
        }
        
        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            HttpWrapper = httpWebResponseWrapper;
            // These bytes are usually replaced when the string parser below rewrites ContentBytes.
            ContentBytes = ConverterAdapter.ToBytes(httpWebResponseWrapper.Content);
            // The HTTP status is stored as ErrorCode; a 2xx status counts as success and is stored
            // as 0, so only other statuses take the error branch of the string parser.
            var status = (int)httpWebResponseWrapper.StatusCode;
            ErrorCode = status >= 200 && status < 300 ? 0 : status;
            _contentType = httpWebResponseWrapper.ContentType;
            // The string parser runs last because it depends on the ErrorCode set just above.
            ResponseFromServer(httpWebResponseWrapper.Content);
        }
    }
}
