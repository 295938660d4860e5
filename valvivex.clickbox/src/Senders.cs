/*
 * Sends one HTTP request per Send call and routes its outcome into the request's DataReader. Send
 * runs SendingCall through a delegate's BeginInvoke, blocks until it finishes, then calls
 * EndInvoke and logs any exception it rethrows. SendingCall builds the request from the server and
 * request settings and writes the body for POST and PUT. It then waits for the response, for
 * cancellation of TokenSource's token, or for the request timeout, whichever comes first. Failures
 * are logged and handed to DataReader.ExceptionToResult rather than returned.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Threading;
using valvivex.clickbox.logger;


namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Senders : IDisposable
    {
        /// <summary>
        /// Matches SendingCall's signature so it can run asynchronously through BeginInvoke and
        /// EndInvoke.
        /// </summary>
        private delegate void SenderCallback(ValvivexServerSettings serverSettings, RequestSettings requestSettings, CancellationToken token);
        [ThreadStatic]
        private IAsyncResult _asyncResult;
        /// <summary>
        /// Keeps the BeginInvoke handle between starting the call and EndInvoke; Dispose clears it.
        /// </summary>
        private IAsyncResult asyncResult
        {
            get { return _asyncResult; }
            set { _asyncResult = value; }
        }

        [ThreadStatic]
        private Object _callback;
        /// <summary>
        /// Stored as object and cast back in Send; any value other than a SenderCallback there
        /// raises InvalidOperationException.
        /// </summary>
        private Object callback
        {
            get { return _callback; }
            set { _callback = value; }
        }

        [ThreadStatic]
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        /// <summary>
        /// Its token is passed to every SendingCall. Cancelling it stops a send at its next check
        /// or wakes the response wait early.
        /// </summary>
        public CancellationTokenSource TokenSource
        {
            get { return _tokenSource; }
            internal set { _tokenSource = value; }
        }

        /// <summary>
        /// Blocks the caller until the whole request and response handling in SendingCall has
        /// finished.
        /// </summary>
        public void Send(ValvivexServerSettings serverSettings, RequestSettings requestSetting)
        {
            var senderCallback = new SenderCallback(SendingCall);

            callback = senderCallback;

            asyncResult = senderCallback.BeginInvoke(serverSettings, requestSetting, TokenSource.Token, null, null);

            // With Timeout.Infinite, WaitOne returns only once the delegate completes. Any time
            // limit comes from the request timeout inside SendingCall.
            if (asyncResult.AsyncWaitHandle.WaitOne(Timeout.Infinite))
            {
                var theCallDelagate = callback as SenderCallback;
                if (theCallDelagate != null)
                    try
                    {
                        // EndInvoke rethrows any exception that escaped SendingCall. Here that
                        // exception is only logged, so Send returns normally.
                        theCallDelagate.EndInvoke(asyncResult);
                        asyncResult.AsyncWaitHandle.Close();
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex, false);
                    }
                else
                    throw new InvalidOperationException(@"[valvivex.clickbox]|Neocekavany typ callbecku: " + callback.GetType());
            }
        }

        /// <summary>
        /// Static, so it needs no instance state. Every failure is reported through
        /// requestSettings.DataReader instead of being thrown.
        /// </summary>
        public static void SendingCall(ValvivexServerSettings serverSettings, RequestSettings requestSettings, CancellationToken token)
        {
            logger.Logger.Method();

            WebRequest request = null;
            try
            {
                token.ThrowIfCancellationRequested();

                // The protocol flags are only ORed in, never cleared. ServicePointManager is
                // process-wide, so a version enabled here also stays on for later requests. Tls12
                // is loaded with true as its default value; Tls11 and Tls13 use false.
                if (Helpers.ConfigurationHelper.LoadBool("Tls11", false))
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;

                if (Helpers.ConfigurationHelper.LoadBool("Tls12", true))
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

                if (Helpers.ConfigurationHelper.LoadBool("Tls13", false))
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;

                // serverSettings.Url is a format string filled with ApiMethod. For example, a Url
                // ending in api/{0} with ApiMethod "orders" becomes api/orders.
                request = WebRequest.Create(String.Format(serverSettings.Url, requestSettings.ApiMethod));

                ((HttpWebRequest)request).ServerCertificateValidationCallback = serverSettings.ServerCertPolicy.Validate;
                ((HttpWebRequest)request).Proxy = ProxyHelper.IsProxy(request);
                ((HttpWebRequest)request).KeepAlive = false;

                token.ThrowIfCancellationRequested();
                // The same server id and API method values are sent twice: under the X-VALVIVEX
                // names and under the plain Invoke and ApiMethod names.
                request.Headers.Add("Authorization", serverSettings.Credentials);
                request.Headers.Add("X-VALVIVEX-AISURL", ComStarter.Core.AisUrl);
                request.Headers.Add("X-VALVIVEX-AISTYPE", ComStarter.Core.AisType);
                request.Headers.Add("X-VALVIVEX-AISUSERID", ComStarter.Core.AisUserId.ToString());
                request.Headers.Add("X-VALVIVEX-CLIENTID", ComStarter.Core.ClientId);
                request.Headers.Add("X-VALVIVEX-COMPNAME", Tools.Helper.RemoveDiacritics(ComStarter.Core.CompName).Replace("?", ""));
                request.Headers.Add("X-VALVIVEX-G2EXTENDEDINFO", ComStarter.Core.G2ExtendedInfo);
                request.Headers.Add("X-VALVIVEX-CLIENTVER", ComStarter.Core.ClientVer);
                request.Headers.Add("X-VALVIVEX-INVOKE", serverSettings.ServerId.ToString());
                request.Headers.Add("X-VALVIVEX-APIMETHOD", requestSettings.ApiMethod);
                request.Headers.Add("Invoke", serverSettings.ServerId.ToString());
                request.Headers.Add("ApiMethod", requestSettings.ApiMethod);

                // Extra headers come from the DataWriter. WebHeaderCollection.Add throws for
                // restricted headers, and that exception lands in the first catch.
                foreach (var header in requestSettings.DataWriter.Headers)
                    request.Headers.Add(header.Key, header.Value);

                // The same Timeout value also limits the response wait below, because
                // HttpWebRequest does not apply Timeout to BeginGetResponse.
                request.Timeout = serverSettings.Timeout;
                request.Headers.Add("Accept-charset", "utf-8");
                request.AuthenticationLevel = AuthenticationLevel.MutualAuthRequired;
                request.ContentType = requestSettings.DataWriter.ContentType;
                ((HttpWebRequest)request).Accept = requestSettings.DataReader.Accept;
                request.Method = requestSettings.RequestMethod.ToString();
                
                // ContentLength is set even when it is zero, but the request stream is opened only
                // for a non-empty body.
                if (requestSettings.RequestMethod == RequestMethod.POST || requestSettings.RequestMethod == RequestMethod.PUT)
                {
                    request.ContentLength = requestSettings.DataWriter.Data.Length;

                    if (request.ContentLength > 0)
                    {
                        using (System.IO.Stream str = ((HttpWebRequest)request).GetRequestStream())
                        {
                            str.Write(requestSettings.DataWriter.Data, 0, requestSettings.DataWriter.Data.Length);
                        }
                    }
                }

                token.ThrowIfCancellationRequested();
                // When WriteDataLog is false, the UTF-8 bytes of DataInLog are logged in place of
                // the real body.
                logger.Logger.HttpRequest(request, requestSettings.DataWriter.WriteDataLog ? requestSettings.DataWriter.Data : Encoding.UTF8.GetBytes(requestSettings.DataWriter.DataInLog));
            }
            catch (Exception ex)
            {
                // A failure while building or writing the request ends the method, so no response
                // is awaited.
                logger.Logger.Exception(ex, false);
                requestSettings.DataReader.ExceptionToResult(ex);
                return;
            }

            try
            {
                var resultAsyncResult = request.BeginGetResponse(null, null);

                // WaitAny returns 0 for cancellation, 1 for a completed response, or WaitTimeout
                // after request.Timeout ms. Index 0 falls into the else branch, where
                // ThrowIfCancellationRequested raises OperationCanceledException for the generic
                // catch.
                int response = WaitHandle.WaitAny(new[] { token.WaitHandle, resultAsyncResult.AsyncWaitHandle }, ((HttpWebRequest)request).Timeout, true);

                if (response == WaitHandle.WaitTimeout)
                {
                    // Abort stops the pending request. The timeout is then reported as a
                    // WebException with status Timeout.
                    request.Abort();
                    var exception = new WebException(string.Format("Vypršel časový limit ({0} ms) pro komunikaci.", request.Timeout), WebExceptionStatus.Timeout);
                    logger.Logger.Exception(exception, false);
                    requestSettings.DataReader.ExceptionToResult(exception);

                }
                else
                {
                    token.ThrowIfCancellationRequested();
                    using (WebResponse webResponse = request.EndGetResponse(resultAsyncResult))
                    {
                        token.ThrowIfCancellationRequested();
                        try
                        {
                                // The response is closed in finally right after this assignment,
                                // so the reader must take what it needs during the assignment
                                // itself.
                                requestSettings.DataReader.webResponse = webResponse;
                        }
                        catch (Exception ex)
                        {
                            logger.Logger.Exception(ex, false);
                            requestSettings.DataReader.ExceptionToResult(ex);
                        }
                        finally
                        {
                            webResponse.Close();
                            webResponse.Dispose();
                        }

                    }
                }
            }
            catch (WebException ex)
            {
                // EndGetResponse also throws WebException for HTTP error statuses.
                // WebExceptionWriter passes that error content to the reader and sets
                // requestSettings.ErrorCode.
                logger.Logger.Result(new[] { new LoggerParams("ExceptionType", "Sender.WebException") });
                using (var contentGetter = new WebExceptionWriter(ex, requestSettings.ApiMethod))
                {
                    contentGetter.WriteHeaderToLog();
                    requestSettings.DataReader.ExceptionToResult(contentGetter);
                    requestSettings.ErrorCode = contentGetter.ErrorCode;
                }
                logger.Logger.Exception(ex, false);
            }
            catch (Exception ex)
            {
                logger.Logger.Result(new[] { new LoggerParams("ExceptionType", "Sender.Exception") });
                logger.Logger.Exception(ex, false);
                requestSettings.DataReader.ExceptionToResult(ex);
            }
        }
        /// <summary>
        /// Clears only the stored handle and delegate; TokenSource is left as it is.
        /// </summary>
        public void Dispose()
        {
            logger.Logger.Method();
            asyncResult = null;
            callback = null;
        }
    }
}
