/*
 * Sends one HTTP request described by a server core, a contract configuration and a request
 * container, and records the outcome in a caller-supplied response object instead of rethrowing
 * failures. Send runs the static SendingCall on a worker thread through a delegate's BeginInvoke
 * while a wait form exists, then blocks until the call ends and takes the ref result back with
 * EndInvoke. SendingCall builds the HttpWebRequest and its headers, writes the body, waits for
 * either the cancellation token or the response, and maps success, HTTP error responses and other
 * exceptions onto the response object. The last caught exception is kept per thread, and an audit
 * record is enqueued when the contract requires one.
 */
using valvivex.bradelix.forms;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using System;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    public class Senders : IDisposable
    {
        /// <summary>
        /// ThreadStatic gives each thread its own value. An exception stored inside SendingCall
        /// belongs to the worker thread that ran it.
        /// </summary>
        [ThreadStatic]
        private static Exception _lastException;
        public static Exception LastException
        {
            get => _lastException;
            set => _lastException = value;
        }

        /// <summary>
        /// Set by the first Dispose call, so any later Dispose returns at once.
        /// </summary>
        public bool Disposing { get; private set; } = false;

        /// <summary>
        /// asyncResult and callback hold the in-flight BeginInvoke call between its start and
        /// EndInvoke. Dispose drops both.
        /// </summary>
        IAsyncResult asyncResult { get; set; }

        Object callback { get; set; }

        public Senders()
        {
            Logger.Method();
        }

        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            Disposing = true;
            asyncResult = null;
            callback = null;
            Logger.Result();
        }

        /// <summary>
        /// Blocks the calling thread until SendingCall finishes. The wait form factory is disposed
        /// only after EndInvoke has copied the result back into responseObject.
        /// </summary>
        public void Send<T>(valvivex.lib.cgmserver.IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, ref T responseObject)
            where T : IResponseData
        {
            using (WaitFormFactory wait = new WaitFormFactory(config))
            {
                // The delegate is also kept in the untyped callback field, so EndInvoke is called
                // on the same delegate instance that started the call, as the asynchronous
                // delegate pattern requires.
                SenderCallback<T> _callback = new SenderCallback<T>(SendingCall);
                callback = _callback;
                // The ref argument given to BeginInvoke comes back only through EndInvoke's ref
                // parameter. The form's token lets the wait form cancel the work, and the
                // completion callback closes the form from the worker thread.
                asyncResult = _callback.BeginInvoke(core, config, pozadavek, wait.tokenSource.Token, ref responseObject, (x) =>
                {
                    wait.Close();
                }, null);
                // The delay comes from config.WaitForm and falls back to 0 when WaitForm is null.
                wait.ShowDialogDelay(asyncResult, config.WaitForm?.Delay ?? 0);
                // WaitOne(-1) waits with no time limit. The type test guards the cast back to the
                // generic delegate before EndInvoke.
                if (asyncResult.AsyncWaitHandle.WaitOne(-1))
                {
                    if (callback is SenderCallback<T> _evaluateCallback)
                    {
                        _evaluateCallback.EndInvoke(ref responseObject, asyncResult);
                    }
                    else
                    {
                        throw new InvalidOperationException("[valvivex.bradelix]|Neočekávaný typ callbacku: " + callback.GetType().ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Catches every exception itself, so callers see the outcome only through responseObject,
        /// LastException and the audit record. After the try block, the request body in pozadavek
        /// is cleared.
        /// </summary>
        public static void SendingCall<T>(valvivex.lib.cgmserver.IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, CancellationToken token, ref T responseObject)
            where T : IResponseData
        {
            Logger.Method();

            HttpWebRequest webrequest = null;
            // Created before the try block so that finally can enqueue it on any path. Its
            // correlation and trace ids are also sent as request headers below.
            var auditLogData = new valvivex.bradelix.Common.ServerClient.Sender.AuditLogMessage(core.AbsoluteUri, config.ServerID, core.AisUserId);
            try
            {
                // Cancellation is checked between stages. The OperationCanceledException it throws
                // ends up in the general catch and becomes an error result.
                token.ThrowIfCancellationRequested();
                // Protocol flags and Expect100Continue are set on the process-wide
                // ServicePointManager on every call, so they also apply to every other request in
                // the process.
                TLS.NastavTLS();

                System.Net.ServicePointManager.Expect100Continue = false;

                webrequest = (HttpWebRequest)WebRequest.Create(core.AbsoluteUri);

                webrequest.Proxy = Proxy.IsProxy();

                // Closes the connection after each response instead of keeping it open for reuse.
                webrequest.KeepAlive = false;

                if (core.HttpMethod != "GET")
                {
                    webrequest.ContentType = pozadavek.ContentType;
                }
                webrequest.Accept = core.ResponseAccept;

                // The same Timeout, in milliseconds, also bounds the WaitAny below.
                webrequest.Timeout = core.Timeout;
                webrequest.ReadWriteTimeout = core.Timeout;
                webrequest.AuthenticationLevel = AuthenticationLevel.MutualAuthRequired;
                token.ThrowIfCancellationRequested();

                var auth = core.BaseAuthorization;
                if (Helpers.Helper.IsNotNullOrEmpty(auth))
                {
                    Helpers.Helper.TryAdd(webrequest.Headers, "Authorization", auth);
                }

                // Identification headers that are sent only when the configuration marks a
                // valvivex server.
                if (config.IsValvivexServer)
                {
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-AISURL", core.AisUrl);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-AISTYPE", core.AisType);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-AISUSERID", core.AisUserId.ToString());


                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-CLIENTID", core.ClientId);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-COMPNAME", core.CompName);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-G2EXTENDEDINFO", core.G2ExtendedInfo);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-CLIENTVER", core.ClientVer);
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-INVOKE", config.ServerID.ToString());
                    Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-AUD", config.ServerContract.JwtAuthServer);

                }

                Helpers.Helper.TryAdd(webrequest.Headers, "Accept-charset", "utf-8");
                Helpers.Helper.TryAdd(webrequest.Headers, "Accept-Language", "cs");

                Helpers.Helper.TryAdd(webrequest.Headers, "X-Correlation-Id", auditLogData.CollerationId);
                Helpers.Helper.TryAdd(webrequest.Headers, "X-Trace-Id", auditLogData.TraceId);


                Helpers.Helper.TryAdd(webrequest.Headers, core.Headers);
                // Replaces the container ContentType set earlier for non-GET methods, so
                // core.ContentType is what gets sent, for GET as well.
                webrequest.ContentType = core.ContentType;

                webrequest.Method = core.HttpMethod;


                // The client certificate and hash headers apply only to https URIs. The hash is
                // core.SslCertificate's thumbprint when a certificate is present, otherwise the
                // configured hash, lowercased in both cases.
                if (core.SslCertificate != null || Helpers.Helper.IsNotNullOrEmpty(config.SslCertificate.Hash))
                {
                    if (webrequest.RequestUri.Scheme == Uri.UriSchemeHttps)
                    {
                        if (core.SslCertificate != null)
                        {
                            webrequest.ClientCertificates.Add(core.SslCertificate);
                        }
                        if (config.IsValvivexServer)
                        {
                            Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-SSL-HASH", core.SslCertificate?.Thumbprint.ToLower() ?? config.SslCertificate.Hash.ToLower());
                            Helpers.Helper.TryAdd(webrequest.Headers, "X-VALVIVEX-SIGN-HASH", core.SslCertificate?.Thumbprint.ToLower() ?? config.SslCertificate.Hash.ToLower());
                        }
                    }
                }
                Helpers.Helper.TryAdd(webrequest.Headers, "X-MANUFACTURER-COMPANY", "Example Vendor Ltd.");
                Helpers.Helper.TryAdd(webrequest.Headers, "X-MANUFACTURER-PRODUCT", core.AisType ?? "");


                // The request body is stored in the audit record as UTF-8 text. Later it is
                // replaced by the response body or the error content.
                auditLogData.Data = pozadavek.Data != null ? System.Text.Encoding.UTF8.GetString(pozadavek.Data) : String.Empty;
                // The same record is enqueued here before the request and again in finally, after
                // the result fields are set.
                if (config.ServerContract?.AuditLogRequired ?? false)
                {
                    Common.ServerClient.Sender.AuditLogProcessor.Enqueue(auditLogData);
                }

                // A body is written only for non-GET methods with non-empty Data. Once
                // GetRequestStream has been called, the request headers can no longer be changed.
                if (core.HttpMethod != valvivex.lib.cgmserver.HttpMethod.GET.ToString())
                {
                    if (pozadavek.Data != null && pozadavek.Data.Length > 0)
                    {
                        using (var stream = webrequest.GetRequestStream())
                        {
                            stream.Write(pozadavek.Data, 0, pozadavek.Data.Length);
                        }
                    }
                }

                token.ThrowIfCancellationRequested();
                Logger.HttpRequest(webrequest, pozadavek.Data);
                token.ThrowIfCancellationRequested();
                // Starts the response asynchronously so that the wait below can be cut short by
                // the cancellation token.
                var webResultTask = webrequest.BeginGetResponse(null, null);

                // WaitAny returns the lowest index among signalled handles. With the token first,
                // a cancellation wins when both are set, and index 1 means only the response has
                // finished.
                WaitHandle[] handles = new WaitHandle[]
                {
                     token.WaitHandle, webResultTask.AsyncWaitHandle // order of handles matters
                };
                token.ThrowIfCancellationRequested();
                // Returns 0 for cancellation, 1 for a response, or WaitHandle.WaitTimeout (258)
                // when Timeout milliseconds pass. For example, with Timeout 30000 and no reply,
                // index is 258.
                int index = WaitHandle.WaitAny(handles, webrequest.Timeout);
                // Any result other than a ready response aborts the request and ends the pending
                // call, discarding the WebException that EndGetResponse throws after Abort.
                if (index != 1)
                {
                    webrequest.Abort();
                    try
                    {
                        webrequest.EndGetResponse(webResultTask).Close();
                    }
                    catch (WebException)
                    {
                    }
                }
                // Of the three results, only 258 exceeds the handle count of 2. A cancellation (0)
                // falls through to the token check below, which throws.
                if (index > handles.Length)
                {
                    var timeout = TimeSpan.FromMilliseconds(webrequest.Timeout);
                    // The ss format prints the seconds part of the TimeSpan, for example 30 for a
                    // 30000 ms timeout.
                    throw new System.TimeoutException(string.Format("Server neodpověděl v nastaveném časovém limitu {0:ss} sec.", timeout));
                }

                token.ThrowIfCancellationRequested();

                // Error HTTP statuses make EndGetResponse throw a WebException that carries the
                // response, which the WebException catch below handles.
                using (WebResponse getresult = webrequest.EndGetResponse(webResultTask))
                {
                    token.ThrowIfCancellationRequested();
                    try
                    {
                        // Setting WebResponse reads the body into responseObject, so Content is
                        // only valid after this line. Any response that did not throw is recorded
                        // as 200 in the audit record.
                        responseObject.WebResponse = getresult;
                        Logger.HttpResponse(responseObject.HttpWrapper);
                        auditLogData.ResultCode = (int)HttpStatusCode.OK; //200
                        auditLogData.Data = responseObject.Content; //musí být až za responseObject.WebResponse = getresult 
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading or logging the response becomes an XML error in
                        // Content instead of leaving the method.
                        LastException = ex;
                        using (ExceptionWriter exw = new ExceptionWriter(ex))
                        {
                            responseObject.ErrorCode = responseObject.ErrorCode;
                            responseObject.Content = exw.ToXml().OuterXml;
                            responseObject.ExceptionToResult(ex);

                            auditLogData.ResultCode = responseObject.ErrorCode;
                            auditLogData.Data = responseObject.Content;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // A WebException with a Response is an HTTP error status. Its body and headers are
                // copied through HttpWebResponseWrapper into responseObject, and the actual status
                // code goes into the audit record.
                LastException = ex;
                if (ex.Response != null)
                {
                    var wrapper = new HttpWebResponseWrapper(ex);
                    Logger.HttpResponse(wrapper);
                    responseObject.AssignHttpWebResponseWrapper(wrapper);

                    auditLogData.Data = responseObject.Content;
                    auditLogData.ResultCode = (int)wrapper.StatusCode.Value;
                }
                else
                {
                    // Without a response, the error code comes from ExceptionWriter and the
                    // exception is logged.
                    Logger.Exception(ex);
                    using (ExceptionWriter exw = new ExceptionWriter(ex))
                    {
                        responseObject.ErrorCode = exw.ErrorCode.Value;
                        responseObject.Content = exw.ToXml()?.OuterXml;
                        responseObject.ExceptionToResult(ex);

                        auditLogData.Data = responseObject.Content;
                        auditLogData.ResultCode = exw.ErrorCode.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including OperationCanceledException and the
                // TimeoutException above, becomes an XML error in Content. The audit record keeps
                // its earlier data and result code.
                LastException = ex;
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    responseObject.ErrorCode = responseObject.ErrorCode;
                    responseObject.Content = exw.ToXml()?.OuterXml;
                    responseObject.ExceptionToResult(ex);
                }
            }
            finally
            {
                // The second enqueue of the same record, now carrying the result code and the
                // response or error data.
                if (config.ServerContract?.AuditLogRequired ?? false)
                {
                    Common.ServerClient.Sender.AuditLogProcessor.Enqueue(auditLogData);
                }
            }
            if (webrequest != null)
            {
                webrequest = null;
            }
            // Clears the request body from the container once the call is over. A second call with
            // the same container sends no body.
            pozadavek.Data = null;
        }


        /// <summary>
        /// Reads the thread-static value, so it returns the exception stored on the calling thread,
        /// not the one stored on the worker thread that ran SendingCall for Send.
        /// </summary>
        internal Exception GetException()
        {
            return LastException;
        }

        /// <summary>
        /// Matches SendingCall's signature so Send can run it through BeginInvoke and EndInvoke,
        /// with the ref parameter returned by EndInvoke.
        /// </summary>
        private delegate void SenderCallback<T>(valvivex.lib.cgmserver.IServerCoreService core, IContractConfig config, IRequestContainer pozadavek, CancellationToken token, ref T responseObject)
                where T : IResponseData;

    }

}
