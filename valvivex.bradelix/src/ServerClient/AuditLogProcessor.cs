/*
 * Sends audit messages to the server in the background. Enqueue adds a message to a static
 * blocking queue. One background thread, started by the static constructor on the class's first
 * use, takes messages in order, serializes each to JSON, POSTs it to the bradelix/auditlog
 * endpoint and logs the outcome.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;
using valvivex.bradelix.logger;
using valvivex.lib;
using valvivex.lib.cgmserver;
using Newtonsoft.Json;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class AuditLogProcessor
    {
        private static readonly BlockingCollection<AuditLogMessage> _queue = new BlockingCollection<AuditLogMessage>();
        private static bool processing { get; set; } = false;

        static AuditLogProcessor()
        {
            // IsBackground means the thread does not keep the process alive, so messages still
            // queued at exit are not sent.
            new Thread(new ThreadStart(() =>
            {
                foreach (AuditLogMessage message in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                    var contract = new ValvivexContract("bradelix/auditlog");
                    var sender = new WebSender(ComStarterCore.ServerCoreService, contract, "application/json", HttpMethod.POST);
                    var url = contract.GetServerAddress();
                    var text = JsonConvert.SerializeObject(message);
                    sender.HttpSend("/bradelix/auditlog", "", text);
                    Logger.Info("AuditLogProcessor", new LoggerParams("URL: ", url),  new LoggerParams("Request", message.Request), new LoggerParams("RequestData", message.RequestAsBase64), new LoggerParams("Response", message.Response), new LoggerParams("ResponseData", message.ResponseAsBase64), new LoggerParams("Content", text));
                    }
                    catch (System.Exception ex)
                    {
                        // A failed send is only logged and the loop moves on to the next message,
                        // so that message is not retried.
                        Logger.Info("AuditLogProcessor", new LoggerParams("Exception", ex.Message));
                    }
                }
            }))
            { IsBackground = true, Name = "AuditLogProcessor" }.Start();
        }
        internal static void Enqueue(AuditLogMessage message)
        {
            // The caller blocks for three seconds before the message is queued; the send itself
            // happens later on the worker thread.
            Thread.Sleep(3000);
            _queue.Add(message);
        }
    }
}
