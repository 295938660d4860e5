/*
 * Performs one GET against the server's health endpoint and keeps the reply text. TestIt converts
 * the input stream into a JSON request and lets AdelServerManager choose the connection contract
 * from it. It then sends the request synchronously with a fixed timeout. The result is true only
 * when the invoker reports Success status. ResponseBody holds the reply text, and Response exposes
 * the same text as a stream.
 */
using VALVIVEX.Tools.Converters;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL
{
    [ComVisible(false)]
    class ServerAliveServices : IDisposable
    {
        AdelComStarter starter;
        public bool Disposing = false;

        /// <summary>
        /// Each read builds a new MemoryStream owned by the caller, written with StreamWriter's
        /// default UTF-8 encoding and rewound to position 0. A null ResponseBody gives an empty
        /// stream.
        /// </summary>
        public Stream Response
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                StreamWriter sw = new StreamWriter(ms);
                sw.Write(ResponseBody);
                sw.Flush();
                ms.Position = 0;
                return ms;
            }
        }

        public string ResponseBody { get; private set; }

        public ServerAliveServices(AdelComStarter starter)
        {
            if (starter == null)
                throw new ArgumentNullException(nameof(starter));
            starter.WriteLog(nameof(ServerAliveServices), ".ctor");
            this.starter = starter;
        }

        #region Core
        public void Dispose()
        {
            if (Disposing)
                return;
            starter.WriteLog(nameof(ServerAliveServices), nameof(Dispose));
            Disposing = true;
            starter = null;
        }
        #endregion

        internal bool TestIt(Stream inputStream)
        {
            bool tested = false;
            // After Dispose, returns false without sending anything.
            if (Disposing)
                return tested;

            starter.WriteLog($"+ServerAliveService.{nameof(TestIt)}");

            starter.ResetLastError();

            try
            {
                var json = StreamConverterHelper.ToJson(inputStream, "request");

                using (var core = new AdelServerManager(json))
                {
                    // Uses a fixed timeout instead of the contract's value, and sets no Accept
                    // header.
                    WebRequestCoreFaktory factory = new WebRequestCoreFaktory()
                    {
                        AisType = core.Contract.AisType,
                        AisUrl = core.Contract.AisUrl,
                        Protokol = core.Contract.Protokol,
                        ServerName = core.Contract.ServerName,
                        ServerPort = core.Contract.ServerPort,
                        Authorization = core.Contract.Autentification,
                        RestUrl = $"/{core.Contract.ServerPath}adel/actuator/health",
                        ContentType = "application/json",
                        Method = HttpMethod.GET,
                        Timeout = 3000
                    };
                    WebRequestInvoker sender = new WebRequestInvoker(factory)
                    {
                        AutoShowException = true
                    };
                    sender.OnRequestFailed += Sender_OnRequestFailed;
                    string res = new StringAdaptor(sender.InvokeWebPost(Guid.Empty)).ToString();
                    // This runs after InvokeWebPost returns, so ResponseBody ends up holding the
                    // returned text, or null when that text is empty, whatever the failure handler
                    // stored during the call.
                    ResponseBody = null;
                    if (res.Length > 0)
                        ResponseBody = res;

                    tested = sender.StatusCode == WebExceptionStatus.Success;
                }
            }
            catch (Exception ex)
            {
                // A handled error leaves tested false. An unhandled one is rethrown to the caller.
                if (!starter.ProcessException("", ex))
                    throw;
            }
            starter.WriteLog($"-ServerAliveService.{nameof(TestIt)}");

            return tested;
        }

        /// <summary>
        /// Stores a non-empty error body so ResponseBody can carry the server's failure text.
        /// </summary>
        private void Sender_OnRequestFailed(object sender, EventRequestFailed e)
        {
            ResponseBody = null;
            if (e.Body.Length > 0)
            {
                ResponseBody = e.Body;
            }
        }
    }
}
