// Stand-in for the vendor's server: the error-report recipient of VALVIVEX.Tools ("Dialog MIS",
// setting DialogMisUrl = https://127.0.0.1:12343/dialogmis/reports). A POST keeps the report it is
// sent (a unified log in JSON) in <data>/dialogmis/reports.jsonl; a GET answers the kept reports,
// those of one serial number when serialNo= is given.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class ToolsRoutes : IRoutes
    {
        private static readonly object Sync = new object();

        public string Prefix => "/dialogmis/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            if (rest != "reports")
                return false;
            var path = Http.DataPath("dialogmis", "reports.jsonl");
            if (context.Request.HttpMethod == "POST")
            {
                var report = JObject.Parse(Http.ReadText(context));
                report["receivedAt"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                lock (Sync)
                    File.AppendAllText(path, report.ToString(Newtonsoft.Json.Formatting.None) + "\n");
                Http.Reply(context, 201, report.ToString(), "application/json; charset=utf-8");
                return true;
            }
            var serialNo = context.Request.QueryString["serialNo"];
            string[] lines;
            lock (Sync)
                lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            var reports = lines.Where(l => l.Length > 0).Select(JObject.Parse)
                .Where(r => serialNo == null || (string)r["KeyForSending"]?["SerialNo"] == serialNo);
            Http.Reply(context, 200, new JArray(reports).ToString(), "application/json; charset=utf-8");
            return true;
        }
    }
}
