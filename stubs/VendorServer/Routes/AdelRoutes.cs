// Stand-in for the vendor's server: the ad service ADEL that it passes on under /ncc/adel/ (server id
// 3 and -3 of VALVIVEX.Tools). A plain ad stand-in: it keeps the clicks and displays it is sent under
// <data>/adel/, offers the campaigns listed in <data>/adel/campaigns.json (none when that file is
// absent) and counts the day's displays and clicks from what it kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class AdelRoutes : IRoutes
    {
        private static readonly object Sync = new object();

        public string Prefix => "/ncc/adel/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            switch (rest)
            {
                case "actuator/health":
                    Http.ReplyJson(context, 200, new { status = "UP" });
                    return true;
                case "api/v1/nacteniParametruProZobrazeniKampane":
                    CampaignParameters(context);
                    return true;
                case "api/v1/nacteniInformaciOKampanichProAktualniDen":
                    CampaignInfoForDay(context);
                    return true;
                case "api/v1/odeslaniInformaciOKliknuti":
                    Http.ReplyJson(context, 200, Keep(context, "clicks"));
                    return true;
                case "api/v1/statistic/displayed/save":
                    Http.ReplyJson(context, 200, Keep(context, "displayed"));
                    return true;
            }
            return false;
        }

        /// <summary>The first listed campaign whose placement, specialty and AIS fit the request.</summary>
        private static void CampaignParameters(HttpListenerContext context)
        {
            var request = ReadObject(context);
            var campaign = Campaigns().FirstOrDefault(c =>
                Fits(c, request, "placementCode") && Fits(c, request, "specialtyCode") && Fits(c, request, "ais"));
            if (campaign == null)
                Http.Reply(context, 204, new byte[0]);
            else
                Http.Reply(context, 200, campaign.ToString(), "application/json; charset=utf-8");
        }

        /// <summary>Each campaign of the day (time=, else today) with the displays and clicks kept for it.</summary>
        private static void CampaignInfoForDay(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            var day = DateTime.TryParse(query["time"] ?? query["displayedForDay"], out var time) ? time.Date : DateTime.Today;
            var userId = query["userId"];
            var displayed = Kept("displayed", day, userId);
            var clicks = Kept("clicks", day, userId);
            var ids = Campaigns().Select(c => (string)c["campaignId"])
                .Concat(displayed.Select(CampaignId)).Concat(clicks.Select(CampaignId))
                .Where(id => !string.IsNullOrEmpty(id)).Distinct();
            var result = new JArray(ids.Select(id =>
            {
                var campaign = Campaigns().FirstOrDefault(c => (string)c["campaignId"] == id);
                return new JObject(
                    new JProperty("campaignId", id),
                    new JProperty("campaignLabel", campaign?["campaignLabel"]),
                    new JProperty("day", day.ToString("yyyy-MM-dd")),
                    new JProperty("displayed", displayed.Count(r => CampaignId(r) == id)),
                    new JProperty("clicked", clicks.Count(r => CampaignId(r) == id)));
            }));
            Http.Reply(context, 200, result.ToString(), "application/json; charset=utf-8");
        }

        private static bool Fits(JObject campaign, JObject request, string name)
        {
            var wanted = (string)campaign[name];
            return string.IsNullOrEmpty(wanted) || string.Equals(wanted, (string)request[name], StringComparison.OrdinalIgnoreCase);
        }

        private static string CampaignId(JObject record)
        {
            var body = record["body"] as JObject;
            return (string)body?["campaignId"] ?? (string)body?["daId"];
        }

        private static List<JObject> Campaigns()
        {
            var path = Http.DataPath("adel", "campaigns.json");
            return File.Exists(path) ? JArray.Parse(File.ReadAllText(path)).OfType<JObject>().ToList() : new List<JObject>();
        }

        private static JObject ReadObject(HttpListenerContext context)
        {
            var text = Http.ReadText(context);
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
        }

        /// <summary>Appends the request to <data>/adel/<kind>.jsonl and returns the kept record.</summary>
        private static JObject Keep(HttpListenerContext context, string kind)
        {
            var record = new JObject(
                new JProperty("id", Guid.NewGuid().ToString()),
                new JProperty("receivedAt", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new JProperty("invoke", context.Request.Headers["X-VALVIVEX-INVOKE"] ?? context.Request.Headers["Invoke"]),
                new JProperty("clientId", context.Request.Headers["X-VALVIVEX-CLIENTID"]),
                new JProperty("body", ReadObject(context)));
            lock (Sync)
                File.AppendAllText(Http.DataPath("adel", kind + ".jsonl"), record.ToString(Newtonsoft.Json.Formatting.None) + "\n");
            return record;
        }

        /// <summary>The records of one kind received on the day, for one user when userId is given.</summary>
        private static List<JObject> Kept(string kind, DateTime day, string userId)
        {
            var path = Http.DataPath("adel", kind + ".jsonl");
            string[] lines;
            lock (Sync)
                lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            return lines.Where(l => l.Length > 0).Select(JObject.Parse)
                .Where(r => ((DateTime)r["receivedAt"]).Date == day)
                .Where(r => string.IsNullOrEmpty(userId) || (string)r["body"]?["userId"] == userId)
                .ToList();
        }
    }
}
