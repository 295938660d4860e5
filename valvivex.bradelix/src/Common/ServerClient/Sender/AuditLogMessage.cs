/*
 * Builds audit records of a request and its response and sends them to the server in the
 * background. An AuditLogMessage takes the request text through Data while ResultCode is null, and
 * the response text once ResultCode is set. Both texts are serialised as Base64 JSON fields
 * together with ids, user, module URI and timestamp. AuditLogProcessor holds a static queue:
 * Enqueue adds a message and starts a worker thread if none is marked as running. The worker waits
 * three seconds, then posts each queued message as JSON to bradelix/auditlog and logs it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using valvivex.lib;
using valvivex.lib.cgmserver;
using valvivex.bradelix.Common.ServerClient.Sender;
using valvivex.bradelix.Common.ServerClient.DataReaders;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Common.ServerClient.Sender
{
    [ComVisible(false)]
    class AuditLogMessage  : IDisposable
    {
        /// <summary>
        /// Delegates with userId 0, the same value a null userId becomes.
        /// </summary>
        public AuditLogMessage(string url, int serverId) : this(url, serverId, 0)
        {
        }
        public AuditLogMessage(string url, int serverId, int? userId)
        {
            try
            {
                ServerId = serverId;
                UserId = userId ?? 0;
                // A null or empty url leaves Uri null, which drops "module" from the JSON; a url
                // that Uri rejects is caught and also gives null.
                Uri = Helper.IsNotNullOrEmpty(url) ? new Uri(url) : null;

            }
            catch
            {
                Uri = null;
            }

        }

        [JsonProperty("timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Timestamp { get; private set; }

        string _request;
        string _response;

        [JsonProperty("serverId", NullValueHandling = NullValueHandling.Ignore)]
        public int ServerId { get; private set; } = 1;

        [JsonProperty("collectionId", Required = Required.Always)]
        public string CollerationId { get; private set; } = Guid.NewGuid().ToString();

        [JsonProperty("traceId", Required = Required.Always)]
        public string TraceId { get; private set; } = Guid.NewGuid().ToString();


        [JsonProperty("module", NullValueHandling = NullValueHandling.Ignore)]
        public Uri Uri { get; set; }

        [JsonProperty("userId", NullValueHandling = NullValueHandling.Ignore)]
        public int UserId { get; set; }

        [JsonIgnore]
        public string Data
        {
            // Order of use: assign the request while ResultCode is null, set ResultCode, then
            // assign the response. The timestamp is taken only when the request is set, and new
            // lines are removed from both texts.
            set
            {
                if (ResultCode == null)
                {
                    this.Timestamp = DateTime.UtcNow;
                    _request = value.Replace(Environment.NewLine, "");
                }
                else
                {
                    _response = value.Replace(Environment.NewLine, "");
                }
            }
        }

        [JsonProperty("request", NullValueHandling = NullValueHandling.Ignore)]
        public string RequestAsBase64
        {
            get
            {
                // Serialised as Base64 of the request text with its new lines removed.
                return this._request.ToBase64();
            }
        }

        [JsonIgnore]
        public string Request
        {
            get
            {
                return this._request;
            }
        }

        [JsonIgnore]
        public string Response
        {
            get
            {
                return this._response;
            }
        }
            

        [JsonProperty("response", NullValueHandling = NullValueHandling.Ignore)]
        public string ResponseAsBase64
        {
            get
            {
                // Null until the response is set, and then left out of the JSON by
                // NullValueHandling.Ignore.
                return this._response?.ToBase64();
            }
        }

        /// <summary>
        /// Also the switch used by Data: null routes text to the request, and any value routes it
        /// to the response.
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int? ResultCode { get; set; }
       

        public void Dispose()
        {
            Uri = null;
        }
    }


    [ComVisible(false)]
    class AuditLogProcessor
    {
        /// <summary>
        /// Shared by all threads; ConcurrentQueue lets Enqueue and the worker use it without a
        /// lock.
        /// </summary>
        static ConcurrentQueue<AuditLogMessage> frontaZprav = new ConcurrentQueue<AuditLogMessage>();
        static bool processing { get; set; } = false;
        internal static void Enqueue(AuditLogMessage queueMessage)
        {
            frontaZprav.Enqueue(queueMessage);
            // A new thread starts only when no worker is marked as running; a running worker picks
            // up the message in its loop.
            if (processing == false)
            {
                Thread td = new Thread(ProcessQueue);
                td.Start();
            }
        }

        private static void ProcessQueue()
        {
            processing = true;
            // The three-second delay lets messages enqueued soon after the first be sent by this
            // same worker.
            Thread.Sleep(3000);
            bool sent;
            // Repeats until a pass finds the queue empty, so messages added during sending are
            // handled before the flag is cleared.
            do
            {
                sent = false;
                while (frontaZprav.TryDequeue(out AuditLogMessage message))
                {
                    sent = true;
                    ValvivexContract contract = new ValvivexContract("bradelix/auditlog");
                    WebSender sender = new WebSender(ComStarterCore.ServerCoreService, contract, "application/json", HttpMethod.POST);
                    string url = contract.GetServerAddress();
                    
                    string data = JsonConvert.SerializeObject( message);
                    sender.HttpSend("/bradelix/auditlog", "", data);
                    // Logs both the plain and the Base64 forms of request and response next to the
                    // serialised JSON.
                    Logger.Info(nameof(AuditLogProcessor), 
                        new LoggerParams("URL: ", url),
                        new LoggerParams("Request", message.Request),
                        new LoggerParams("RequestData", message.RequestAsBase64),
                        new LoggerParams("Response", message.Response),
                        new LoggerParams("ResponseData", message.ResponseAsBase64),
                        new LoggerParams("Content", data));
                }
            } while (sent);
            processing = false;
        }
    }
}
