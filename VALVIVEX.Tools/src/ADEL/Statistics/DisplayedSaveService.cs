/*
 * Posts one displayed-statistics JSON payload synchronously and reports whether the server
 * answered successfully. Send resolves the connection contract from the payload through
 * AdelServerManager, sends only the payload's data member as the POST body, and returns true when
 * the invoker's status is Success. A failed request is wrapped into an exception whose inner
 * message carries a JSON diagnostic, and that exception is passed to starter.ProcessException.
 * Request metadata is logged before the response is read.
 */
using VALVIVEX.Tools.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Net;

namespace VALVIVEX.Tools.ADEL.Statistics
{
    class DisplayedSaveService : IDisposable
    {
        AdelComStarter starter { get; set; }
        JObject inner { get; set; }
        bool Disposing { get; set; }

        public DisplayedSaveService(AdelComStarter starter, JObject data)
        {
            this.starter = starter;
            this.inner = data;
        }

        public void Dispose()
        {
            if (Disposing)
                return;

            // The flag is set before starter is cleared, so a late response handler sees Disposing
            // and returns before touching starter.
            Disposing = true;

            starter.WriteLog($"-{nameof(DisplayedSaveService)}", nameof(Dispose));

            inner = null;
            starter = null;
        }

        public bool Send()
        {
            try
            {
                using (var core = new AdelServerManager(inner))
                {
                    IWebRequestCore server = new WebRequestCoreFaktory()
                    {
                        Method = HttpMethod.POST,
                        AisType = core.Contract.AisType,
                        AisUrl = core.Contract.AisUrl,
                        Protokol = core.Contract.Protokol,
                        ServerName = core.Contract.ServerName,
                        ServerPort = core.Contract.ServerPort,
                        Authorization = core.Contract.Autentification,
                        RestUrl = $"/{core.Contract.ServerPath}adel/api/v1/statistic/displayed/save",
                        ContentType = "application/json",
                        Accept = "application/json",
                        Timeout = core.Contract.Timeout
                    };
                    using (var c = new Converter())
                    {
                        // Only the data member becomes the body. If it is missing, the resulting
                        // exception goes to the catch below.
                        server.Data = c.ToBytes(inner["data"].ToString());
                    }
                    WebRequestInvoker sender = new WebRequestInvoker(server) { AutoShowException = true };
                    sender.OnBeforeResponse += Sender_OnBeforeResponse;
                    sender.OnRequestFailed += InformaceOKliknuti_OnRequestFailed;

                    // StatusCode is read right after this call returns, so the result reflects
                    // this request.
                    sender.InvokeWebPost(null);

                    return sender.StatusCode == WebExceptionStatus.Success;
                }
            }
            catch (Exception ex)
            {
                // A handled error yields false. An unhandled one propagates to the factory.
                if (!starter.ProcessException(ex))
                    throw;
                return false;
            }
        }

        private void InformaceOKliknuti_OnRequestFailed(object sender, EventRequestFailed e)
        {
            starter.WriteLog($"+{nameof(DisplayedSaveService)}_OnRequestFailed", e.Body);
            // Wraps the failure into a JSON diagnostic kept in the inner exception. An error body
            // that is not a JSON object is kept as plain text.
            JObject json = new JObject(new JProperty("response", new JObject(
                new JProperty("exception", e.Exception.Message),
                new JProperty("content", string.IsNullOrEmpty(e.Body) ? null : ParseBody(e.Body)),
                new JProperty("stack", e.Exception.StackTrace))));
            // The outer exception repeats the original message, and the inner exception's message
            // holds the JSON diagnostic text. If ProcessException does not handle it, it is thrown
            // out of the handler.
            Exception ex = new Exception(e.Exception.Message, new Exception(json.ToString()));

            if(!starter.ProcessException($"*{nameof(DisplayedSaveService)}_OnRequestFailed", ex))
                throw ex;
        }

        /// <summary>
        /// A string converts implicitly to a JToken string value. For example, an error body "Not
        /// found" is stored as "content": "Not found".
        /// </summary>
        private static JToken ParseBody(string body)
        {
            try
            {
                return JObject.Parse(body);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return body;
            }
        }

        void Sender_OnBeforeResponse(object sender, EventBeforeResponse e)
        {
            if (Disposing)
                return;

            // Any failure while logging, for instance a null Request or Data, is swallowed and
            // replaced by a short log note, so the response handling continues.
            try
            {
                using (var conv = new Converter())
                {
                    starter.WriteLog("Sender.BeforeResponse.ContentType", e.Request.ContentType.ToString());
                    starter.WriteLog("Sender.BeforeResponse.ContentLength", e.Request.ContentLength.ToString());
                    starter.WriteLog("Sender.BeforeResponse.ContentData", conv.ToString(e.Data));
                }
            }
            catch
            {
                starter.WriteLog("*" + nameof(DisplayedSaveService) + "." + nameof(Sender_OnBeforeResponse), "Nepodařilo se zapsat údaje o contentu.");
            }
        }
    }
}
