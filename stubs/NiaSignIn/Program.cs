// Plain stand-in for the national identity sign-in service (NIA), which is not rebuilt: it confirms
// every login it is asked about, issues a token for it and sends the browser back to the gateway.
// GET /prihlaseni?uuid=<uuid>&osoba=<id>&navrat=<address> answers 302 to
// <address>?token=…&platOd=…&platDo=…&stahovaniOd=…&stahovaniDo=… (the token is valid for an hour).
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace NiaSignIn
{
    public static class Program
    {
        /// <summary>NiaSignIn.exe [port=12351]</summary>
        public static int Main(string[] args)
        {
            var port = 12351;
            foreach (var arg in args)
                if (arg.StartsWith("port="))
                    port = int.Parse(arg.Substring("port=".Length));
            Start(port);
            Console.WriteLine("NIA sign-in stand-in on http://127.0.0.1:{0}/", port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Starts answering on a background thread until the listener stops.</summary>
        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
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
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            var response = context.Response;
            if (context.Request.Url.AbsolutePath != "/prihlaseni" || string.IsNullOrEmpty(query["uuid"]) || string.IsNullOrEmpty(query["navrat"]))
            {
                var text = Encoding.UTF8.GetBytes("unknown sign-in request");
                response.StatusCode = 404;
                response.OutputStream.Write(text, 0, text.Length);
                response.Close();
                return;
            }
            var token = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(token);
            // The times in RFC 1123 (UTC), as the token reader expects a calendar date.
            var now = DateTime.UtcNow;
            var back = query["navrat"] + (query["navrat"].Contains("?") ? "&" : "?") + string.Format("token={0}&platOd={1}&platDo={2}&stahovaniOd={3}&stahovaniDo={2}",
                Uri.EscapeDataString(Convert.ToBase64String(token)), Uri.EscapeDataString(now.ToString("r")),
                Uri.EscapeDataString(now.AddHours(1).ToString("r")), Uri.EscapeDataString(now.ToString("r")));
            Console.WriteLine("sign-in of {0} (login {1}) confirmed", query["osoba"], query["uuid"]);
            response.Redirect(back);
            response.Close();
        }
    }
}
