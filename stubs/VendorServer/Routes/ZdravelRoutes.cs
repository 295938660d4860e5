// Stand-in for the vendor's server: the ZDRAVEL functions that valvivex.zdravel's ZdravelServiceClient
// calls (POST /zdravel/zdr-zdravelcheck, zdr-zdravelgate, zdr-zdravelview) and the patient card that
// the view's address shows (GET /zdravel/karta/<card>).
// What it keeps lives under <data>/zdravel: pojistenci.json, the insured persons the check answers
// from ([{"id","akt","pv"}]); gate/<id>/, each DASTA message sent with its attachments.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class ZdravelRoutes : IRoutes
    {
        private static readonly object Sync = new object();

        public string Prefix => "/zdravel/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            if (rest.StartsWith("karta/", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "GET")
            {
                Card(context, Uri.UnescapeDataString(rest.Substring("karta/".Length)));
                return true;
            }
            if (context.Request.HttpMethod != "POST")
                return false;
            switch (rest)
            {
                case "zdr-zdravelcheck":
                    Check(context, JObject.Parse(Http.ReadText(context)));
                    return true;
                case "zdr-zdravelgate":
                    Gate(context, JObject.Parse(Http.ReadText(context)));
                    return true;
                case "zdr-zdravelview":
                    View(context, JObject.Parse(Http.ReadText(context)));
                    return true;
            }
            return false;
        }

        private static string Base64(XElement xml) => Convert.ToBase64String(Encoding.UTF8.GetBytes(xml.ToString()));

        /// <summary>
        /// Input {from, idczp, pristheslo, kl: [{id}]}; answers {idzp, kls: [{id, akt, pv}],
        /// response_xml_b64} from the insured persons kept (akt "N" and no pv for one not kept).
        /// </summary>
        private static void Check(HttpListenerContext context, JObject input)
        {
            var path = Http.DataPath("zdravel", "pojistenci.json");
            JArray kept;
            lock (Sync)
                kept = File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray();
            var kls = new JArray();
            foreach (var kl in (input["kl"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var id = (string)kl["id"];
                var found = kept.OfType<JObject>().FirstOrDefault(p => (string)p["id"] == id);
                kls.Add(new JObject { ["id"] = id, ["akt"] = (string)found?["akt"] ?? "N", ["pv"] = (string)found?["pv"] });
            }
            var xml = new XElement("zdravelcheck", new XAttribute("idzp", (string)input["idczp"] ?? ""),
                kls.Select(k => new XElement("kl", new XAttribute("id", (string)k["id"] ?? ""), new XAttribute("akt", (string)k["akt"]), new XAttribute("pv", (string)k["pv"] ?? ""))));
            Http.ReplyJson(context, 200, new JObject { ["idzp"] = input["idczp"], ["kls"] = kls, ["response_xml_b64"] = Base64(xml) });
        }

        /// <summary>
        /// Input {from, idczp, pristheslo, base64Data, attachement: [{base64Data, fileName}]}; keeps
        /// the message and its attachments and answers {response_xml_b64} with the receipt.
        /// </summary>
        private static void Gate(HttpListenerContext context, JObject input)
        {
            if (string.IsNullOrEmpty((string)input["base64Data"]))
            {
                Http.ReplyJson(context, 400, new { error = "no DASTA message (base64Data)" });
                return;
            }
            var id = Guid.NewGuid().ToString("N");
            var receipt = new XElement("zdravelgate", new XAttribute("id", id), new XAttribute("idczp", (string)input["idczp"] ?? ""), new XAttribute("from", (string)input["from"] ?? ""));
            lock (Sync)
            {
                File.WriteAllBytes(Http.DataPath("zdravel", "gate", id, "dasta.xml"), Convert.FromBase64String((string)input["base64Data"]));
                receipt.Add(new XElement("dasta", new XAttribute("size", new FileInfo(Http.DataPath("zdravel", "gate", id, "dasta.xml")).Length)));
                foreach (var attachment in (input["attachement"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    var name = Path.GetFileName((string)attachment["fileName"] ?? "priloha");
                    var data = Convert.FromBase64String((string)attachment["base64Data"] ?? "");
                    File.WriteAllBytes(Http.DataPath("zdravel", "gate", id, "prilohy", name), data);
                    receipt.Add(new XElement("priloha", new XAttribute("fileName", name), new XAttribute("size", data.Length)));
                }
                File.WriteAllText(Http.DataPath("zdravel", "gate", id, "zprava.json"), new JObject { ["from"] = input["from"], ["idczp"] = input["idczp"], ["pristheslo"] = input["pristheslo"] }.ToString());
            }
            Http.ReplyJson(context, 200, new JObject { ["response_xml_b64"] = Base64(receipt) });
        }

        /// <summary>Input {idczp, idc_kl, ico, pcz}; answers {url} of the patient card.</summary>
        private static void View(HttpListenerContext context, JObject input)
        {
            var card = (string)input["idc_kl"];
            if (string.IsNullOrEmpty(card))
            {
                Http.ReplyJson(context, 400, new { error = "no card (idc_kl)" });
                return;
            }
            var url = string.Format("https://127.0.0.1:{0}/zdravel/karta/{1}?idczp={2}&ico={3}&pcz={4}", Program.Port, Uri.EscapeDataString(card),
                Uri.EscapeDataString((string)input["idczp"] ?? ""), Uri.EscapeDataString((string)input["ico"] ?? ""), Uri.EscapeDataString((string)input["pcz"] ?? ""));
            Http.ReplyJson(context, 200, new JObject { ["url"] = url });
        }

        /// <summary>The patient card: the insured person kept under that number.</summary>
        private static void Card(HttpListenerContext context, string card)
        {
            var path = Http.DataPath("zdravel", "pojistenci.json");
            JObject person;
            lock (Sync)
                person = (File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray()).OfType<JObject>().FirstOrDefault(p => (string)p["id"] == card);
            if (person == null)
            {
                Http.Reply(context, 404, "<html><body>Karta " + WebUtility.HtmlEncode(card) + " neexistuje.</body></html>", "text/html; charset=utf-8");
                return;
            }
            Http.Reply(context, 200, "<html><body><h1>Karta pacienta " + WebUtility.HtmlEncode(card) + "</h1><p>akt: " + WebUtility.HtmlEncode((string)person["akt"]) +
                "</p><p>pv: " + WebUtility.HtmlEncode((string)person["pv"]) + "</p></body></html>", "text/html; charset=utf-8");
        }
    }
}
