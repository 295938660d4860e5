// Stand-in for a customer's own ADEL ad server: server id 0 of VALVIVEX.Tools, which app.config
// points at it (AdelServerScheme=http, AdelServerName=127.0.0.1, AdelServerPort=12347). Plain HTTP
// on 127.0.0.1. It keeps the clicks and displays it is sent (<data>/clicks.jsonl, displayed.jsonl),
// offers the campaigns of <data>/campaigns.json (a JSON array; none when absent) to the requests
// whose placementCode, specialtyCode and ais fit, and counts a day's displays and clicks per campaign
// from what it kept, answered as one JSON object {"campaigns": [...]}: the library wraps the answer
// under one name and turns it into XML, which needs an object (an array gives one root per campaign).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AdelServer
{
    public static class Program
    {
        private static readonly object Sync = new object();
        private static string data;

        /// <summary>Starts listening on http://127.0.0.1:port/ with the given data folder; requests are answered on pool threads.</summary>
        public static HttpListener Start(int port, string dataFolder)
        {
            data = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(data);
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
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>AdelServer.exe [port=12347] [data=adel-data]</summary>
        public static int Main(string[] args)
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["port"] = "12347", ["data"] = "adel-data" };
            foreach (var arg in args)
            {
                int i = arg.IndexOf('=');
                if (i <= 0) { Console.Error.WriteLine("usage: AdelServer.exe [port=12347] [data=FOLDER]"); return 2; }
                settings[arg.Substring(0, i)] = arg.Substring(i + 1);
            }
            Start(int.Parse(settings["port"]), settings["data"]);
            Console.WriteLine("ADEL stand-in on http://127.0.0.1:{0}/adel/, data in {1}; Ctrl-C stops it.", settings["port"], data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Answer(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                int at = path.IndexOf("/adel/", StringComparison.Ordinal);
                switch (at < 0 ? null : path.Substring(at + "/adel/".Length))
                {
                    case "actuator/health":
                        Reply(context, 200, new JObject(new JProperty("status", "UP")));
                        break;
                    case "api/v1/nacteniParametruProZobrazeniKampane":
                        var request = ReadObject(context);
                        var campaign = Campaigns().FirstOrDefault(c => Fits(c, request, "placementCode") && Fits(c, request, "specialtyCode") && Fits(c, request, "ais"));
                        if (campaign == null) Reply(context, 204, null); else Reply(context, 200, campaign);
                        break;
                    case "api/v1/odeslaniInformaciOKliknuti":
                        Reply(context, 200, Keep(context, "clicks"));
                        break;
                    case "api/v1/statistic/displayed/save":
                        Reply(context, 200, Keep(context, "displayed"));
                        break;
                    case "api/v1/nacteniInformaciOKampanichProAktualniDen":
                        Reply(context, 200, CampaignInfo(context.Request.QueryString["time"], context.Request.QueryString["userId"]));
                        break;
                    default:
                        Reply(context, 404, new JObject(new JProperty("error", "no route " + path)));
                        break;
                }
            }
            catch (Exception e)
            {
                try { Reply(context, 500, new JObject(new JProperty("error", e.Message))); } catch { }
            }
        }

        private static bool Fits(JObject campaign, JObject request, string name)
        {
            var wanted = (string)campaign[name];
            return string.IsNullOrEmpty(wanted) || string.Equals(wanted, (string)request[name], StringComparison.OrdinalIgnoreCase);
        }

        private static List<JObject> Campaigns()
        {
            string path = Path.Combine(data, "campaigns.json");
            return File.Exists(path) ? JArray.Parse(File.ReadAllText(path)).OfType<JObject>().ToList() : new List<JObject>();
        }

        /// <summary>Each campaign of the day with the displays and clicks kept for it (of one user when given), under "campaigns".</summary>
        private static JObject CampaignInfo(string time, string userId)
        {
            var day = DateTime.TryParse(time, out var t) ? t.Date : DateTime.Today;
            var displayed = Kept("displayed", day, userId);
            var clicks = Kept("clicks", day, userId);
            var ids = Campaigns().Select(c => (string)c["campaignId"]).Concat(displayed.Concat(clicks).Select(CampaignId))
                .Where(id => !string.IsNullOrEmpty(id)).Distinct();
            return new JObject(new JProperty("campaigns", new JArray(ids.Select(id => new JObject(
                new JProperty("campaignId", id),
                new JProperty("campaignLabel", Campaigns().FirstOrDefault(c => (string)c["campaignId"] == id)?["campaignLabel"]),
                new JProperty("day", day.ToString("yyyy-MM-dd")),
                new JProperty("displayed", displayed.Count(r => CampaignId(r) == id)),
                new JProperty("clicked", clicks.Count(r => CampaignId(r) == id)))))));
        }

        private static string CampaignId(JObject record) => (string)record["body"]?["campaignId"] ?? (string)record["body"]?["daId"];

        private static JObject Keep(HttpListenerContext context, string kind)
        {
            var record = new JObject(
                new JProperty("receivedAt", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new JProperty("clientId", context.Request.Headers["X-VALVIVEX-CLIENTID"]),
                new JProperty("body", ReadObject(context)));
            lock (Sync)
                File.AppendAllText(Path.Combine(data, kind + ".jsonl"), record.ToString(Formatting.None) + "\n");
            return record;
        }

        private static List<JObject> Kept(string kind, DateTime day, string userId)
        {
            string path = Path.Combine(data, kind + ".jsonl");
            string[] lines;
            lock (Sync)
                lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            return lines.Where(l => l.Length > 0).Select(JObject.Parse)
                .Where(r => ((DateTime)r["receivedAt"]).Date == day)
                .Where(r => string.IsNullOrEmpty(userId) || (string)r["body"]?["userId"] == userId).ToList();
        }

        private static JObject ReadObject(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
        }

        private static void Reply(HttpListenerContext context, int status, JToken body)
        {
            byte[] bytes = body == null ? new byte[0] : Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
