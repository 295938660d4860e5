// Part of the vendor-server stand-in: the /isin/… relay. The vendor's server hands the isin
// library's calls (ServerID 3/-3: ISIN, eOčkování, NRPZS, KSRZIS, Reservatic) on to the health
// registries; here they go to the registry stand-in (stubs/IsinApi) at the app setting isinUrl
// (http://127.0.0.1:12477 when it is not set), and its answer goes back as it came.
using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace VendorServer
{
    public class IsinRoutes : IRoutes
    {
        public string Prefix => "/isin/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            var registry = (ConfigurationManager.AppSettings["isinUrl"] ?? "http://127.0.0.1:12477").TrimEnd('/');
            var request = (HttpWebRequest)WebRequest.Create(registry + "/" + rest + context.Request.Url.Query);
            request.Method = context.Request.HttpMethod;
            request.Accept = context.Request.Headers["Accept"];
            request.ContentType = context.Request.ContentType;
            request.KeepAlive = false;
            if (context.Request.HasEntityBody)
                using (var body = request.GetRequestStream())
                    context.Request.InputStream.CopyTo(body);

            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response is HttpWebResponse error) { response = error; }
            using (response)
            using (var answer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(answer);
                context.Response.StatusCode = (int)response.StatusCode;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = answer.Length;
                answer.Position = 0;
                answer.CopyTo(context.Response.OutputStream);
            }
            context.Response.Close();
            return true;
        }
    }
}
