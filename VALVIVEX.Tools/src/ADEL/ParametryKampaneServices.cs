/*
 * Sends a campaign-display parameters request to a server chosen from the request's own data, and
 * reports the outcome through events. Each of the three public entry points turns its input (a COM
 * stream, a string or a ready JObject) into the JObject kept in inner. Each then calls Send, which
 * resolves the connection contract through AdelServerManager, builds a POST whose body is inner's
 * data member, and starts the call on a background task. Send returns a new identifier at once,
 * before any reply arrives; completion and failure come back later through OnComplete and OnError.
 * Errors are recorded in LastException and logged through the starter.
 */
using VALVIVEX.Tools.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// POST: /adel/api/v1/nacteniParametruProZobrazeniKampane
    /// </summary>
    class ParametryKampaneServices : IDisposable
    {
        /// <summary>
        /// Set only by Dispose. Once it is true, Send and the response handlers return without
        /// doing anything, and the starter setter accepts null.
        /// </summary>
        bool Disposing = false;
        AdelComStarter _starter;
        public event EventHandler<EventRequestCompleted> OnComplete;
        public event EventHandler<EventRequestFailed> OnError;

        /// <summary>
        /// Payload of the most recent Send* call. Send and its log lines read it from here, so each
        /// new call replaces the previous payload.
        /// </summary>
        JObject inner = null;
        /// <summary>
        /// Latest error from an entry point, from Send's setup or from the request-failed handler.
        /// ResetLastError clears it at the start of Send and again when a request completes.
        /// </summary>
        [ThreadStatic]
        public Exception LastException = null;

        /// <summary>
        /// Rejects null unless Disposing is already set, so only Dispose can clear the reference.
        /// </summary>
        AdelComStarter starter
        {
            get => _starter;
            set
            {
                if (value == null & !Disposing)
                {
                    var ex = new ArgumentNullException($"{nameof(ParametryKampaneServices)}.{nameof(starter)}");
                    LastException = ex;
                    throw ex;
                }
                _starter = value;
            }
        }

        public ParametryKampaneServices(AdelComStarter starter)
        {
            starter.WriteLog($"+{nameof(ParametryKampaneServices)}");
            this.starter = starter;
        }

        #region Core
        public void Dispose()
        {
            if (Disposing)
                return;

            // Disposing has to be set before starter is cleared, because the setter throws on null
            // otherwise. A repeated call returns at the check above.
            Disposing = true;

            starter.WriteLog($"-{nameof(ParametryKampaneServices)}");
            starter = null;
        }
        #endregion

        #region Transport
        /// <summary>
        /// Reads the COM stream's text through StreamAdaptor and parses it with
        /// ParametryKampaneRequest.FromString. That yields both the JObject stored in inner and the
        /// typed request that Send uses for the optional time parameter. It returns Send's
        /// identifier, or null when Send fails.
        /// </summary>
        public string SendAsXmlAsyc(System.Runtime.InteropServices.ComTypes.IStream inputStream)
        {
            string result = null;
            starter.WriteLog($"+{nameof(ParametryKampaneServices)}.SendAsXml");
            if (inputStream == null)
            {
                var ex = new ArgumentNullException(nameof(ParametryKampaneServices), $"V parametru musí být předán objekt typu {nameof(System.Runtime.InteropServices.ComTypes.IStream)}.");
                LastException = ex;
                throw ex;
            }

            try
            {
                var sa = new StreamAdaptor(inputStream);
                inner = ParametryKampaneRequest.FromString(sa.ToString(), out ParametryKampaneRequest request);

                result = Send(request);
            }
            catch (Exception ex)
            {
                starter.WriteLog($"!{nameof(ParametryKampaneServices)}.SendAsXml", ex);
                // Only parsing and argument errors reach this handler. Send catches its own
                // failures and returns null instead of throwing.
                throw LastException = ex;
            }
            starter.WriteLog($"-{nameof(ParametryKampaneServices)}.SendAsXml");
            return result;
        }

        public string SendAsStr(string inputString)
        {
            // Line breaks are stripped so the input lands on a single log line. The
            // null-conditional keeps this log call from throwing on null input, which is rejected
            // just below.
            starter.WriteLog($"+{nameof(ParametryKampaneServices)}.{nameof(Send)}.{nameof(SendAsStr)}|{inputString?.Replace(Environment.NewLine, "")}");
            string result;
            // Both null and empty strings are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(inputString))
            {
                var ex = new ArgumentNullException(nameof(ParametryKampaneServices), "V parametru musí být předán objekt typu string.");
                LastException = ex;
                throw ex;
            }

            try
            {
                ParametryKampaneRequest request;
                inner = ParametryKampaneRequest.FromString(inputString, out request);
                result = Send(request);
            }
            catch (Exception ex)
            {
                starter.WriteLog($"!{nameof(ParametryKampaneServices)}.{nameof(SendAsStr)}", ex);
                throw LastException = ex;
            }
            starter.WriteLog($"-{nameof(ParametryKampaneServices)}.{nameof(SendAsStr)}", result);
            return result;
        }

        /// <summary>
        /// Uses the JObject exactly as given, with no typed request. Send therefore never adds the
        /// time query parameter on this path. The object must carry a data member, because that
        /// member becomes the request body.
        /// </summary>
        public string SendAsJson(JObject input)
        {
            string result = null;
            starter.WriteLog($"+{nameof(ParametryKampaneServices)}.{nameof(SendAsJson)}");
            if (input == null)
            {
                var ex = new ArgumentNullException(nameof(ParametryKampaneServices), $"V parametru musí být předán objekt typu {nameof(JObject)}.");
                LastException = ex;
                throw ex;
            }

            try
            {
                inner = input;
                result = Send(null);
            }
            catch (Exception ex)
            {
                starter.WriteLog($"!{nameof(ParametryKampaneServices)}.{nameof(SendAsJson)}", ex);
                throw LastException = ex;
            }
            return result;
        }

        /// <summary>
        /// Returns null when disposed or when any setup step fails; the error is logged and stored
        /// in LastException. Otherwise it returns a new GUID string, which is also passed to
        /// InvokeWebPost. The reply itself arrives only through the events.
        /// </summary>
        string Send(ParametryKampaneRequest request)
        {
            if (Disposing)
                return null;
            starter.WriteLog($"+{nameof(ParametryKampaneServices)}.Send");
            // Clearing first means LastException, read after the call, reflects only this request.
            ResetLastError();

            Guid uuid = Guid.NewGuid();
            try
            {
                // AdelServerManager chooses the server contract from inner. Protocol, host, port,
                // path, authorization and timeout for the request all come from core.Contract.
                using (var core = new AdelServerManager(inner))
                {
                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.After.AdelServerManager={core.Contract.ServerName}");

                    if (core == null)
                    {
                        var ex = new Exception($"{nameof(AdelServerManager)}.Core is null");
                        starter.WriteLog($"*{nameof(ParametryKampaneServices)}.Send.{nameof(AdelServerManager)}.Core", ex);
                        LastException = ex;
                        throw ex;
                    }
                    if (core.Contract == null)
                    {
                        // The input JSON is attached on one line as the inner exception, so the
                        // log shows which payload had no resolvable server.
                        var ex = new ApplicationException("Nepodařilo se načíst spojení na server.", new Exception($"Vstupní data: {inner.ToString().Replace(Environment.NewLine, "")}"));
                        starter.WriteLog($"*{nameof(ParametryKampaneServices)}.Send.{nameof(AdelServerManager)}.Core.Contract", ex);
                        starter.WriteLog($"+{nameof(ParametryKampaneServices)}.Send.{nameof(AdelServerManager)}.Core.Contract.Inner|{inner.ToString().Replace(Environment.NewLine, "")}");
                        LastException = ex;
                        throw ex;
                    }

                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.Before.{nameof(WebRequestCoreFaktory)}={core.Contract.ServerName}");

                    // ServerPath is inserted straight after the leading slash, so it must be empty
                    // or end with a slash to form its own path segment.
                    var restUrl = $"/{core.Contract.ServerPath}adel/api/v1/nacteniParametruProZobrazeniKampane";
                    // The time parameter is added only when a typed request exists and its
                    // DisplayedForDay has a value, formatted with the pattern yyyy-MM-ddTHH:mm:ss
                    // and no offset.
                    if (request != null && request.data.DisplayedForDay.HasValue)
                        restUrl = $"{restUrl}?time={request.data.DisplayedForDay.Value.ToString("yyyy-MM-ddTHH:mm:ss")}";

                    IWebRequestCore server = new WebRequestCoreFaktory()
                    {
                        Method = HttpMethod.POST,
                        AisType = core.Contract.AisType,
                        AisUrl = core.Contract.AisUrl,
                        Protokol = core.Contract.Protokol,
                        ServerName = core.Contract.ServerName,
                        ServerPort = core.Contract.ServerPort,
                        Authorization = core.Contract.Autentification,
                        RestUrl = restUrl,
                        ContentType = "application/json",
                        Accept = "application/json",
                        Timeout = core.Contract.Timeout
                    };

                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.After.{nameof(WebRequestCoreFaktory)}={core.Contract.ServerName}");
                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.After.{nameof(WebRequestCoreFaktory)}={server.ServerName}");

                    using (var c = new Converter())
                    {
                        // Only the data member is sent as the body. If it is missing, the indexer
                        // returns null, ToString throws, and the catch below turns this into a
                        // null return.
                        server.Data = c.ToBytes(inner["data"].ToString());
                    }
                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.Before{nameof(WebRequestInvoker)}={server.ServerName}");

                    WebRequestInvoker sender = new WebRequestInvoker(server) { AutoShowException = true };
                    starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.After{nameof(WebRequestInvoker)}={server.ServerName}");

                    // The handlers are attached before the task starts, so no event of this
                    // request is missed. They log traffic and forward completion and failure to
                    // OnComplete and OnError.
                    sender.OnBeforeResponse += Sender_OnBeforeResponse;
                    sender.OnAfterResponse += Sender_OnAfterResponse;
                    sender.OnRequestCompleted += Sender_OnRequestCompleted;
                    sender.OnRequestFailed += Sender_OnRequestFailed;

                    // The task is started with the request's cancellation token and is never
                    // awaited, so Send returns while the POST is still running. An exception
                    // inside the task is offered to ProcessException and rethrown only if that
                    // returns false, in which case it stays on the task.
                    TaskFactory tsk = new TaskFactory(server.CancellationTokenSource.Token);
                    tsk.StartNew(new Action(
                        () =>
                        {
                            try
                            {
                                starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.BeforeInvokeWebPost.Contract.ServerName={core.Contract.ServerName}");
                                starter.WriteLog($"{nameof(ParametryKampaneServices)}.Send.BeforeInvokeWebPost.Server.ServerName={server.ServerName}");
                                sender.InvokeWebPost(uuid);
                            }
                            catch (Exception ex)
                            {
                                if (!starter.ProcessException($"!{nameof(ParametryKampaneServices)}.Send.Task", ex))
                                    throw;
                            }
                        }));
                }
            }
            catch (Exception ex)
            {
                // Setup failures become a null return rather than an exception. Callers must check
                // for null and then read LastException.
                starter.WriteLog($"!{nameof(ParametryKampaneServices)}.Send", ex);
                LastException = ex;
                return null;
            }
            starter.WriteLog($"-{nameof(ParametryKampaneServices)}.Send");
            return uuid.ToString();
        }

        /// <summary>
        /// Writes the whole response body to the log, unless the service is already disposed.
        /// </summary>
        private void Sender_OnAfterResponse(object sender, EventAfterResponse e)
        {
            if (Disposing)
                return;

            starter.WriteLog($"+{nameof(ParametryKampaneServices)}.OnResponse");
            starter.WriteLog($"{nameof(ParametryKampaneServices)}.OnResponse", StreamConverterHelper.ToString(e.Stream));
            starter.WriteLog($"-{nameof(ParametryKampaneServices)}.OnResponse");
        }

        /// <summary>
        /// Records the failure and forwards the same event arguments to OnError subscribers, with
        /// this service as the sender.
        /// </summary>
        private void Sender_OnRequestFailed(object sender, EventRequestFailed e)
        {
            LastException = e.Exception;
            OnError?.Invoke(this, e);
        }
        /// <summary>
        /// Clears both this service's error and the starter's error before raising OnComplete.
        /// </summary>
        private void Sender_OnRequestCompleted(object sender, EventRequestCompleted e)
        {
            ResetLastError();
            OnComplete?.Invoke(this, e);
        }
        /// <summary>
        /// Logs the outgoing request's content type, length and body before the response is read.
        /// </summary>
        private void Sender_OnBeforeResponse(object sender, EventBeforeResponse e)
        {
            if (Disposing)
                return;

            using (var conv = new Converter())
            {
                starter.WriteLog("Sender.BeforeResponse.ContentType", e.Request.ContentType.ToString());
                starter.WriteLog("Sender.BeforeResponse.ContentLength", e.Request.ContentLength.ToString());
                starter.WriteLog("Sender.BeforeResponse.ContentData", conv.ToString(e.Data));
            }
        }
        #endregion

        /// <summary>
        /// The null-conditional lets this run from a completion event that arrives after Dispose
        /// has cleared starter.
        /// </summary>
        private void ResetLastError()
        {
            starter?.ResetLastError();
            LastException = null;
        }
    }
}
