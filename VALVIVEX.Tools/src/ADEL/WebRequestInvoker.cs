using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Event informující o tom, že byla přijata odpověď serveru a její stream je k dispozici
    /// </summary>
    public class EventAfterResponse : EventArgs
    {
        /// <summary>
        /// The stream may already have been consumed by the invoker by the time a handler reads it,
        /// because handlers run on a separate task.
        /// </summary>
        public EventAfterResponse(Stream stream) {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }

    /// <summary>
    /// Funkcionalita rozhraní
    /// </summary>
    internal class WebRequestInvoker : IDisposable
    {
        #region Properties
        /// <summary>
        /// Informace o tom, že je objekt připraven pro uvolnění z paměti - volá se metoda Dispose()
        /// </summary>
        public bool Disposing { get; private set; }

        /// <summary>
        /// Vyhodit výjimku při neúspěchu
        /// </summary>
        public bool AutoShowException { get; set; } = true;
        #endregion

        #region Variables
        /// <summary>
        /// Reference na používané rozhraní
        /// </summary>
        private IWebRequestCore requestCore;
        /// <summary>
        /// Per-thread storage: a value set on one thread is not visible from another, and instance
        /// initialisers would not apply to it.
        /// </summary>
        [ThreadStatic] private Exception lastException;

        /// <summary>
        /// Stav odeslání požadavku
        /// </summary>
        [ThreadStatic]
        public WebExceptionStatus? StatusCode;

        /// <summary>
        /// Protokolování
        /// </summary>
        private static readonly System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(WebRequestInvoker).Name.ToLowerInvariant(), $"Protokoluje se rozhraní {typeof(WebRequestInvoker)}", "1");
        #endregion
        #region WebRequestInvoker events
        /// <summary>
        /// Událost vyvolaná při zahájení požadavku
        /// </summary>
        public event EventHandler<EventRequestStart> OnRequestStarted;

        /// <summary>
        /// Událost vyvolaná, když je požadavek odeslán
        /// </summary>
        public event EventHandler<EventRequestCompleted> OnRequestCompleted;

        /// <summary>
        /// Požadavek selhal
        /// </summary>
        public event EventHandler<EventRequestFailed> OnRequestFailed;

        /// <summary>
        /// Událost vyvolaná, když je požadavek připraven a ještě nebyla přijata odpověď
        /// </summary>
        public event EventHandler<EventBeforeResponse> OnBeforeResponse;

        /// <summary>
        /// Událost vyvolaná po přijetí odpovědi serveru
        /// </summary>
        public event EventHandler<EventAfterResponse> OnAfterResponse;

        #endregion

        /// <summary>
        /// Vytvoření nového objektu odesilatele
        /// </summary>
        public WebRequestInvoker(IWebRequestCore requestCore) {
            // Reset first so a failure left over from an earlier call on this thread is not
            // reported.
            ClearException();

            try {
                // Ulozeni request object
                this.requestCore = requestCore;
            }
            catch (Exception exception) {
                lastException = exception;
                throw exception;
            }
        }
        /// <summary>
        /// Metoda uvolnující objekt z paměti
        /// </summary>
        public void Dispose() {
            // Repeated calls do nothing; only the flag is set and nothing else is released.
            if (Disposing)
                return;

            Disposing = true;
        }

        /// <summary>
        /// Odeslání Web rq post
        /// </summary>
        public byte[] InvokeWebPost(Guid? uuid = null) {
            // Blocking call: returns the response body, or null when the request was cancelled;
            // web and other failures are kept for GetLastException after OnRequestFailed is queued
            // and rethrown when AutoShowException is set, else the method returns null.
            ClearException();
            byte[] result = null;

            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|+InvokeWebPost|{DateTime.Now:o}");

            CancellationToken token = requestCore.CancellationTokenSource.Token;
            // Cleared so a status left over from an earlier call is not reported; it is set again
            // on cancel, failure or success.
            StatusCode = default(WebExceptionStatus?);
            WebResponse resp = null;

            #region Ověření informací o připojení

            // Začátek odesílání requestu
            if (OnRequestStarted != null) {
                // Handlers run on a thread-pool task bound to the cancellation token, so a token
                // already cancelled can stop them from running and the caller does not wait on
                // them.
                TaskFactory taskFactory = new TaskFactory(token);
                taskFactory.StartNew(() => { OnRequestStarted(this, new EventRequestStart(requestCore.CancellationTokenSource)); });
            }

            // Adresa serveru
            string valvivexServerUrl = $"{requestCore.Protokol.ToString().ToLower()}://{requestCore.ServerName}:{requestCore.ServerPort}/";
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|InvokeWebPost.valvivexServerUrl|{valvivexServerUrl}");

            // Příprava URL volané služby
            string api = new Uri(new Uri(valvivexServerUrl, UriKind.Absolute), requestCore.RestUrl).AbsoluteUri;
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|InvokeWebPost.Url|{api}");

            // Vytvoření WC
            HttpWebRequest rq = (HttpWebRequest)WebRequest.Create(api);
            // A missing "proxy" setting counts as "0", so by default the request bypasses any
            // proxy; any other value uses the system default proxy.
            rq.Proxy = "0".Equals(System.Configuration.ConfigurationManager.AppSettings["proxy"] ?? "0") ? null : WebRequest.DefaultWebProxy;
            rq.Method = requestCore.Method.ToString();
            rq.ContentType = requestCore.ContentType;
            rq.Accept = requestCore.Accept;
            rq.Timeout = requestCore.Timeout;
            // The certificate check is attached to this request only, so other requests in the
            // process are not affected.
            rq.ServerCertificateValidationCallback += requestCore.ValidateServerCertificate;

            #region Hlavičky requestu
            // Přidat potřebné G2 hlavičky
            HeadersAddSafe(rq, "X-VALVIVEX-AISTYPE", requestCore.AisType);
            HeadersAddSafe(rq, "X-VALVIVEX-AISURL", requestCore.AisUrl);
            // Formatted with the invariant culture so the header looks the same on every regional
            // setting.
            HeadersAddSafe(rq, "X-VALVIVEX-USERID", requestCore.G2.AisUserId.ToString(CultureInfo.InvariantCulture));
            HeadersAddSafe(rq, "X-VALVIVEX-AUTHUSERID", requestCore.G2.AisAuthUserId);
            HeadersAddSafe(rq, "X-VALVIVEX-CLIENTID", requestCore.G2.ClientId);
            HeadersAddSafe(rq, "X-VALVIVEX-COMPNAME", requestCore.G2.CompName);
            HeadersAddSafe(rq, "X-VALVIVEX-CLIENTVER", requestCore.G2.ClientVer);

            // Přidat jedinečnou identifikaci volání do logu
            HeadersAddSafe(rq, "X-VALVIVEX-CON", VALVIVEX.Tools.cgmserver.GuidEncoder.Encode(Guid.NewGuid()));

            // Přidat uživatelem definované hodnoty
            if (requestCore.Headers.Count > 0)
                foreach (var header in requestCore.Headers)
                    HeadersAddSafe(rq, header.Key, header.Value);

            // Přihlašovací data
            if (requestCore.Authorization.AutentificateMethod != AutentificateMethod.NONE) {
                // The Authorization value is added directly rather than through HeadersAddSafe, so
                // it is not escaped and its log line masks letters, digits, '_', '.' and spaces.
                HeadersAddSafe(rq, "X-VALVIVEX-TOKEN", requestCore.Authorization.Token);
                rq.Headers.Add("Authorization", requestCore.Authorization.Autentification);
                rq.PreAuthenticate = true;
                rq.UseDefaultCredentials = true;
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|HeadersAddSafe|{"Authorization"}|{Regex.Replace(requestCore.Authorization.Autentification, "[a-zA-Z0-9_. ]", "*")}");
            }
            #endregion Hlavičky requestu

            #endregion Ověření informací o připojení

            try {
                // Tělo odesílané zprávy
                if (requestCore.Data != null && requestCore.Method != HttpMethod.GET) {
                    // GET requests never send a body; an empty array sets length 0 and the request
                    // stream is never opened.
                    rq.ContentLength = requestCore.Data.Length;
                    if (rq.ContentLength > 0)
                        using (Stream requestStream = rq.GetRequestStream())
                            requestStream.Write(requestCore.Data, 0, requestCore.Data.Length);
                }

                // Checked after the body is written and before waiting, so a cancel during upload
                // stops the call before the response is awaited.
                token.ThrowIfCancellationRequested();

                // Událost signalizující završení všech nastavení před čekáním na odpověď serveru
                if (OnBeforeResponse != null) {
                    TaskFactory taskFactory = new TaskFactory(token);
                    taskFactory.StartNew(() => { OnBeforeResponse(this, new EventBeforeResponse(rq, requestCore.Data)); });
                }

                // Get the response
                IAsyncResult asyncResult = rq.BeginGetResponse(null, null);
                // Waits for whichever comes first, cancellation or the response; the shared
                // Timeout value bounds the wait because the asynchronous call does not apply
                // rq.Timeout itself.
                if (WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, asyncResult.AsyncWaitHandle }, requestCore.Timeout) == WaitHandle.WaitTimeout)
                {
                    rq.Abort();
                    throw new TimeoutException("Server neodpověděl v časovém limitu.", new Exception($"Server '{valvivexServerUrl}' neposlal odpověď v nastaveném časovém limitu {rq.Timeout} ms."));
                }
                // Reached when the token handle fired: the request is aborted and the cancel
                // turned into OperationCanceledException.
                if (token.IsCancellationRequested)
                    rq.Abort();
                token.ThrowIfCancellationRequested();
                resp = rq.EndGetResponse(asyncResult);
            }
            catch (OperationCanceledException ex) {
                // Cancellation is not rethrown: the method goes on to return null with StatusCode
                // RequestCanceled.
                System.Diagnostics.Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|*InvokeWebPost|{"OperationCanceled"}|{ex.Message}");
                StatusCode = WebExceptionStatus.RequestCanceled;

                // Operace zrušena
                if (OnRequestCompleted != null) {
                    var taskFactory = new TaskFactory();
                    taskFactory.StartNew(() => { OnRequestCompleted?.Invoke(this, EventRequestCompleted.Cancel(uuid)); });
                }
            }
            catch (WebException wex) {
                string responseBody = null;
                StatusCode = wex.Status;

                // Zachycení výjimky
                if (wex.Response != null) {
                    Stream stream = wex.Response.GetResponseStream();

                    // Událost informující klienta o tom, že volání na server selhalo
                    if (OnAfterResponse != null) {
                        var taskFactory = new TaskFactory();
                        taskFactory.StartNew(() => { OnAfterResponse?.Invoke(this, new EventAfterResponse(stream)); });
                    }

                    if (stream != null)
                        using (MemoryStream rd = new MemoryStream()) {
                            // Only a seekable response stream is rewound.
                            if (stream.CanSeek)
                                stream.Position = 0;
                            stream.CopyTo(rd);
                            responseBody = new UTF8Encoding(false).GetString(rd.ToArray());
                            System.Diagnostics.Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|*InvokeWebPost|{"WebException"}|{wex.Status}|{wex.Message}|{responseBody}");
                        }
                }

                if (OnRequestFailed != null) {
                    var taskFactory = new TaskFactory();
                    taskFactory.StartNew(() => {
                        HttpWebResponse response = wex.Response as HttpWebResponse;
                        OnRequestFailed(this, response != null
                            ? new EventRequestFailed(wex, responseBody, (int)response.StatusCode, uuid)
                            : new EventRequestFailed(wex, responseBody, uuid));
                    });
                }
                // Rethrow keeps the original stack; the failure event is already queued and may
                // run after the caller sees the exception.
                lastException = wex;
                if (AutoShowException)
                    throw;
            }
            catch (Exception ex) {
                // Also catches the TimeoutException raised above, so a timeout reports
                // UnknownError rather than Timeout.
                StatusCode = WebExceptionStatus.UnknownError;
                System.Diagnostics.Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|*InvokeWebPost|{"Exception"}|{ex.Message}");
                if (OnRequestFailed != null) {
                    var taskFactory = new TaskFactory();
                    taskFactory.StartNew(() => { OnRequestFailed(this, new EventRequestFailed(ex, uuid)); });
                }
                lastException = ex;
                if (AutoShowException)
                    throw;
            }

            if (resp != null) {
                Stream resStream = resp.GetResponseStream();

                if (resStream != null)
                    using (MemoryStream rd = new MemoryStream()) {
                        resStream.CopyTo(rd);
                        // The body is fully copied into memory before the method returns, so the
                        // result array does not depend on the stream.
                        resStream.Flush();

                        // Zpráva s výsledkem
                        result = rd.ToArray();
                    }

                // Closed once the body is read, so its connection goes back to the pool.
                resp.Close();

                // Událost informující klienta o tom, že volání na server proběhlo úspěšně
                // The handlers get a copy of the body read above, so they cannot take it from the
                // caller by reading the network stream at the same time.
                if (OnAfterResponse != null) {
                    var taskFactory = new TaskFactory();
                    var copy = new MemoryStream(result ?? new byte[0], false);
                    taskFactory.StartNew(() => { OnAfterResponse(this, new EventAfterResponse(copy)); });
                }

                // Událost informující klienta o tom, že cyklus proběhl (mohlo dojít k chybě ve statusu)
                if (OnRequestCompleted != null) {
                    var taskFactory = new TaskFactory();
                    taskFactory.StartNew(() => { OnRequestCompleted(this, new EventRequestCompleted(result, uuid)); });
                }

                // Set only when a response object exists; a successful response with an empty body
                // still gives Success and an empty array.
                StatusCode = WebExceptionStatus.Success;
            }

            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|-InvokeWebPost|{DateTime.Now:o}");
            return result;
        }

        /// <summary>
        /// Získání poslední chybové hlášky
        /// </summary>
        public Exception GetLastException() {
            return lastException;
        }

        /// <summary>
        /// Přidat nebo přepsat hlavičku s escapovanou hodnotou
        /// </summary>
        /// <param name="rq">Request</param>
        /// <param name="header">Název hlavičky</param>
        /// <param name="headerValue">Hlavička</param>
        private void HeadersAddSafe(HttpWebRequest rq, string header, string headerValue) {
            // Null values leave the header out; an empty string is still sent.
            if (headerValue == null)
                return;

            // Token and Authorization values are never written to the trace.
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled && header != "Authorization" && header != "X-VALVIVEX-TOKEN", $"[valvivex.tools.adel.{ssIntf.DisplayName}]|HeadersAddSafe|{header}|{headerValue}");
            // Values are percent-encoded, e.g. "Jan Novák" becomes "Jan%20Nov%C3%A1k", so the
            // server has to decode them.
            string escapedValue = headerValue != null ? Uri.EscapeDataString(headerValue) : null;
            // The indexer adds the header when it is missing and replaces it when it exists, so a
            // later call with the same name wins.
            if (!rq.Headers.HasKeys())
                rq.Headers.Add(header, escapedValue);
            else
                rq.Headers[header] = escapedValue;
        }

        private void ClearException() {
            lastException = null;
        }
    }
}
