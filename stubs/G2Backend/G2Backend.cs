// Plain stand-in for an AIS back end (G2, a host program that is not here): it answers
// POST {prefix}{ais path}/{function} with a JSON body, keeping records per AIS path in memory:
//   put  {"key":k,"value":v} stores v under k;  get {"key":k} answers {"key":k,"value":v} (404
//   when absent);  list answers {"keys":[...]};  any other function answers 404.
// Start: mono G2Backend.exe [prefix], default http://127.0.0.1:12390/ (loopback only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace G2Backend
{
    public class Backend : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Dictionary<string, JToken>> records = new Dictionary<string, Dictionary<string, JToken>>();

        public Backend(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:12390/";
            using (new Backend(prefix))
            {
                Console.WriteLine("G2 back end on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                int status;
                JObject answer;
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var path = context.Request.Url.AbsolutePath.TrimEnd('/');
                    var cut = path.LastIndexOf('/');
                    lock (records)
                        answer = Call(path.Substring(0, cut), path.Substring(cut + 1), string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body), out status);
                }
                catch (Exception e)
                {
                    status = 400;
                    answer = new JObject { { "error", e.Message } };
                }

                var bytes = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json;charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Call(string ais, string function, JObject input, out int status)
        {
            Dictionary<string, JToken> store;
            if (!records.TryGetValue(ais, out store))
                records[ais] = store = new Dictionary<string, JToken>();
            status = 200;
            var key = (string)input["key"];
            switch (function)
            {
                case "put":
                    store[key] = input["value"];
                    return new JObject { { "key", key }, { "stored", true } };
                case "get":
                    JToken value;
                    if (key != null && store.TryGetValue(key, out value))
                        return new JObject { { "key", key }, { "value", value } };
                    status = 404;
                    return new JObject { { "error", "not found: " + key } };
                case "list":
                    return new JObject { { "keys", new JArray(store.Keys.OrderBy(k => k)) } };
                default:
                    status = 404;
                    return new JObject { { "error", "unknown function: " + function } };
            }
        }
    }
}
