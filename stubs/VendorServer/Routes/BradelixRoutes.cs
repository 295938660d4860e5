// Stand-in for the vendor server's "/bradelix/" routes: the vendor server relays the library's
// registry calls (serverid 3/-3) to the national eHealth API. Here they go to the eHealth API
// stand-in (stubs/EHealthApi), whose address the environment variable EHEALTH_API_URL may set
// (default http://127.0.0.1:12391/); method, headers and body pass through unchanged.
using System;
using System.IO;
using System.Net;

namespace VendorServer
{
    public class BradelixRoutes : IRoutes
    {
        public string Prefix => "/bradelix/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            string target = (Environment.GetEnvironmentVariable("EHEALTH_API_URL") ?? "http://127.0.0.1:12391/").TrimEnd('/')
                + "/bradelix/" + rest + context.Request.Url.Query;
            var request = (HttpWebRequest)WebRequest.Create(target);
            request.Method = context.Request.HttpMethod;
            request.ContentType = context.Request.ContentType;
            request.Accept = context.Request.Headers["Accept"];
            foreach (string name in new[] { "Authorization", "If-Match", "traceparent", "X-Correlation-Id" })
                if (context.Request.Headers[name] != null) request.Headers[name] = context.Request.Headers[name];
            foreach (string name in context.Request.Headers.AllKeys)
                if (name.StartsWith("X-VALVIVEX-", StringComparison.OrdinalIgnoreCase)) request.Headers[name] = context.Request.Headers[name];
            if (context.Request.HasEntityBody)
                using (var body = request.GetRequestStream()) context.Request.InputStream.CopyTo(body);
            else if (request.Method != "GET")
                request.ContentLength = 0;

            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var stream = response.GetResponseStream())
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                context.Response.StatusCode = (int)response.StatusCode;
                context.Response.ContentType = response.ContentType;
                if (response.Headers["ETag"] != null) context.Response.Headers["ETag"] = response.Headers["ETag"];
                context.Response.ContentLength64 = copy.Length;
                context.Response.OutputStream.Write(copy.ToArray(), 0, (int)copy.Length);
                context.Response.Close();
            }
            return true;
        }
    }
}
