/*
 * Sends HTTP requests to a configured server and turns each reply into a JSON result object.
 * HttpRequestSender.Send runs SendingCall through a delegate's asynchronous invoke while an
 * optional wait form is shown, then blocks until the call finishes and collects the by-ref
 * response object through EndInvoke. SendingCall builds an HttpWebRequest from the core service
 * and the contract configuration, adds identity, tracing and certificate headers, writes the body,
 * and waits for cancellation, a timeout or the response. The reply is handed to the response
 * object, which for JsonHttpResponseHandler is normalised into a JObject plus Content text and
 * UTF-8 bytes. Failures reach the same object through ExceptionToResult or
 * AssignHttpWebResponseWrapper. ProxyProvider picks the proxy from application settings, and
 * ServerCertificatePolicy keeps a list of trusted thumbprints for a certificate validation
 * callback.
 */
namespace valvivex.bradelix.ServerClient
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using valvivex.bradelix;
    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.Interfaces;
    using global::valvivex.lib.cgmserver;
    using global::valvivex.lib;
    using Newtonsoft.Json.Linq;
    using valvivex.bradelix.logger;
    using System.Linq;
    using System.Security;

    /// <summary>
    /// Holds one server response as a JObject together with its text and UTF-8 bytes. The
    /// WebResponse setter, FromResponseData, AssignHttpWebResponseWrapper and ExceptionToResult are
    /// its entry points, and all of them end in code that rewrites json, Content and ContentBytes
    /// from the same result.
    /// </summary>
    [ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class JsonHttpResponseHandler : IHttpResponseHandler, IHttpResponseData, IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call, so a second call returns early instead of touching json
        /// after it has been set to null.
        /// </summary>
        public bool Disposing { get; private set; }

        #region Fields

        private string _contentType = "application/json";

        /// <summary>
        /// Diagnostics switch named after the lower-case class name, with the default value "1", so
        /// it is enabled unless configuration turns it off.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(JsonHttpResponseHandler).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(JsonHttpResponseHandler)), "1");
        private byte[] _contentBytes;
       
        /// <summary>
        /// Headers assigned here take precedence over the wrapper's headers; see the Headers
        /// getter.
        /// </summary>
        private NameValueCollection _headers;
        WebResponse _webResponse;

        #endregion
        #region IHttpResponseHandler

        /// <summary>
        /// Raised when a nonzero ErrorCode is processed or an exception writer lets its user
        /// message be modified. Handlers may change the message and code, which are read back after
        /// the call.
        /// </summary>
        public event EventHandler<ExceptionMessageEvent> OnExceptionHandler;

        #endregion

        #region Default output part
        /// <summary>
        /// Zero means success. A null value also counts as an error in ResponseFromServer, because
        /// null is not equal to 0, and it is passed to handlers as int.MinValue.
        /// </summary>
        public int? ErrorCode { get; set; } = 0;
        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }
        public byte[] ContentBytes { get { return _contentBytes; } set { _contentBytes = value; } }
        public string Content { get; set; }


        /// <summary>
        /// Property name under which ParseJson wraps a top-level JSON array, since json must be an
        /// object. ResponseFromServer uses its own literal "item" and does not read this property.
        /// </summary>
        public string ArrayName { get; set; } = "item";

        /// <summary>
        /// Starts as an empty object, so Content can be serialised as "{}" before any response is
        /// parsed. Dispose sets it to null.
        /// </summary>
        public JObject json { get; private set; } = new JObject();
        #endregion

        #region IHttpResponseContainer
        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        /// <summary>
        /// Falls back to the wrapper's headers only while none were assigned, which lets
        /// FromResponseData override them.
        /// </summary>
        public NameValueCollection Headers { get { return _headers ?? HttpWrapper?.Headers; } set { _headers = value; } }
        public WebResponse WebResponse
        {
            get { return _webResponse; }
            // A null value is ignored. The wrapper is built first because the bytes, content type
            // and text are all read from it. Parsing runs last and uses the current ErrorCode,
            // which this setter leaves unchanged.
            set
            {
                if (value != null)
                {
                    HttpWrapper = new HttpWebResponseWrapper(value);

                    _contentBytes = HttpWrapper.ContentBytes;
                    ContentType = HttpWrapper.ContentType;
                    _webResponse = value;
                    ResponseFromServer(HttpWrapper.Content);
                }
            }
        }
        #endregion

        public JsonHttpResponseHandler()
        {

        }

        #region IDisposable
        /// <summary>
        /// Empties and drops json. The Disposing flag makes repeated calls harmless.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;
            json.RemoveAll();
            json = null;
        }
        #endregion
        /// <summary>
        /// Resets json to an empty object and removes every '$' character from the text, including
        /// any inside string values, before parsing. A top-level array is wrapped, so "[1,2]"
        /// becomes {"item":[1,2]} with the default ArrayName. Text that fails IsJson leaves json
        /// empty. Content and ContentBytes are not updated here.
        /// </summary>
        public void ParseJson(string jsonAsString)
        {
            json = new JObject();
            jsonAsString = jsonAsString.Replace("$", "");
            if (!string.IsNullOrEmpty(jsonAsString) && jsonAsString.IsJson())
            {
                if (jsonAsString.IsJsonArray())
                {
                    var array = JArray.Parse(jsonAsString);
                    json = new JObject() { [ArrayName] = array };
                }
                else
                    json = JObject.Parse(jsonAsString);
            }
        }

        /// <summary>
        /// json is replaced only when the text passes IsXml; otherwise it keeps its previous value.
        /// </summary>
        public void ParseXml(string xmlAsString)
        {
            if (xmlAsString.IsXml())
            {
                var x = xmlAsString.XmlToJson();
                json = x;
            }
        }

        /// <summary>
        /// An empty byte array returns at once and leaves Content and json unchanged. Any other
        /// array is decoded as UTF-8.
        /// </summary>
        private void ResponseFromServer(byte[] responseBytes)
        {
            if (responseBytes.Length == 0)
                return;
            ResponseFromServer(Encoding.UTF8.GetString(responseBytes));
        }

        /// <summary>
        /// Chooses the output by ErrorCode first and then by the first character of the body. Every
        /// branch that returns sets Content, and most of them also rebuild ContentBytes from it.
        /// </summary>
        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                this.Content = responseFromServer;

                if (this.ErrorCode != 0)
                {
                    string message = responseFromServer;
                    string innerMessage = "";
                    // A null code becomes int.MinValue, so handlers always receive a number.
                    int? code = this.ErrorCode ?? int.MinValue;
                    var ex = new ExceptionMessageEvent(ref message, ref innerMessage, ref code, responseFromServer);
                    OnExceptionHandler?.Invoke(this, ex);
                    // Whatever code the handlers left in the event replaces the handler's own
                    // code.
                    this.ErrorCode = ex.ErrorCode;

                    // The handler's message is turned into JSON. An array is wrapped under
                    // "message", an object is used as it is, and plain text becomes
                    // {"message":text,"detail":inner}. For example, "Not found" with an empty
                    // inner message gives {"message":"Not found","detail":""}.
                    if (ex.Message.IsNotNullOrEmpty())
                    {
                        this.json =
                            (ex.Message.IsJsonArray()
                            ? new JObject(new JProperty("message", JArray.Parse(ex.Message))) :
                            ex.Message.IsJson() ? JObject.Parse(ex.Message) :
                            new JObject(new JProperty("message", ex.Message), new JProperty("detail", ex.InnerMessage)))
                            ;

                        this.Content = json.Root.ToString();
                        this._contentBytes = Encoding.UTF8.GetBytes(this.Content);
                        return;
                    }

                    {
                        // When no message is left, Content becomes "{}" but json keeps whatever it
                        // held before.
                        this.Content = new JObject().Root.ToString();
                        this._contentBytes = Encoding.UTF8.GetBytes(this.Content);
                        return;
                    }
                }
                // Success path. A body starting with "{" is parsed, and other text that does not
                // start with "[" is wrapped, so "OK" becomes {"item":"OK"}. The check looks at the
                // raw first character, so a body with leading whitespace is treated as plain text.
                if (!string.IsNullOrEmpty(responseFromServer))
                {
                    if (!responseFromServer.StartsWith("["))
                    {
                        this.json =
                            (responseFromServer.StartsWith("{")
                            ? JObject.Parse(responseFromServer) :
                            new JObject(new JProperty("item", responseFromServer)));

                        this.Content = json.Root.ToString();
                        this._contentBytes = Encoding.UTF8.GetBytes(this.Content);
                        return;
                    }
                    // A body starting with "[" is kept verbatim in Content. json and ContentBytes
                    // are left as they were; the WebResponse setter has already copied the raw
                    // bytes.
                    this.Content = responseFromServer;
                    return;
                }
                // An empty or null body serialises the current json, which is "{}" on a fresh
                // handler.
                this.Content = json.Root.ToString();
                this._contentBytes = Encoding.UTF8.GetBytes(this.Content);
                return;
            }
            catch (Exception e)
            {
                // Parse failures land here, such as text that starts with "{" but is not valid
                // JSON. The exception is logged and converted to JSON by the writer, and the
                // writer's message-modify event is forwarded to OnExceptionHandler.
                Logger.Exception(e, false);
                using (var ew = new ExceptionWriterWrapper(e))
                {
                    ew.OnUserMessageModify += (s, args) => OnExceptionHandler?.Invoke(s, args);
                    json = ew.ToJson();
                    // Keeps the writer's code and falls back to the current code only when the
                    // writer gives null.
                    this.ErrorCode = ew?.ErrorCode ?? this.ErrorCode;

                    this.Content = json.Root.ToString();
                    this._contentBytes = Encoding.UTF8.GetBytes(Content);
                    return;
                }
            }
        }
        /// <summary>
        /// Wraps the exception message together with the current Content as an inner exception, so
        /// the server's text is carried into the JSON. The final code is written into json["code"]
        /// as well.
        /// </summary>
        public void ExceptionToResult(Exception exception)
        {
            using (var ew = new ExceptionWriterWrapper(new Exception(exception.Message, new Exception(Content))))
            {
                // ToJson can raise this event, which may set ErrorCode before the next line reads
                // it. A nonzero code set by a handler is therefore kept.
                ew.OnUserMessageModify += Ew_OnUserMessageModify;
                json = ew.ToJson();
                // Keeps an existing nonzero code; when it is null or 0 the writer's code is used,
                // then int.MinValue.
                this.ErrorCode = this.ErrorCode.HasValue && this.ErrorCode != 0 ? this.ErrorCode : ew.ErrorCode ?? int.MinValue;
                json["code"] = ErrorCode;
                this.Content = json.Root.ToString();
                this._contentBytes = Encoding.UTF8.GetBytes(this.Content);
                return;
            }
        }

        /// <summary>
        /// Forwards the event to OnExceptionHandler and adopts whatever code the handlers leave in
        /// it.
        /// </summary>
        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e)
        {
            OnExceptionHandler?.Invoke(sender, e);
            ErrorCode = e.ErrorCode;
        }

        /// <summary>
        /// Copies the code and headers from another response. When ContentBytes is null, it falls
        /// back to the bytes of Content. It then re-parses through the byte overload, so an empty
        /// byte array leaves Content untouched.
        /// </summary>
        public void FromResponseData(IHttpResponseData data)
        {
            this.ErrorCode = data.ErrorCode;
            this.Headers = data.Headers;
            this.ContentBytes = data.ContentBytes ?? data.Content.ToBytes();
            ResponseFromServer(this.ContentBytes);
        }
        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            this.HttpWrapper = httpWebResponseWrapper;
            var status = (int)httpWebResponseWrapper.StatusCode;
            // A 2xx status counts as success and is stored as 0.
            this.ErrorCode = status >= 200 && status < 300 ? 0 : status;
            this.ContentType = httpWebResponseWrapper.ContentType;
            this.ContentBytes = httpWebResponseWrapper.ContentBytes;
            ResponseFromServer(httpWebResponseWrapper.Content);
        }
    }

    /// <summary>
    /// Runs one request per Send call. The callback and asyncResult fields carry the delegate and
    /// its IAsyncResult from BeginInvoke to EndInvoke.
    /// </summary>
    [ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class HttpRequestSender : IDisposable
    {
        public bool Disposing { get; private set; }
        /// <summary>
        /// The value is kept per thread, so an exception stored by SendingCall is visible only to
        /// code running on the same thread.
        /// </summary>
        [System.ThreadStaticAttribute]
        static Exception _lastException;
        
        public static Exception LastException { get { return _lastException; } set { _lastException = value; } }

        IAsyncResult asyncResult { get; set; } = null;
        object callback { get; set; } = null;

        public HttpRequestSender()
        {
            Logger.Method();
        }

        #region IDisposable
        public void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;
            asyncResult = null;
            callback = null;
            Logger.Result();
        }
        #endregion

        /// <summary>
        /// If the wait form cannot be created, the error is logged and sending continues without
        /// it. The cancellation token comes from the form; without the form it is
        /// CancellationToken.None, and the request can then end only by completion, timeout or
        /// failure. The completion callback closes the form.
        /// </summary>
        public void Send<T>(IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, ref T responseObject) where T : IHttpResponseData
        {
            Forms.WaitFormFactory wait = null;
            try
            {
                wait = new Forms.WaitFormFactory(config);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
            }
            try
            {
                // The delegate is stored as object so the field does not need a type parameter;
                // the type check after the wait casts it back.
                callback = new SenderCallback<T>(SendingCall);
                asyncResult = ((SenderCallback<T>)callback).BeginInvoke(core, config, pozadavek, wait?.tokenSource?.Token ?? System.Threading.CancellationToken.None, ref responseObject, _ =>
                {
                    try
                    {
                        wait?.Close();
                    }
                    catch (Exception e) { Logger.Exception(e, false); }
                },
                null);
                try
                {
                    // A missing WaitForm configuration gives a delay of 0.
                    wait?.ShowDialogDelay(asyncResult, config.WaitForm?.Delay ?? 0);
                }
                catch (Exception e) { Logger.Exception(e, false); }

                // Blocks until SendingCall has finished, even when the form was closed earlier.
                if (asyncResult.AsyncWaitHandle.WaitOne())
                {
                    if (callback is SenderCallback<T> senderCallback)
                        senderCallback.EndInvoke(ref responseObject, asyncResult);
                    else
                        throw new InvalidOperationException($"[valvivex.bradelix]|Neočekávaný typ callbacku: {callback.GetType()}");
                }
            }
            finally
            {
                // Disposed in finally, so the form is removed even if BeginInvoke or EndInvoke
                // throws.
                wait?.Dispose();
            }
        }

        /// <summary>
        /// The ref parameter lets EndInvoke return the responseObject that SendingCall filled in.
        /// </summary>
        private delegate void SenderCallback<T>(IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, System.Threading.CancellationToken token, ref T responseObject) where T : IHttpResponseData;
        
        /// <summary>
        /// Builds, sends and reads one request and records the outcome in responseObject. The audit
        /// record is created before the try block so that finally can enqueue it whatever happens.
        /// </summary>
        public static void SendingCall<T>(IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, System.Threading.CancellationToken token, ref T responseObject) where T : IHttpResponseData
        {
            Logger.Method();
            HttpWebRequest request = null;
            AuditLogMessage auditRecordAsync = new AuditLogMessage(((ICgmserverInvokerExtendedCore6)core).AbsoluteUri, config.ServerID, core.AisUserId);
            try
            {
                token.ThrowIfCancellationRequested();
                TlsConfigurator.NastavTLS();
                // Turning off Expect100Continue makes the body go out without first waiting for a
                // 100 Continue reply.
                ServicePointManager.Expect100Continue = false;             
                request = (HttpWebRequest)WebRequest.Create(((ICgmserverInvokerExtendedCore6)core).AbsoluteUri);
                request.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) =>
                {
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };

                request.Proxy = ProxyProvider.IsProxy();
                request.KeepAlive = false;

                // A later assignment from core.ContentType replaces this value.
                if (core.HttpMethod != valvivex.lib.cgmserver.HttpMethod.GET.ToString())
                    request.ContentType = pozadavek.ContentType;

                request.Accept = core.ResponseAccept;

                // The same millisecond value limits the response and stream reads and writes, and
                // it also serves as the WaitAny limit further down.
                request.Timeout = core.Timeout;
                request.ReadWriteTimeout = core.Timeout;
                request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;

                token.ThrowIfCancellationRequested();
                var authHeader = core.BaseAuthorization;
                if (authHeader.IsNotNullOrEmpty())
                    request.Headers.TryAdd("Authorization", authHeader);

                // Identification headers are sent only when the configuration marks the target as
                // its own server type.
                if (config.IsValvivexServer)
                {
                    request.Headers.TryAdd("X-VALVIVEX-AISURL", core.AisUrl);
                    request.Headers.TryAdd("X-VALVIVEX-AISTYPE", core.AisType);
                    request.Headers.TryAdd("X-VALVIVEX-AISUSERID", core.AisUserId.ToString());
                    request.Headers.TryAdd("X-VALVIVEX-CLIENTID", core.ClientId);
                    request.Headers.TryAdd("X-VALVIVEX-COMPNAME", core.CompName);
                    request.Headers.TryAdd("X-VALVIVEX-G2EXTENDEDINFO", core.G2ExtendedInfo);
                    request.Headers.TryAdd("X-VALVIVEX-CLIENTVER", core.ClientVer);
                    request.Headers.TryAdd("X-VALVIVEX-INVOKE", config.ServerContract.InternalServerId.ToString());
                    request.Headers.TryAdd("X-VALVIVEX-AUD", config.ServerContract.JwtAuthServer);
                }
                // The trace id is generated once and stored on the audit record, so the log entry
                // and the request share it. The correlation id is also taken from the audit
                // record.
                auditRecordAsync.Traceparent = TraceParentGenerator.Generate();
                request.UserAgent = userAgent(core, config);
                request.Headers.TryAdd("traceparent", auditRecordAsync.Traceparent);
                request.Headers.TryAdd("Accept-charset", "utf-8");
                request.Headers.TryAdd("Accept-Language", "cs");
                request.Headers.TryAdd("X-Correlation-Id", auditRecordAsync.CollerationId);
                request.Headers.TryAdd(core.Headers);

                request.ContentType = core.ContentType;
                request.Method = core.HttpMethod;
                // The client certificate is attached only over https. The hash headers prefer the
                // lower-case thumbprint of the core certificate and otherwise use the configured
                // hash.
                if (((ICgmserverInvokerExtendedCore5)core).SslCertificate != null || config.SslCertificate.Hash.IsNotNullOrEmpty())
                {
                    if (request.RequestUri.Scheme == Uri.UriSchemeHttps)
                    {
                        if (((ICgmserverInvokerExtendedCore5)core).SslCertificate != null)
                        {
                            request.ClientCertificates.Add(((ICgmserverInvokerExtendedCore5)core).SslCertificate);
                        }
                        if (config.IsValvivexServer)
                        {
                            request.Headers.TryAdd("X-VALVIVEX-SSL-HASH", ((ICgmserverInvokerExtendedCore5)core).SslCertificate?.Thumbprint.ToLower() ?? config.SslCertificate.Hash.ToLower());
                            request.Headers.TryAdd("X-VALVIVEX-SIGN-HASH", ((ICgmserverInvokerExtendedCore5)core).SslCertificate?.Thumbprint.ToLower() ?? config.SslCertificate.Hash.ToLower());
                        }

                    }
                }
                
                // The audit data first holds the request body. The same record object is enqueued
                // again in finally once its result fields are filled.
                auditRecordAsync.Data = pozadavek.Data != null ? Encoding.UTF8.GetString(pozadavek.Data) : string.Empty;
                if (config.ServerContract?.AuditLogRequired == true)
                    AuditLogProcessor.Enqueue(auditRecordAsync);
                // A GET request sends no body.
                if (core.HttpMethod != HttpMethod.GET.ToString())
                {
                    if (pozadavek.Data?.Length > 0)
                        using (System.IO.Stream stream = request.GetRequestStream())
                            stream.Write(pozadavek.Data, 0, pozadavek.Data.Length);
                    else
                        request.ContentLength = 0; // Mono sends no length for an empty body, and servers answer 411
                }
                token.ThrowIfCancellationRequested();
                Logger.HttpRequest(request, pozadavek.Data);
                token.ThrowIfCancellationRequested();
                // No callback is passed; completion is observed through the returned wait handle.
                var iar = request.BeginGetResponse(null, null);

                // pockám buď na zrušení celé operace nebo na timeout
                WaitHandle[] wait_handles = new WaitHandle[] { token.WaitHandle, iar.AsyncWaitHandle };
                token.ThrowIfCancellationRequested();

                // WaitAny returns index 0 when the token is cancelled, 1 when the response is
                // ready, and WaitTimeout once request.Timeout elapses. For example, a timeout of
                // 30000 ms produces "30" for the {0:ss} placeholder.
                int result = WaitHandle.WaitAny(wait_handles, request.Timeout);
                if (result == WaitHandle.WaitTimeout)
                {
                    request.Abort();
                    var ts = TimeSpan.FromMilliseconds(request.Timeout);
                    throw new TimeoutException(string.Format("Server neodpověděl v nastavením časovém limitu {0:ss} sec.", ts));
                }
                // After the abort, ThrowIfCancellationRequested raises OperationCanceledException,
                // which the general catch below handles.
                if (result == 0)
                {
                    // zruším celý request
                    request.Abort();
                    token.ThrowIfCancellationRequested();
                }
                token.ThrowIfCancellationRequested();
                // For HTTP error statuses this throws a WebException that carries the response,
                // which is handled below.
                using (var response = request.EndGetResponse(iar))
                {
                    token.ThrowIfCancellationRequested();
#pragma warning disable IDE0063 // Use simple 'using' statement
                    try
                    {
                        // Setting WebResponse makes the handler parse the body. The audit record
                        // stores 200 for every response read here.
                        responseObject.WebResponse = response;
                        Logger.HttpResponse(responseObject.HttpWrapper);
                        auditRecordAsync.ResultCode = 200;
                        auditRecordAsync.Data = responseObject.Content;
                    }
                    catch (Exception e)
                    {
                        // Failures while reading or parsing take the writer's code and the XML
                        // text of the exception. ExceptionToResult then embeds that text as the
                        // inner message and keeps the writer's code if it is nonzero.
                        LastException = e;
                        using (var ew = new ExceptionWriterWrapper(e))
                        {
                            responseObject.ErrorCode = ew.ErrorCode;
                            responseObject.Content = ew.ToXml().OuterXml;
                            responseObject.ExceptionToResult(e);
                            auditRecordAsync.ResultCode = responseObject.ErrorCode;
                            auditRecordAsync.Data = responseObject.Content;
                        }
                    }
#pragma warning restore IDE0063 // Use simple 'using' statement
                }
            }
            catch (WebException ex)
            {
                LastException = ex;
                if (ex.Response != null)
                {
                    // The error body is parsed through AssignHttpWebResponseWrapper, so the HTTP
                    // status becomes ErrorCode. Audit data is captured before Content is
                    // overwritten with the raw body text.
                    var httpResponse = new HttpWebResponseWrapper(ex);
                    Logger.HttpResponse(httpResponse);
                    responseObject.AssignHttpWebResponseWrapper(httpResponse);
                    auditRecordAsync.Data = responseObject.Content;
                    auditRecordAsync.ResultCode = (int)httpResponse.StatusCode;
                    responseObject.Content = httpResponse.Content;
                }
                else
                {
                    // No response exists, for example when the connection fails. The code and
                    // content are built from the exception writer.
                    Logger.Exception(ex, false);
                    using (var we = new ExceptionWriterWrapper(ex))
                    {
                        responseObject.ErrorCode = we.ErrorCode.Value;
                        responseObject.Content = we.ToXml()?.OuterXml;
                        responseObject.ExceptionToResult(ex);
                        auditRecordAsync.Data = responseObject.Content;
                        auditRecordAsync.ResultCode = we.ErrorCode.Value;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any other exception, including OperationCanceledException and TimeoutException,
                // aborts the request and builds the result. The audit ResultCode is not set on
                // this path.
                LastException = ex;
                if (request != null)
                    request.Abort();
                using (var we = new ExceptionWriterWrapper(ex))
                {
                    responseObject.ErrorCode = we.ErrorCode;
                    responseObject.Content = we.ToXml()?.OuterXml;
                    responseObject.ExceptionToResult(ex);
                }
            }
            finally
            {
                if (config.ServerContract?.AuditLogRequired == true)
                    AuditLogProcessor.Enqueue(auditRecordAsync);
            }
            if (request != null)
                request = null;
            // The request body is cleared after every call, so the container must be refilled
            // before it can be sent again.
            pozadavek.Data = null;
        }

        /// <summary>
        /// Builds "AisType/version (Test|Prod;vendor)". The version falls back to
        /// ComStarterCore.GetVersion() when AisVersion is null, and a negative InternalServerId
        /// selects "Test".
        /// </summary>
        private static string userAgent(IServerCoreService core, IContractConfig config)
        {
            var userAgent = new StringBuilder();
            userAgent.Append(core.AisType + "/" + (config.AisVersion ?? ComStarterCore.GetVersion()));
            userAgent.Append(" (");
            userAgent.Append(config.ServerContract.InternalServerId < 0 ? "Test" : "Prod");
            userAgent.Append(";");
            userAgent.Append("Example Software s.r.o.");
            userAgent.Append(")");
            return userAgent.ToString();
        }

        /// <summary>
        /// Returns the exception last stored on the calling thread.
        /// </summary>
        internal Exception GetException() => LastException;
    }

    /// <summary>
    /// WebResponse built from a WebException. Its stream carries a JSON body only for one
    /// connection-closed message and is empty otherwise.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class ExceptionWebResponse : WebResponse
    {
        #region Constructor
        public ExceptionWebResponse(WebException e)
        {
            Exception = e;
        }
        #endregion


        #region Properties

        public long ContentLength { get; }

        /// <summary>
        /// Defaults to JSON, matching the body that GetResponseStream produces.
        /// </summary>
        public string ContentType { get; } = "application/json";

        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();

        WebException Exception { get; set; }
        #endregion

        public override System.IO.Stream GetResponseStream()
        {
            // Contains is an ordinal, case-sensitive match, so only messages containing exactly
            // this text yield {"error":"ConnectionClosed","message":...}.
            if (Exception.Message.Contains("Nadřazené připojení bylo uzavřeno"))
            {
                var error = new JObject();
                error.Add("error", "ConnectionClosed");
                error.Add("message", Exception.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(error.Root.ToString()));
            }
            return new System.IO.MemoryStream();
        }
    }


    [ComVisibleAttribute(false)]
    class ProxyProvider
    {
        /// <summary>
        /// A missing or empty "proxy" setting, or the value "0", returns null, which sends requests
        /// without a proxy. Any other value, such as "1", returns the system default proxy.
        /// </summary>
        public static IWebProxy IsProxy()
        {
            string _useSystemProxy = System.Configuration.ConfigurationManager.AppSettings["proxy"];
            if (_useSystemProxy.IsNullOrEmpty() ? false : _useSystemProxy != "0")
            {
                return WebRequest.DefaultWebProxy;
            }
            else
            {
                return null;
            }
        }

    }


    /// <summary>
    /// Politika pre posudzovanie dôveryhodnosti certifikátov. 
    /// </summary>
    ///
    [ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.ComponentModel.Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    internal class ServerCertificatePolicy : IServerCertificatePolicy, IDisposable
    {
        #region Fields

        #region TrustedCertThumbprints
        /// <summary>
        /// Duplicates are allowed. Validate compares entries case-insensitively.
        /// </summary>
        private readonly List<string> TrustedCertThumbprints = new List<string>();
        #endregion
        #endregion


        #region BypassCertificateValidation
        /// <summary>
        ///  Vlastnost BypassCertificateValidation.
        ///  Ak parameter je <i>true</i>, pre serverové certifikáty
        /// je vikonaná úspešná validácia aj keď nie sú uvedené v zozname dôveryhodnosti. Získa hodnoty indikujúcej. 
        /// </summary>
        ///
        ///<value> Hodnoty <see cref="BypassCertificateValidation">BypassCertificateValidation</see> . </value>
        public bool BypassCertificateValidation { get; set; }


        #endregion

        #region IServerCertificatePolicy
        /// <summary>
        ///   Metóda AddTrustedCertThumbprint. 
        ///   Pridá do zoznamu dôveryhodnosti certifikát pod daným otiskom.
        /// </summary>
        ///
        ///<param name="thumbprint"> string thumbprint.</param>
        ///
        ///<exception cref="ArgumentNullException"> throw "thumbprint" je neplatný.</exception>
        public void AddTrustedCertThumbprint(string thumbprint)
        {
            // Both null and empty thumbprints are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(thumbprint))
                throw new ArgumentNullException("thumbprint");
            TrustedCertThumbprints.Add(thumbprint);
        }
        #endregion
        #region LastServerCertificate
        /// <summary>
        /// A copy of the last certificate passed to Validate. It is stored before any trust
        /// decision, so it is available even when the certificate is rejected.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 LastServerCertificate { get; private set; }
        System.Security.Cryptography.X509Certificates.X509Certificate IServerCertificatePolicy.LastServerCertificate => LastServerCertificate;
        #endregion
        /// <summary>
        ///   Metóda Validate. 
        ///
        ///   Validate
        ///
        ///   Overiť dôveryhodnosť certifikátu.
        /// </summary>
        ///
        ///<param name="sender"> sender.</param>
        ///<param name="certificate"> certificate.</param>
        ///<param name="chain"> chain.</param>
        ///<param name="sslPolicyErrors"> sslPolicyErrors.</param>
        internal bool Validate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Order: capture the certificate, then accept everything if bypass is set, then accept
            // a thumbprint match, else accept only when there are no policy errors.
            // GetCertHashString returns the SHA-1 hash as upper-case hex, and a stored lower-case
            // thumbprint still matches it. A null certificate gives null, which never matches
            // because Add rejects empty values.
            var rawCertData = certificate?.GetRawCertData();
            if (rawCertData != null)
                LastServerCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(rawCertData);//ziskam certifikat
            if (BypassCertificateValidation)
                return true;
            var serialNumber = certificate?.GetCertHashString();
            if (TrustedCertThumbprints.Contains(serialNumber, StringComparer.OrdinalIgnoreCase))
                return true;
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// Clearing the list makes Validate rely on bypass or the policy errors alone; the object
        /// stays usable.
        /// </summary>
        public void Dispose()
        {
            TrustedCertThumbprints.Clear();
        }
    }
}
