/*
 * Sends one HTTP request to the configured server while a delayed wait dialog is available to the
 * user. Send starts SendingCall on a pool thread through the delegate's BeginInvoke, shows the
 * dialog after a delay and then blocks until the worker ends, taking the filled response object
 * from EndInvoke. SendingCall builds an HttpWebRequest from ServerSettings and RequestSettings,
 * adds credentials, headers and an optional client certificate, and writes the body. It then waits
 * for either the response or cancellation and hands the WebResponse to the response object, which
 * parses it. Most errors are stored in the response object and RequestSettings.ErrorCode rather
 * than thrown.
 */
using valvivex.isin.logger;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace valvivex.isin
{
    /// <summary>
    /// Objekt zajišťuje komunikaci a exekuci dat na server ISINu
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None), Description("Vlastní komunikační objekt pro komunikaci s webovymi službami"), Guid("67B3B491-06BA-463F-BDB8-81F749F4EF2F")]
    public class Senders : IDisposable
    {
        /// <summary>
        /// ThreadStatic gives each thread its own value; SendingCall, started through BeginInvoke,
        /// runs on a pool thread, so only code on that same thread sees what it stores.
        /// </summary>
        [ThreadStatic] private static Exception _lastException;
        public static Exception LastException
        {
            get => _lastException;
            // Every non-null assignment is also logged, with WebException routed to its dedicated
            // logger so HTTP details are recorded.
            set
            {
                _lastException = value;
                if (value != null)
                {
                    if (value is WebException web)
                        Logger.WebException(web, false);
                    else
                        Logger.Exception(value, false);
                }
            }
        }

        public bool Disposing { get; private set; }
        /// <summary>
        /// Holds the running call between BeginInvoke and EndInvoke; Dispose drops both references.
        /// </summary>
        private IAsyncResult asyncResult { get; set; }
        private object callback { get; set; }

        /// <summary>
        /// Zabezpečuje komunikaci na servery ISINu 
        /// </summary> 
        public Senders()
        {
            Logger.Method();
        }

        /// <summary>
        /// Dealokace komunikacniho objektu
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            asyncResult = null;
            callback = null;

            Logger.Result();
        }

        /// <summary>
        /// Vykona komunikaci se serverem
        /// </summary>
        /// <param name="serverSettings">Aktualni nastaveni odchazejiciho requestu</param>
        /// <param name="requestSetting">Parametry a data pro request-</param>
        /// <param name="responseObject">Obdrzeny response z webove sluzby</param>

        public void Send<T>(IServerSettings serverSettings, RequestSettings requestSetting, out T responseObject)
               where T : IResponseObject, new()
        {

            // The wait form's token source supplies the cancellation token, so cancelling it stops
            // the worker at its next ThrowIfCancellationRequested check or aborts the pending
            // request.
            using (WaitFormFactory wait = new WaitFormFactory(serverSettings, requestSetting.Owner))
            {
                SenderCallback<T> worker = SendingCall;
                callback = worker;
                // The completion callback closes the wait dialog; the real response object is
                // taken from EndInvoke after the wait below.
                asyncResult = worker.BeginInvoke(serverSettings, requestSetting, wait.tokenSource.Token, out responseObject, callback =>
                {
                    wait.Close();
                }, null);

                // The delay comes from RequestSettings: 2500 ms unless the request XML supplies a
                // number in waitForm/delayMilisec.
                wait.ShowDialogDelay(asyncResult, requestSetting.WaitFormDelayMilisec);
                Logger.Info(new LoggerParams("timeout", "-1"));
                // A timeout of -1 waits without limit, so the else branch that returns an empty
                // response only runs if the wait reports failure.
                if (asyncResult.AsyncWaitHandle.WaitOne(-1))
                {

                    SenderCallback<T> asyncResultInvoked = callback as SenderCallback<T>;
                    if (null != asyncResultInvoked)
                    {
                        // EndInvoke rethrows any exception that escaped SendingCall, so exceptions
                        // rethrown by the filtered catch surface here on the caller's thread.
                        asyncResultInvoked.EndInvoke(out responseObject, asyncResult);
                    }
                    else
                        throw new InvalidOperationException("[valvivex.isin]|Neočekávaný typ callbacku: " + callback.GetType().ToString());
                }
                else
                    responseObject = new T();
            }
        }

        /// <summary>
        /// Signature matches SendingCall so the method can be wrapped and run asynchronously with
        /// an out parameter.
        /// </summary>
        private delegate void SenderCallback<T>(IServerSettings serverSettings, RequestSettings requestSettings, CancellationToken token, out T responseObject)
            where T : IResponseObject, new();
        /// <summary>
        /// Vyvolání async call of functions
        /// </summary>
        /// <param name="serverSettings">Nastaveni serveru</param>
        /// <param name="requestSettings">Parametry a data pro request</param>
        /// <param name="responseObject">Vystupní response objekt z webove služby</param>
        public static void SendingCall<T>(IServerSettings serverSettings, RequestSettings requestSettings, CancellationToken token, out T responseObject)
            where T : IResponseObject, new()
        {
            // Created first so every catch block below has an object to record the error in.
            responseObject = new T();

            Logger.Method();

            byte[] post;
            HttpWebRequest webRequest = null;
            try
            {
                token.ThrowIfCancellationRequested();
                _Common.Senders.TLS.NastavTLS();

                // This is a process-wide ServicePointManager setting, so POST bodies are sent at
                // once without waiting for a 100-Continue reply on any request.
                ServicePointManager.Expect100Continue = false;
                post = requestSettings.GetData();
                webRequest = (HttpWebRequest)WebRequest.Create(requestSettings.GetUrl(serverSettings));

                webRequest.ServerCertificateValidationCallback = serverSettings.ServerCertificateValidation;

                webRequest.Proxy = Proxy.IsProxy(webRequest);
                webRequest.KeepAlive = false;
                // Accept follows the response type, e.g. application/pdf when T is ResponsePdf and
                // text/plain for ResponsePlainText.
                webRequest.Accept = responseObject.ContentType;

                // RequestTimeout works in whole seconds: a default of 60000 gives 60 s → 60000 ms,
                // while a request XML timeout of 30 gives 30000 ms; the same value limits stream
                // reads and writes.
                webRequest.Timeout = requestSettings.RequestTimeout(serverSettings.TimeOut);
                webRequest.ReadWriteTimeout = requestSettings.RequestTimeout(serverSettings.TimeOut);


                token.ThrowIfCancellationRequested();

                // Only servers 3 and -3 get Basic authentication and the client identification
                // headers; e.g. user "u" and password "p" encode "u:p" as ISO-8859-1 bytes before
                // Base64.
                if (serverSettings.ServerID == -3 || serverSettings.ServerID == 3)
                {
                    string authInfo = "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(serverSettings.Uzivatel + ":" + serverSettings.Heslo));
                    webRequest.Headers.Add("Authorization", authInfo);

                    webRequest.Headers.Add("X-VALVIVEX-AISURL", ComMainStarter.Core.AisUrl);
                    webRequest.Headers.Add("X-VALVIVEX-AISTYPE", ComMainStarter.Core.AisType);
                    webRequest.Headers.Add("X-VALVIVEX-AISUSERID", ComMainStarter.Core.AisUserId.ToString());
                    webRequest.Headers.Add("X-VALVIVEX-CLIENTID", ComMainStarter.Core.ClientId);
                    webRequest.Headers.Add("X-VALVIVEX-COMPNAME", ComMainStarter.Core.CompName);
                    webRequest.Headers.Add("X-VALVIVEX-G2EXTENDEDINFO", ComMainStarter.Core.G2ExtendedInfo);
                    webRequest.Headers.Add("X-VALVIVEX-CLIENTVER", ComMainStarter.Core.ClientVer);
                    webRequest.Headers.Add("X-VALVIVEX-INVOKE", serverSettings.ServerID.ToString());
                    webRequest.Headers.Add("X-VALVIVEX-APIMETHOD", requestSettings.ApiMethod);
                    webRequest.Headers.Add("Invoke", serverSettings.ServerID.ToString());
                    webRequest.Headers.Add("ApiMethod", requestSettings.ApiMethod);

                    // The indexer sets or replaces the header rather than adding a duplicate.
                    if (serverSettings.UseSslCertificate)
                        webRequest.Headers["SSLCertificate"] = serverSettings.SslClientCertificate.HashString;
                }
                // The API key header applies to every server ID, not only 3 and -3.
                if (serverSettings.UseApiKey)
                    webRequest.Headers.Add(serverSettings.ApiKeyHeaderName, serverSettings.ApiKey);

                webRequest.Headers.Add("Accept-charset", "utf-8");
                webRequest.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;

                webRequest.ContentType = requestSettings.ContentType;
                webRequest.Method = requestSettings.RequestMethod.ToString();

                // Client certificates are attached only over https; SslCertificateFaktory throws
                // for servers 1 and -1 when none is found, and for other servers returns null so
                // the request goes without one.
                if (webRequest.RequestUri.Scheme == Uri.UriSchemeHttps && serverSettings.UseSslCertificate)
                {
                    X509Certificate cert = new SslCertificateFaktory(serverSettings, webRequest).AppendSslCertificate();
                    if (null != cert)
                    {
                        webRequest.ClientCertificates.Add(cert);
                        webRequest.Headers.Add("X-VALVIVEX-SSL-HASH", cert.GetCertHashString());
                    }
                }

                // GET requests and empty payloads send no body; ContentLength must be set before
                // GetRequestStream opens the stream.
                if (requestSettings.RequestMethod != RequestMethod.GET && post.Length > 0)
                {
                    webRequest.ContentLength = post.Length;
                    using (Stream stream = webRequest.GetRequestStream())
                        stream.Write(post, 0, post.Length);
                }

                token.ThrowIfCancellationRequested();

                Logger.HttpRequest(webRequest, post);

                token.ThrowIfCancellationRequested();


                // The response is requested asynchronously so that cancellation and the response
                // can be waited for together.
                IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

                // Order matters: index 0 means cancellation, index 1 means the response arrived.
                WaitHandle[] waits = new WaitHandle[] { token.WaitHandle, asyncResult.AsyncWaitHandle };
                if (token.IsCancellationRequested)
                    webRequest.Abort();
                token.ThrowIfCancellationRequested();
                // WaitAny returns 0 or 1 for a signalled handle, or WaitHandle.WaitTimeout (258)
                // when the request timeout elapses; anything but a clean response aborts the
                // request.
                int waitIndex = WaitHandle.WaitAny(waits, webRequest.Timeout);
                if (waitIndex != 1 || token.IsCancellationRequested)
                    webRequest.Abort();
                // Only the timeout value exceeds the array length here; e.g. a 30000 ms timeout
                // reports "30 sec", while 90000 ms reports "01:30 min".
                if (waitIndex > waits.Length)
                {
                    var wTime = TimeSpan.FromMilliseconds(webRequest.Timeout);
                    if (webRequest.Timeout < 60000)
                        throw new TimeoutException($"Server neodpověděl v nastaveném časovém limitu {wTime:ss} sec.");
                    else
                        throw new TimeoutException($"Server neodpověděl v nastaveném časovém limitu {wTime:mm\\:ss} min.");
                }



                token.ThrowIfCancellationRequested();

                // After an abort, EndGetResponse throws a WebException, which the WebException
                // catch below turns into error data.
                using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
                {
                    token.ThrowIfCancellationRequested();
                    try
                    {
                        // The setter reads and parses the body; its failures are recorded in the
                        // response object so the caller still receives a result with ErrorCode
                        // set.
                        responseObject.webResponse = webResponse;
                    }
                    catch (Exception ex)
                    {
                        LastException = ex;
                        responseObject.ExceptionToResult(ex);
                        requestSettings.ErrorCode = responseObject.ErrorCode;
                    }
                    finally
                    {
                        webResponse.Close();
                        webResponse.Dispose();
                    }
                }
            }
            catch (WebException webEx)
            {
                // HTTP error statuses arrive here too; the writer extracts the server's error
                // text, which is copied into RequestSettings.OriginalContent along with the error
                // code.
                LastException = webEx;
                using (WebExceptionWriter writer = new WebExceptionWriter(webEx, requestSettings.ApiMethod))
                {
                    writer.WriteHeaderToLog();
                    responseObject.ExceptionToResult(writer);
                    requestSettings.ErrorCode = writer.ErrorCode;
                    requestSettings.OriginalContent = writer.WebResponseText;
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                LastException = ex;
                throw;
            }
            catch (Exception ex)
            {
                LastException = ex;

                responseObject.ExceptionToResult(ex);
                requestSettings.ErrorCode = responseObject.ErrorCode;
            }
            if (null != webRequest)
                webRequest = null;
            post = null;
        }


        /// <summary>
        /// Returns the exception recorded on the calling thread only, because the backing field is
        /// per thread.
        /// </summary>
        internal Exception GetException()
        {
            return LastException;

        }


    }
}
