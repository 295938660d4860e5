// Stand-in for the vendor's server on 127.0.0.1:12343 (nginx and its Java application in real life).
// HTTPS on the loopback address with the certificate that setup-cert.sh makes; /upgrade/… and
// /servercore/… go on to the server core (016) as nginx sends them; every other path goes to the
// IRoutes class of this assembly whose prefix fits (Routes/<Library>Routes.cs, one per library).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace VendorServer
{
    public static class Program
    {
        /// <summary>Paths that nginx hands on to the server core.</summary>
        private static readonly string[] ForwardedPrefixes = { "/upgrade/", "/servercore/" };

        /// <summary>Headers the forwarding does not copy (hop by hop, or set by the framework).</summary>
        private static readonly HashSet<string> SkippedHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Host", "Connection", "Keep-Alive", "Proxy-Connection", "Transfer-Encoding", "Content-Length",
            "Expect", "Date", "Server", "Range", "If-Modified-Since",
        };

        private static List<IRoutes> routes;

        /// <summary>Folder where the routes keep what they are sent (argument data=, setting "data").</summary>
        public static string DataFolder { get; private set; }

        /// <summary>The server core the forwarded paths go to (argument core=, setting "core").</summary>
        public static string ServerCore { get; private set; }

        /// <summary>Port of the listener (argument port=, setting "port").</summary>
        public static int Port { get; private set; }

        /// <summary>Starts the listener: VendorServer.exe [port=12343] [data=FOLDER] [core=http://127.0.0.1:12385] [adel=http://127.0.0.1:12347]</summary>
        public static int Main(string[] args)
        {
            foreach (var arg in args)
            {
                var i = arg.IndexOf('=');
                if (i <= 0)
                {
                    Console.Error.WriteLine("usage: VendorServer.exe [port=12343] [data=FOLDER] [core=http://127.0.0.1:12385] [adel=http://127.0.0.1:12347]");
                    return 2;
                }
                settings[arg.Substring(0, i).TrimStart('-')] = arg.Substring(i + 1);
            }
            var listener = Start(int.Parse(Setting("port", "12343")), Setting("data", "vendor-data"), Setting("core", "http://127.0.0.1:12385"));
            Console.WriteLine("Vendor server stand-in on https://127.0.0.1:{0}/, data in {1}, server core {2}", Port, DataFolder, ServerCore);
            foreach (var r in routes)
                Console.WriteLine("  {0} -> {1}", r.Prefix, r.GetType().Name);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Makes the certificate of the port when it is missing (setup-cert.sh beside the program),
        /// finds the routes and starts answering on a background thread until the listener stops.
        /// Tests that need the server start it this way.
        /// </summary>
        public static HttpListener Start(int port, string data, string core)
        {
            Port = port;
            DataFolder = Path.GetFullPath(data);
            ServerCore = core.TrimEnd('/');
            Directory.CreateDirectory(DataFolder);
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            if (!File.Exists(Path.Combine(folder, port + ".cer")) || !File.Exists(Path.Combine(folder, port + ".pvk")))
            {
                var script = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "setup-cert.sh");
                using (var setup = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", $"\"{script}\" {port}") { UseShellExecute = false }))
                    setup.WaitForExit();
            }

            routes = FindRoutes();
            var listener = new HttpListener();
            // The clients name the server 127.0.0.1 or localhost; both stay on the loopback address.
            listener.Prefixes.Add(string.Format("https://127.0.0.1:{0}/", port));
            listener.Prefixes.Add(string.Format("https://localhost:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>The settings: App.config's appSettings, overridden by the arguments key=value.</summary>
        private static readonly Dictionary<string, string> settings = ConfigurationManager.AppSettings.AllKeys
            .ToDictionary(k => k, k => ConfigurationManager.AppSettings[k], StringComparer.OrdinalIgnoreCase);

        /// <summary>A setting (argument key=value, else appSettings), or fallback when it is not set.</summary>
        public static string Setting(string key, string fallback)
        {
            return settings.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value) ? value : fallback;
        }

        /// <summary>Every IRoutes class of this assembly, the longest prefix first.</summary>
        public static List<IRoutes> FindRoutes()
        {
            return typeof(Program).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IRoutes).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (IRoutes)Activator.CreateInstance(t))
                .OrderByDescending(r => r.Prefix.Length)
                .ToList();
        }

        private static void Serve(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            try
            {
                if (ForwardedPrefixes.Any(p => path.StartsWith(p, StringComparison.OrdinalIgnoreCase) || path.Equals(p.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)))
                    Forward(context, ServerCore + context.Request.RawUrl);
                else
                {
                    var route = routes.FirstOrDefault(r => path.StartsWith(r.Prefix, StringComparison.OrdinalIgnoreCase));
                    if (route == null || !route.Handle(context, path.Substring(route.Prefix.Length)))
                        Http.Reply(context, 404, "no route for " + path);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, path, e);
                try { Http.Reply(context, 500, e.Message); } catch (Exception) { }
            }
            Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.RawUrl, context.Response.StatusCode);
            try { context.Response.Close(); } catch (Exception) { }
        }

        /// <summary>Hands the request on to url (method, headers, body) and its answer back, as nginx does.</summary>
        public static void Forward(HttpListenerContext context, string url)
        {
            var request = context.Request;
            var forward = (HttpWebRequest)WebRequest.Create(url);
            forward.Method = request.HttpMethod;
            forward.AllowAutoRedirect = false;
            forward.KeepAlive = false;
            foreach (string name in request.Headers.AllKeys)
            {
                var value = request.Headers[name];
                if (SkippedHeaders.Contains(name))
                    continue;
                switch (name.ToLowerInvariant())
                {
                    case "content-type": forward.ContentType = value; break;
                    case "accept": forward.Accept = value; break;
                    case "user-agent": forward.UserAgent = value; break;
                    case "referer": forward.Referer = value; break;
                    default: forward.Headers.Add(name, value); break;
                }
            }
            forward.Headers.Add("X-Forwarded-For", request.RemoteEndPoint.Address.ToString());
            var body = Http.ReadBody(context);
            HttpWebResponse answer;
            try
            {
                if (request.HasEntityBody)
                {
                    forward.ContentLength = body.Length;
                    using (var stream = forward.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }
                answer = (HttpWebResponse)forward.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                answer = (HttpWebResponse)e.Response;
            }
            catch (WebException e)
            {
                Http.Reply(context, 502, url + ": " + e.Message);
                return;
            }
            using (answer)
            {
                var response = context.Response;
                response.StatusCode = (int)answer.StatusCode;
                foreach (string name in answer.Headers.AllKeys)
                {
                    if (SkippedHeaders.Contains(name))
                        continue;
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        response.ContentType = answer.ContentType;
                    else if (name.Equals("Location", StringComparison.OrdinalIgnoreCase))
                        response.RedirectLocation = answer.Headers[name];
                    else
                        response.Headers[name] = answer.Headers[name];
                }
                using (var stream = answer.GetResponseStream())
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    response.ContentLength64 = buffer.Length;
                    buffer.Position = 0;
                    buffer.CopyTo(response.OutputStream);
                }
            }
        }
    }
}
