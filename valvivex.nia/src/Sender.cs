/*
 * Sends one HTTP request described by an IServerRequest and keeps the outcome as a SenderResponse.
 * Send runs the static SendingCall through a delegate's BeginInvoke and waits for it with no time
 * limit, so callers see a blocking call. It then calls EndInvoke and copies request.Response into
 * Response. SendingCall builds the HttpWebRequest, adds identity headers for server ids 3 and -3,
 * attaches a client certificate for https, and writes the body for POST and PUT. It then waits up
 * to request.Timeout for the reply. Its handled failures become request.Response instead of
 * exceptions, so status codes carry errors back to the caller.
 */
using valvivex.nia.extended;
using valvivex.nia.logger;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace valvivex.nia
{
    [ComVisible(false)]
    internal class Sender : IDisposable
    {
        /// <summary>
        /// Same signature as SendingCall, so that method can run through BeginInvoke and be
        /// finished with EndInvoke.
        /// </summary>
        private delegate void SenderCallback(CancellationToken token, IServerRequest request);

        /// <summary>
        /// Set only after EndInvoke returns without throwing; if SendingCall escapes with an
        /// exception, the earlier value is kept.
        /// </summary>
        public SenderResponse Response
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the running invocation between BeginInvoke and EndInvoke; EndInvoke must get this
        /// same object.
        /// </summary>
        private IAsyncResult asyncResult
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as object and cast back to SenderCallback before EndInvoke.
        /// </summary>
        private object callback
        {
            get;
            set;
        }

        /// <summary>
        /// Only drops references; it does not stop a SendingCall that is still running.
        /// </summary>
        public void Dispose()
        {
            Logger.Method();
            asyncResult = null;
            callback = null;
        }

        public void Send(IServerRequest requestSetting)
        {
            Logger.Method();
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            SenderCallback senderCallback = SendingCall;
            callback = senderCallback;
            // Runs SendingCall on a thread-pool thread with no completion callback and no state
            // object.
            asyncResult = senderCallback.BeginInvoke(tokenSource.Token, requestSetting, null, null);

            // An infinite WaitOne returns only once SendingCall has finished, and then returns
            // true, so the branch below runs after each completed call.
            if (asyncResult.AsyncWaitHandle.WaitOne(Timeout.Infinite))
            {
                SenderCallback senderInvoke = callback as SenderCallback;
                if (senderInvoke != null)
                {
                    try
                    {
                        // EndInvoke rethrows any exception that left SendingCall; it is logged
                        // here and not passed on.
                        senderInvoke.EndInvoke(asyncResult);
                        // SendingCall reports through request.Response, so the result is copied
                        // from the request object.
                        Response = requestSetting.Response;
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e, false);
                    }
                }
                else
                {
                    // Unlike EndInvoke failures, this case is logged and then thrown to the
                    // caller.
                    InvalidOperationException ex;
                    ex = new InvalidOperationException("[valvivex.nia]|Neocekavany typ callbecku: " + callback.GetType().ToString());
                    Logger.Exception(ex, false);
                    throw ex;
                }
            }
            Logger.Result();
        }

        /// <summary>
        /// Each check of the token stops work before the next network step; the
        /// OperationCanceledException it throws lands in the general catch and gives status -1.
        /// </summary>
        public static void SendingCall(CancellationToken token, IServerRequest request)
        {
            Logger.Method();
            HttpWebRequest _httpWebRequest = null;
            try
            {
                token.ThrowIfCancellationRequested();
                // Adds TLS 1.1 and 1.2 with |= so protocols already enabled stay on;
                // ServicePointManager is process-wide, so later requests also get them.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                }
                // Plain concatenation: a Url ending in "/" plus ApiMethod "status" gives
                // ".../nia/ext/v1/status".
                _httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(request.Url + request.ApiMethod);
                _httpWebRequest.Proxy = ProxyHelper.IsProxy(_httpWebRequest);
                token.ThrowIfCancellationRequested();
                // Only these two server ids get the client identity headers and the Basic
                // authorization.
                if (request.ServerId == 3 || request.ServerId == -3)
                {
                    // The core the host's Init built, with its login, client id and version; it
                    // stays with ComStarter, so it is not disposed here.
                    ModulCore core = ComStarter.Core;
                    {
                        _httpWebRequest.Headers.Add("Authorization", "Basic " + request.ValvivexAuthorization);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-AISURL", core.AisUrl);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-AISTYPE", core.AisType);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-AISUSERID", core.AisUserId.ToString());
                        _httpWebRequest.Headers.Add("X-VALVIVEX-CLIENTID", core.ClientId);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-COMPNAME", core.CompName);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-G2EXTENDEDINFO", core.G2ExtendedInfo);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-CLIENTVER", core.ClientVer);
                        _httpWebRequest.Headers.Add("X-VALVIVEX-INVOKE", request.ServerId.ToString());
                        _httpWebRequest.Headers.Add("X-VALVIVEX-SSLHASH", request.Certificate.HashString);
                        // Server id and method path are sent again under the plain "Invoke" and
                        // "ApiMethod" names.
                        _httpWebRequest.Headers.Add("Invoke", request.ServerId.ToString());
                        _httpWebRequest.Headers.Add("ApiMethod", request.ApiMethod);
                        if (!request.Token.IsNullOrEmpty())
                        {
                            _httpWebRequest.Headers.Add("X-VALVIVEX-TOKEN", request.Token);
                        }
                        _httpWebRequest.ContentType = "*/*";
                        // These settings live on the ServicePoint shared by every request to the
                        // same host, not only on this request.
                        _httpWebRequest.ServicePoint.Expect100Continue = false;
                        _httpWebRequest.ServicePoint.ConnectionLimit = Int32.MaxValue;
                        _httpWebRequest.ServicePoint.UseNagleAlgorithm = false;
                    }
                }

                // Milliseconds. The asynchronous BeginGetResponse below does not obey this
                // property, so the same value also bounds the explicit wait.
                _httpWebRequest.Timeout = request.Timeout;
                _httpWebRequest.ContentType = "*/*";
                _httpWebRequest.Headers.Add("Accept-charset", "utf-8");
                if (!request.Token.IsNullOrEmpty())
                {
                    _httpWebRequest.Headers.Add("Authorization", "Bearer " + request.Token);
                }
                _httpWebRequest.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;
                if (request.DataWriter != null)
                {
                    _httpWebRequest.ContentType = request.DataWriter.ContentType;
                }
                _httpWebRequest.Accept = "*/*";

                // The enum name becomes the HTTP verb, e.g. RequestMethod.GET gives "GET".
                _httpWebRequest.Method = request.RequestMethod.ToString();
                // Client certificates are used only for https; an http URL skips this whole block.
                if (_httpWebRequest.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    if (request.Certificate == null)
                    {
                        throw new ApplicationException("Není vybrán certifikát pro navázání SSL spojení.");
                    }

                    CertStore store = new CertStore();
                    System.Security.Cryptography.X509Certificates.X509Certificate2 cert = store.GetCertificateFromStore(request.Certificate);

                    // If the store has no match, only servers 3 and -3 fail; others go on without
                    // a client certificate.
                    if (cert != null)
                    {
                        _httpWebRequest.ClientCertificates.Add(cert);
                    }
                    else if (request.ServerId == 3 || request.ServerId == -3)
                    {
                        // Names the certificate by hash when one is set, otherwise by issuer and
                        // serial number.
                        throw new ApplicationException("Nebyl nalezen SSL certifikát" + (string.IsNullOrEmpty(request.Certificate.HashString) ? " / " + request.Certificate.Issuer + " / " + request.Certificate.SerialNumber : ", hash: " + request.Certificate.HashString) + ".");
                    }
                }

                if (request.RequestMethod == RequestMethod.POST || request.RequestMethod == RequestMethod.PUT)
                {
                    // DataWriter is read without a null check here, so POST and PUT need one; a
                    // zero length sends no body.
                    _httpWebRequest.ContentLength = request.DataWriter.Data.LongLength;
                    if (_httpWebRequest.ContentLength > 0)
                    {
                        using (Stream postStream = _httpWebRequest.GetRequestStream())
                        {
                            postStream.Write(request.DataWriter.Data, 0, request.DataWriter.Data.Length);
                        }
                    }
                }

                token.ThrowIfCancellationRequested();

                byte[] requestBody = new byte[0];

                // The returned time is passed to HttpResponseData with the reply.
                DateTime timeRequest = Logger.HttpRequest(_httpWebRequest, requestBody);

                IAsyncResult asyncResult = _httpWebRequest.BeginGetResponse(null, null);

                // Returns on timeout too; the request is then aborted so EndGetResponse below
                // ends with a WebException.
                if (WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, asyncResult.AsyncWaitHandle }, _httpWebRequest.Timeout) == WaitHandle.WaitTimeout)
                {
                    _httpWebRequest.Abort();
                }

                // Also fires when the token, not the response, ended the wait.
                token.ThrowIfCancellationRequested();

                // EndGetResponse throws WebException for HTTP error statuses, so 4xx and 5xx
                // replies reach the WebException catch, not this block.
                using (HttpWebResponse response = (HttpWebResponse)_httpWebRequest.EndGetResponse(asyncResult))
                {
                    token.ThrowIfCancellationRequested();
                    try
                    {
                        ResponseData responseData = Logger.HttpResponseData(response, timeRequest);

                        request.Response = new SenderResponse(responseData.ResponseCode.Value, responseData.ResponseBody);
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e, false);
                        // If reading or logging the reply fails, the HTTP status is kept and the
                        // exception XML becomes the message.
                        request.Response = new SenderResponse((int)response.StatusCode, ExceptionBuilder.ToXml(e).ToString());
                    }
                    finally
                    {
                        response.Close();
                        response.Dispose();
                    }
                }
            }
            catch (WebException e)
            {
                Logger.Info("Sender.WebException", new LoggerParams[] { });
                // Timeouts, aborts, connection failures and HTTP error statuses end here. The
                // status comes from the writer's ErrorCode, and the message is the server's JSON
                // body when present, else the writer as XML.
                using (WebExceptionWriter response = new WebExceptionWriter(e, request.ApiMethod))
                {
                    if (response.WebResponseJson != null)
                    {
                        var json = response.WebResponseJson.ToString();

                        _ = APIResponse.FromJson(json).popisChyby;
                    }

                    response.WriteHeaderToLog();
                    request.Response = new SenderResponse(response.ErrorCode, response.WebResponseJson?.ToString() ?? ExceptionBuilder.ToXml(response).ToString());
                    request.ErrorCode = response.ErrorCode;
                }
                Logger.Exception(e, false);
            }
            catch (Exception e)
            {
                // Covers cancellation and missing-certificate errors; -1 marks a failure with no
                // HTTP status.
                Logger.Exception(e, false);
                request.Response = new SenderResponse(-1, ExceptionBuilder.ToXml(e).ToString());
            }
            finally
            {
                if (_httpWebRequest != null)
                {
                    _httpWebRequest = null;
                }
            }
            Logger.Result();
        }
    }
}
