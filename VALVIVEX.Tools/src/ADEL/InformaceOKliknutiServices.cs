/*
 * Performs the banner-click POST and turns a failure into a logged exception that carries a JSON
 * envelope. Send builds the request from connection settings read through AdelServerManager, sends
 * inner["data"] as the JSON body, calls InvokeWebPost directly, and returns whether the invoker's
 * StatusCode is Success. The invoker's OnBeforeResponse event is handled by logging the outgoing
 * content. OnRequestFailed builds the {"response":{...}} envelope and hands it to
 * starter.ProcessException nested inside a chain of exceptions. The factory creates one instance
 * per notification and disposes it right after Send.
 */
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Služba zajišťující volání operací pro notifikaci o kliku v banneru
    /// </summary>
    internal class InformaceOKliknutiServices : IDisposable
    {
        // Private commons
        private AdelComStarter starter { get; set; }

        /// <summary>
        /// The factory's request object, not a copy; both the connection settings and the body come
        /// from it.
        /// </summary>
        private JObject inner { get; set; }

        private bool Disposing { get; set; }

        /// <summary>
        /// Instance služby pro notifikaci o kliku v banneru
        /// </summary>
        /// <param name="starter">Instance minipřepínače</param>
        /// <param name="input">Vstupní JSON data</param>
        public InformaceOKliknutiServices(AdelComStarter starter, JObject input)
        {
            this.starter = starter;
            inner = input;
        }

        /// <summary>
        /// Uvolnění instance služby pro notifikaci o kliku v banneru
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing; starter is cleared last, after the log entry that still
            // needs it.
            if (Disposing)
                return;
            Disposing = true;
            starter.WriteLog("-InformaceOKliknutiServices", "Dispose");
            inner = null;
            starter = null;
        }

        /// <summary>
        /// Zavolání operace :Zaslání informace o kliknutí na banner do ADEL POI
        /// </summary>
        public bool Send()
        {
            try
            {
                using (var Core = new AdelServerManager(inner))
                {
                    var core = new WebRequestCoreFaktory()
                    {
                        Method = HttpMethod.POST,
                        AisType = Core.Contract.AisType,
                        AisUrl = Core.Contract.AisUrl,
                        Protokol = Core.Contract.Protokol,
                        ServerName = Core.Contract.ServerName,
                        ServerPort = Core.Contract.ServerPort,
                        Authorization = Core.Contract.Autentification,
                        RestUrl = $"/{Core.Contract.ServerPath}adel/api/v1/odeslaniInformaciOKliknuti",
                        ContentType = "application/json",
                        Accept = "application/json",
                        Timeout = Core.Contract.Timeout
                    };
                    using (var converter = new Converter())
                    {
                        // Only the data part of the request is sent, its JSON text turned into
                        // bytes by Converter; if inner has no data field, ToString on the null
                        // token throws and the catch below takes over.
                        core.Data = converter.ToBytes(inner["data"].ToString());
                    }

                    var sender = new WebRequestInvoker(core)
                    {
                        AutoShowException = true
                    };
                    sender.OnBeforeResponse += Sender_OnBeforeResponse;
                    sender.OnRequestFailed += InformaceOKliknuti_OnRequestFailed;
                    // Called without a UUID and not on a task here, and StatusCode is read as soon
                    // as the call returns; only WebExceptionStatus.Success counts as sent.
                    sender.InvokeWebPost();
                    return sender.StatusCode == WebExceptionStatus.Success;
                }
            }
            catch (Exception ex)
            {
                // Uses the one-argument ProcessException overload; when it accepts the exception,
                // Send reports false.
                if (!starter.ProcessException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// Událost chybného volání služby operace :Zaslání informace o kliknutí na banner do ADEL POI
        /// </summary>
        private void InformaceOKliknuti_OnRequestFailed(object sender, EventRequestFailed e)
        {
            starter.ResetLastError();
            // The response body becomes the inner exception's message, so the logged entry holds
            // both the error message and what the server sent back.
            var exception = new Exception(e.Exception.Message, new Exception(e.Body));
            starter.WriteLog("+InformaceOKliknuti_OnRequestFailed", exception);
            starter.WriteLog("InformaceOKliknuti_OnRequestFailed", "e.Exception.Message:" + e.Exception.Message);
            starter.WriteLog("InformaceOKliknuti_OnRequestFailed", "e.Body:" + e.Body);
            try
            {
                string responseContent = e.Body;
                Newtonsoft.Json.Linq.JObject json = null;
                // Unlike the campaign handler, the body must also end with "}" before it is parsed
                // as JSON; one that does not parse is kept as plain text.
                if (!string.IsNullOrEmpty(responseContent) && responseContent.StartsWith("{") && responseContent.EndsWith("}"))
                {
                    try
                    {
                        json = Newtonsoft.Json.Linq.JObject.Parse(responseContent);
                    }
                    catch (Newtonsoft.Json.JsonReaderException)
                    {
                        json = null;
                    }
                }

                Newtonsoft.Json.Linq.JObject Response = new Newtonsoft.Json.Linq.JObject(
                    new Newtonsoft.Json.Linq.JProperty("exception", e.Exception?.Message ?? "UndefException"));
                if (json != null || StringHelpers.IsNotNullOrEmpty(e.Body))
                {
                    Response.Add(new Newtonsoft.Json.Linq.JProperty("content", (object)json ?? e.Body));
                }
                // For example, ErrorCode 404 stays 404; only a missing code falls back to 408 for
                // the timeout message or to int.MinValue.
                Response.Add(new Newtonsoft.Json.Linq.JProperty("errorCode", e.ErrorCode ?? (e.Exception.Message.Contains("Server neodpověděl v časovém limitu.") ? 408 : int.MinValue)));

                var envelope = new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("response", Response));

                // Three nested levels: the error message, then the raw body, then the envelope
                // JSON, so a handler can reach the envelope as
                // InnerException.InnerException.Message.
                var exception2 = new Exception(e.Exception.Message, new Exception(responseContent, new Exception(envelope.ToString())));
                if (!starter.ProcessException("!InformaceOKliknuti_OnRequestFailed", exception2))
                {
                    // exception2 is a plain Exception, not an ArgumentException, so throwing it
                    // here lands in the general catch below and reaches ProcessException a second
                    // time, with the flag set to true.
                    throw exception2;
                }
            }
            catch (ArgumentException ex)
            {
                // If building the envelope throws ArgumentException, that exception is logged and
                // an "internalException" pickup message keyed by e.Uuid is queued in place of the
                // normal report.
                starter.ProcessException(
                    "!InformaceOKliknuti_OnRequestFailed.ArgumentException", ex, false);
                try
                {
                    _ = new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("response",
                            new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("exception", "InternalException")
                            , new Newtonsoft.Json.Linq.JProperty("type", "InvalidJsonStructure")
                            , new Newtonsoft.Json.Linq.JProperty("source", ex.Source)
                            ))
                        );
                    Newtonsoft.Json.Linq.JArray paramNames = new Newtonsoft.Json.Linq.JArray();
                    // A null ParamName still produces one entry with an empty name, because
                    // splitting an empty string returns one empty element.
                    foreach (var s in (ex.ParamName ?? string.Empty).Split(new char[] { ',' }))
                    {
                        paramNames.Add(new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("paramName", s)));
                    }
                    Newtonsoft.Json.Linq.JArray data = new Newtonsoft.Json.Linq.JArray();
                    // Each Data entry of the exception is stored as a key/value pair, with a null
                    // value written as JSON null.
                    foreach (System.Collections.DictionaryEntry item in ex.Data)
                    {
                        data.Add(new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("item", new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("key", item.Key?.ToString())
                            , new Newtonsoft.Json.Linq.JProperty("value", item.Value?.ToString())))));
                    }
                    starter.AppendWaitList(e.Uuid.ToString(), new PickupMessage()
                    {
                        UUID = e.Uuid.ToString(),
                        Type = "internalException",
                        Data = new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty(
                            "exception", new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("paramNames", paramNames)
                            , new Newtonsoft.Json.Linq.JProperty("data", data)
                        ))).Root.ToString(),
                        RawException = e.Exception,
                    });
                }
                catch (Exception rex)
                {
                    if (!starter.ProcessException(
                        "!InformaceOKliknuti_OnRequestFailed.ArgumentException.Exception", rex, true))
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException(
                    "!InformaceOKliknuti_OnRequestFailed", ex, true))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Logs the outgoing request's content type, length and data; skipped after Dispose, and
        /// any failure while reading them is only logged.
        /// </summary>
        private void Sender_OnBeforeResponse(object sender, EventBeforeResponse e)
        {
            if (Disposing) return;
            try
            {
                using (var converter = new Converter())
                {
                    starter.WriteLog("Sender.BeforeResponse.ContentType", e.Request.ContentType.ToString());
                    starter.WriteLog("Sender.BeforeResponse.ContentLength", e.Request.ContentLength.ToString());
                    starter.WriteLog("Sender.BeforeResponse.ContentData", converter.ToString(e.Data));
                }
            }
            catch
            {
                starter.WriteLog("!InformaceOKliknutiServices.Sender_OnBeforeResponse", "Nepodařilo se zapsat údaje o contentu.");
            }
        }
    }
}
