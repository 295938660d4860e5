// Stand-in for the vendor's server: the file distributor that VALVIVEX.Tools downloads from
// (https://127.0.0.1:12343/<Modul>/version?code=&version=, version-cached-file, version-cached-info),
// with "distributor" as the module. Its repository is the folder <data>/distributor/<code>/<version>:
// a PUT to version?code=&version= keeps the body there, a DELETE drops it, the other routes answer
// from what it holds.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class DistributorRoutes : IRoutes
    {
        public string Prefix => "/distributor/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            var code = context.Request.QueryString["code"];
            var version = context.Request.QueryString["version"];
            switch (rest)
            {
                case "version" when context.Request.HttpMethod == "PUT":
                    File.WriteAllBytes(Http.DataPath("distributor", Safe(code), Safe(version)), Http.ReadBody(context));
                    Http.Reply(context, 201, Item(code, version).ToString(), "application/json; charset=utf-8");
                    return true;
                case "version" when context.Request.HttpMethod == "DELETE":
                    File.Delete(Http.DataPath("distributor", Safe(code), Safe(version)));
                    Http.Reply(context, 204, new byte[0]);
                    return true;
                case "version":
                case "version-cached-file":
                    var path = Http.DataPath("distributor", Safe(code), Safe(version));
                    if (File.Exists(path))
                        Http.Reply(context, 200, File.ReadAllBytes(path), rest == "version" ? "application/zip" : "application/octet-stream");
                    else
                        Http.ReplyJson(context, 404, new { error = $"no version {version} of {code}" });
                    return true;
                case "version-cached-info":
                    var latest = Versions(code).LastOrDefault();
                    if (latest == null)
                        Http.ReplyJson(context, 404, new { error = $"no version of {code}" });
                    else
                        Http.ReplyJson(context, 200, new { code, version = latest });
                    return true;
                case "versions":
                    Http.Reply(context, 200, VersionList(Http.ReadText(context)).ToString(), "application/json; charset=utf-8");
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Input {product, code, version (from this one on), history, diff}; answers the kept versions
        /// of the code (of every code when none is given: one product holds them all), the latest
        /// only unless history is true.
        /// </summary>
        private static JArray VersionList(string input)
        {
            var filter = string.IsNullOrWhiteSpace(input) ? new JObject() : JObject.Parse(input);
            var code = (string)filter["code"];
            var from = (string)filter["version"];
            var history = (bool?)filter["history"] ?? false;
            var codes = code != null ? new[] { code }
                : Directory.GetDirectories(Path.GetDirectoryName(Http.DataPath("distributor", "-"))).Select(Path.GetFileName);
            return new JArray(codes.SelectMany(c =>
            {
                var versions = Versions(c).Where(v => from == null || string.CompareOrdinal(v, from) >= 0).ToList();
                return (history ? versions : versions.Skip(Math.Max(0, versions.Count - 1))).Select(v => Item(c, v));
            }));
        }

        private static string[] Versions(string code)
        {
            var folder = Path.GetDirectoryName(Http.DataPath("distributor", Safe(code), "-"));
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(v => v, StringComparer.Ordinal).ToArray();
        }

        private static JObject Item(string code, string version)
        {
            var path = Http.DataPath("distributor", Safe(code), Safe(version));
            using (var md5 = MD5.Create())
                return new JObject(
                    new JProperty("id", new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(code + "/" + version)))),
                    new JProperty("code", code),
                    new JProperty("name", code),
                    new JProperty("type", "file"),
                    new JProperty("version", version),
                    new JProperty("validFrom", File.GetLastWriteTime(path).ToString("yyyy-MM-dd")),
                    new JProperty("privateResource", false));
        }

        /// <summary>A code or version as one file name (no folders).</summary>
        private static string Safe(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.StartsWith("."))
                throw new ArgumentException("code and version must be plain names: " + name);
            return name;
        }
    }
}
