// Stand-in for the health registries' REST APIs the isin library calls (see Registry.cs). Serves
// http://127.0.0.1:PORT/ (default 12477); the library reaches it through the app setting isinUrl.
// Usage: IsinApi.exe [port]
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace IsinApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12477;
            var registry = Registry.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry.json"));
            using (var server = Start(registry, port))
            {
                Console.WriteLine($"IsinApi stand-in on http://127.0.0.1:{port}/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Starts answering on 127.0.0.1:port from the registry; disposing the listener stops it.</summary>
        public static HttpListener Start(Registry registry, int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(registry, context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        public static void Serve(Registry registry, HttpListenerContext context)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, System.Text.Encoding.UTF8))
                    body = reader.ReadToEnd();
                var answer = registry.Handle(context.Request.HttpMethod, context.Request.Url.AbsolutePath,
                    context.Request.QueryString, body, context.Request.Headers["Accept"]);
                context.Response.StatusCode = answer.Status;
                context.Response.ContentType = answer.ContentType;
                context.Response.ContentLength64 = answer.Body.Length;
                context.Response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                // The listener may have answered and closed the response itself (411 to a body without a length).
                try { context.Response.StatusCode = 500; } catch (ObjectDisposedException) { }
            }
            finally
            {
                context.Response.Close();
            }
        }
    }
}
