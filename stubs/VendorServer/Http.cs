// Stand-in for the vendor's server: reading requests and writing answers, for the route files.
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace VendorServer
{
    public static class Http
    {
        /// <summary>The whole request body (empty when there is none).</summary>
        public static byte[] ReadBody(HttpListenerContext context)
        {
            if (!context.Request.HasEntityBody)
                return new byte[0];
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>The request body as text, in the request's encoding (UTF-8 when it names none).</summary>
        public static string ReadText(HttpListenerContext context)
        {
            var encoding = context.Request.ContentType != null && context.Request.ContentType.ToLowerInvariant().Contains("charset")
                ? context.Request.ContentEncoding : Encoding.UTF8;
            return encoding.GetString(ReadBody(context));
        }

        public static void Reply(HttpListenerContext context, int status, byte[] body, string contentType = "application/octet-stream")
        {
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        public static void Reply(HttpListenerContext context, int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            Reply(context, status, Encoding.UTF8.GetBytes(text ?? ""), contentType);
        }

        public static void ReplyJson(HttpListenerContext context, int status, object value)
        {
            Reply(context, status, JsonConvert.SerializeObject(value), "application/json; charset=utf-8");
        }

        /// <summary>A file under the data folder; name may hold subfolders, which are created.</summary>
        public static string DataPath(params string[] parts)
        {
            var path = Path.Combine(Program.DataFolder, Path.Combine(parts));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }
    }
}
