// Stand-in for the vendor's server: nginx's static part for the server updates. It serves the
// server's web folder (data/web under the server's install folder; environment variable
// VALVIVEX_SERVER_WEB names it): /logs/… (install logs and reports that the install progress
// screen polls, with byte ranges) and /package/… (the mirrored update packages).
using System;
using System.IO;
using System.Net;

namespace VendorServer.Routes
{
    public class UpdatesLogsRoutes : IRoutes
    {
        public string Prefix => "/logs/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            return WebFolder.Serve(context, Path.Combine("logs", rest));
        }
    }

    public class UpdatesPackageRoutes : IRoutes
    {
        public string Prefix => "/package/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            return WebFolder.Serve(context, Path.Combine("package", rest));
        }
    }

    internal static class WebFolder
    {
        /// <summary>Serves the file, from the byte a "Range: bytes=N-" asks for; false when it is not there.</summary>
        public static bool Serve(HttpListenerContext context, string relative)
        {
            string web = Environment.GetEnvironmentVariable("VALVIVEX_SERVER_WEB");
            if (string.IsNullOrEmpty(web))
                return false;
            web = Path.GetFullPath(web);
            string file = Path.GetFullPath(Path.Combine(web, Uri.UnescapeDataString(relative)));
            if (!file.StartsWith(web + Path.DirectorySeparatorChar) || !File.Exists(file))
                return false;
            byte[] content;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                content = new byte[stream.Length];
                stream.Read(content, 0, content.Length);
            }
            string range = context.Request.Headers["Range"];
            int from = 0;
            if (range != null && range.StartsWith("bytes=") && int.TryParse(range.Substring(6).TrimEnd('-'), out from) && from > 0)
            {
                if (from >= content.Length)
                {
                    Http.Reply(context, 416, new byte[0]);
                    return true;
                }
                byte[] part = new byte[content.Length - from];
                Array.Copy(content, from, part, 0, part.Length);
                Http.Reply(context, 206, part);
                return true;
            }
            Http.Reply(context, 200, content);
            return true;
        }
    }
}
