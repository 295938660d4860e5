// Stand-in for the vendor server's clickbox service (/clickbox/...), which the clickbox library (010)
// calls: it keeps institutions, contracts, tariffs, messages and participants in memory, answers
// from them in the JSON the library reads, runs the asynchronous calls (a POST starts a job, GETs
// with ?uid= poll it: 200 with a status while it runs, 201 with the result when done) and makes the
// contract PDF. Calls need Basic authorization, as the library sends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace VendorServer
{
    public class ClickboxRoutes : IRoutes
    {
        private class Job
        {
            public int Polls;
            public int RunningStatus;
            public JObject Result;
        }

        private static readonly object Lock = new object();
        private static readonly Dictionary<string, JObject> Institutions = new Dictionary<string, JObject>();
        private static readonly Dictionary<string, JObject> Contracts = new Dictionary<string, JObject>();
        private static readonly Dictionary<string, byte[]> ContractFiles = new Dictionary<string, byte[]>();
        private static readonly Dictionary<string, JObject> Signatures = new Dictionary<string, JObject>();
        private static readonly List<JObject> Messages = new List<JObject>();
        private static readonly Dictionary<string, Job> Jobs = new Dictionary<string, Job>();
        private static readonly DateTime Started = DateTime.Now;
        private static int participantsVersion;
        private static int participantsCount;
        private static int nextNumber = 100000;
        private static int nextMessage = 1;

        public string Prefix => "/clickbox/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            string auth = context.Request.Headers["Authorization"];
            if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                Error(context, 401, "Chybí přihlašovací údaje.");
                return true;
            }
            int q = rest.IndexOf('?');
            string name = q < 0 ? rest : rest.Substring(0, q);
            var query = ParseQuery(context.Request.Url.Query.TrimStart('?'));
            string method = context.Request.HttpMethod;
            JObject body = method == "GET" || context.Request.ContentType?.StartsWith("multipart/") == true ? new JObject() : ReadJson(context);
            lock (Lock)
            {
                if (method == "GET" && query.TryGetValue("uid", out string jobUid) && name.EndsWith("-async"))
                    return Poll(context, jobUid);
                switch (name)
                {
                    case "module-alive":
                    case "module-alive-async": return Alive(context);
                    case "institution-register-async": return Register(context, body);
                    case "institution-properties-update-async": return Update(context, body);
                    case "institution-properties-get": return PropertiesGet(context, body);
                    case "institution-status": return Status(context, body);
                    case "institution-activate-link": return ActivateLink(context, body);
                    case "account-check": return AccountCheck(context, body);
                    case "institution-exist": return Exists(context, body);
                    case "institution-sapid-count": return Json(context, 200, new JObject { ["count"] = Find("sapid", query.Get("sapid")).Count() });
                    case "institution-email-generate": return Json(context, 200, new JObject { ["email"] = "instituce" + (nextNumber++) + "@clickbox.invalid" });
                    case "ares": return Ares(context, query.Get("ico"));
                    case "contract-new": return ContractNew(context, body);
                    case "contract-upload-signature": return UploadSignature(context, body);
                    case "contract-upload-async": return UploadContract(context, query);
                    case "contract-fetch": return ContractFetch(context, body);
                    case "contract-tarif": return TarifChange(context, body);
                    case "ico-tarif-check": return IcoTarifCheck(context, query);
                    case "institution-tarif-check": return InstitutionTarifCheck(context, query.Get("institutionUid"));
                    case "contract-organisation-change": return OrganisationChange(context, body);
                    case "mail-send": return MailSend(context, body);
                    case "cache-synchronize": return Synchronize(context, body);
                    case "queue-count": return Json(context, 200, new JObject { ["count"] = Outbox(body).Count(m => (string)m["state"] == "queued") });
                    case "inbox-new": return Json(context, 200, new JObject { ["new"] = Inbox(body).Count(m => !(bool)m["read"]) });
                    case "inbox-size": return InboxSize(context, body);
                    case "inbox-get-cached":
                    case "standalone-inbox-get-cached": return Items(context, Inbox(body));
                    case "mail-update-read-ais": return MarkRead(context, body);
                    case "outbox-get-cached": return Items(context, Outbox(body));
                    case "outboxinfo-get-cached": return Items(context, Outbox(body).Select(m => new JObject { ["id"] = m["id"], ["recipient"] = m["recipient"], ["subject"] = m["subject"], ["state"] = m["state"], ["read"] = m["read"] }));
                    case "participants-version": return Json(context, 200, new JObject { ["version"] = participantsVersion });
                    case "participants-refresh": RefreshParticipants(); return Json(context, 200, new JObject { ["version"] = participantsVersion, ["count"] = participantsCount });
                    case "participants-refresh-async": return StartJob(context, 401, () => { RefreshParticipants(); return new JObject { ["version"] = participantsVersion, ["count"] = participantsCount }; });
                    case "participants-file": return ParticipantsFile(context);
                    case "login-sso": return LoginSso(context, body);
                    case "config-export": return ConfigExport(context, body);
                    case "config-import": return ConfigImport(context, body);
                    case "config-directories-change": return Json(context, 200, new JObject { ["changed"] = true, ["directories"] = body });
                    default: return false;
                }
            }
        }

        // ---------------------------------------------------------------- institutions

        private static bool Register(HttpListenerContext context, JObject body)
        {
            string missing = new[] { "ico", "organisationname", "email" }.FirstOrDefault(f => string.IsNullOrWhiteSpace((string)body[f]));
            if (missing != null)
                return Error(context, 400, "Chybí povinný údaj '" + missing + "'.");
            if (!Regex.IsMatch((string)body["ico"], @"^\d{8}$"))
                return Error(context, 400, "IČO nemá platný formát.");
            var institution = Clean(body);
            string uid = Guid.NewGuid().ToString("N");
            institution["vxinstitutionuid"] = uid;
            institution["institutionkey"] = Guid.NewGuid().ToString("N").Substring(0, 16);
            institution["cgmnumber"] = (nextNumber++).ToString();
            institution["liferegistrationdate"] = DateTime.Now.ToString("s");
            if (institution["tarif"] == null) institution["tarif"] = 0;
            Institutions[uid] = institution;
            participantsVersion++;
            return StartJob(context, 200, () => RegisterResult(institution));
        }

        private static bool Update(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Instituce nebyla nalezena nebo nesouhlasí její klíč.");
            foreach (var p in Clean(body).Properties().Where(p => p.Name != "vxinstitutionuid" && p.Name != "institutionkey" && p.Name != "cgmnumber"))
                institution[p.Name] = p.Value;
            participantsVersion++;
            return StartJob(context, 200, () => RegisterResult(institution));
        }

        private static JObject RegisterResult(JObject institution) => new JObject
        {
            ["cgmnumber"] = institution["cgmnumber"],
            ["life-registered"] = true,
            ["superpin-activated"] = false,
            ["clickbox-activationlink"] = institution["clickboxactivationlinkdate"] != null,
            ["life-activated"] = institution["lifeactivationdate"] != null,
            ["vxinstitutionuid"] = institution["vxinstitutionuid"],
            ["superpin"] = "",
            ["institutionkey"] = institution["institutionkey"],
        };

        private static bool PropertiesGet(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            return institution == null
                ? Error(context, 404, "Instituce nebyla nalezena.")
                : Json(context, 200, new JObject { ["item"] = institution.DeepClone() });
        }

        private static bool Status(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Instituce nebyla nalezena.");
            return Json(context, 200, new JObject
            {
                ["vxinstitutionuid"] = institution["vxinstitutionuid"],
                ["registered"] = true,
                ["activated"] = institution["clickboxactivationdate"] != null,
                ["activationlinksent"] = institution["clickboxactivationlinkdate"] != null,
                ["tarif"] = institution["tarif"],
            });
        }

        private static bool ActivateLink(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Instituce nebyla nalezena.");
            institution["clickboxactivationlinkdate"] = DateTime.Now.ToString("s");
            return Json(context, 200, new JObject { ["email"] = institution["email"], ["sent"] = true });
        }

        private static bool AccountCheck(HttpListenerContext context, JObject body)
        {
            var found = Find("email", (string)body["email"]).Concat(Find("vxinstitutionuid", (string)body["vxinstitutionuid"])).FirstOrDefault();
            return Json(context, 200, new JObject
            {
                ["exists"] = found != null,
                ["vxinstitutionuid"] = found?["vxinstitutionuid"],
                ["activated"] = found?["clickboxactivationdate"] != null,
            });
        }

        private static bool Exists(HttpListenerContext context, JObject body)
        {
            var found = Find("ico", (string)body["ico"]).ToList();
            return Json(context, 200, new JObject { ["exists"] = found.Count > 0, ["count"] = found.Count });
        }

        /// <summary>The company registry as far as this server knows it: the companies registered here.</summary>
        private static bool Ares(HttpListenerContext context, string ico)
        {
            var found = Find("ico", ico).FirstOrDefault();
            if (found == null)
                return Error(context, 404, "Subjekt s IČO " + ico + " nebyl nalezen.");
            return Json(context, 200, new JObject
            {
                ["ico"] = found["ico"], ["nazev"] = found["organisationname"], ["obec"] = found["city"], ["ulice"] = found["street"],
                ["popisne"] = found["popisne"], ["orientacni"] = found["orientacni"], ["psc"] = found["postalcode"],
            });
        }

        // ---------------------------------------------------------------- contracts and tariffs

        private static bool ContractNew(HttpListenerContext context, JObject body)
        {
            if (string.IsNullOrWhiteSpace((string)body["ico"]))
                return Error(context, 400, "Chybí IČO smluvní strany.");
            var lines = new List<string>
            {
                "Smlouva o poskytovani sluzby Clickbox",
                "",
                "Uzivatel: " + body["nazev"],
                "ICO: " + body["ico"],
                "Sidlo: " + body["sidlo"],
                "E-mail: " + body["emailregistracni"],
                "Tarif: " + body["tarif"] + ", cena: " + body["cena"] + " Kc mesicne",
                "",
                "Podpis uzivatele: " + (body["podpisuzivatelcn"] ?? "(elektronicky podpis)"),
                "Datum: " + DateTime.Now.ToString("d.M.yyyy"),
            };
            return Reply(context, 200, Pdf(lines), "application/pdf");
        }

        private static bool UploadSignature(HttpListenerContext context, JObject body)
        {
            if (string.IsNullOrWhiteSpace((string)body["fingerprint"]) || string.IsNullOrWhiteSpace((string)body["serial"]))
                return Error(context, 400, "Certifikát podpisu není úplný.");
            string uid = Guid.NewGuid().ToString("N");
            Signatures[uid] = Clean(body);
            return Json(context, 200, new JObject { ["item"] = new JObject { ["uid"] = uid } });
        }

        private static bool UploadContract(HttpListenerContext context, Dictionary<string, string> query)
        {
            string ico = query.Get("ico");
            byte[] file = MultipartFile(context);
            if (string.IsNullOrEmpty(ico) || file == null || !Encoding.ASCII.GetString(file, 0, Math.Min(file.Length, 5)).StartsWith("%PDF"))
                return Error(context, 400, "Podepsaná smlouva (PDF) nebo IČO chybí.");
            if (!string.IsNullOrEmpty(query.Get("uid")) && !Signatures.ContainsKey(query.Get("uid")))
                return Error(context, 400, "Podpis smlouvy není znám.");
            ContractFiles[ico] = file;
            Contracts[ico] = new JObject
            {
                ["ico"] = ico,
                ["sapid"] = query.Get("sapid"),
                ["signature"] = query.Get("uid"),
                ["signed"] = DateTime.Now.ToString("s"),
                ["tarif"] = Find("ico", ico).Select(i => (int?)i["tarif"]).Max() ?? 0,
            };
            return StartJob(context, 100, () => new JObject { ["ico"] = ico, ["status"] = 300 });
        }

        private static bool ContractFetch(HttpListenerContext context, JObject body)
        {
            string sapid = (string)body["sapid"];
            var items = Contracts.Values.Where(c => sapid == null || (string)c["sapid"] == sapid || Find("sapid", sapid).Any(i => (string)i["ico"] == (string)c["ico"]));
            return Items(context, items);
        }

        private static bool TarifChange(HttpListenerContext context, JObject body)
        {
            int? tarif = (int?)body["tarif"];
            if (tarif == null || !new[] { 0, 1, 11 }.Contains(tarif.Value))
                return Error(context, 400, "Neznámý tarif.");
            string uid = (string)body["lifeInstitutionUid"];
            var targets = uid != null && Institutions.ContainsKey(uid)
                ? new List<JObject> { Institutions[uid] }
                : Find("sapid", (string)body["corporateAccountSapId"]).Concat(Find("ico", (string)body["ico"])).Distinct().ToList();
            if (targets.Count == 0)
                return Error(context, 404, "Komunikační účet pro změnu tarifu nebyl nalezen.");
            if (tarif == 1 && targets.Count > 1)
                return Error(context, 406, "Tarif Plus lze nastavit jen jedné instituci.");
            foreach (var institution in targets)
                institution["tarif"] = tarif;
            return Json(context, 200, new JObject { ["tarif"] = tarif, ["count"] = targets.Count });
        }

        private static bool IcoTarifCheck(HttpListenerContext context, Dictionary<string, string> query)
        {
            var icos = (query.Get("ico") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string sapid = query.Get("sapid");
            var tarifs = Institutions.Values
                .Where(i => icos.Contains((string)i["ico"]) || (sapid != null && sapid != "null" && (string)i["sapid"] == sapid))
                .Select(i => (int)(i["tarif"] ?? 0));
            return Json(context, 200, new JObject { ["tarif"] = new JArray(tarifs) });
        }

        private static bool InstitutionTarifCheck(HttpListenerContext context, string uid)
        {
            if (uid == null || !Institutions.TryGetValue(uid, out var institution))
                return Error(context, 404, "Instituce nebyla nalezena.");
            return Json(context, 200, new JObject { ["vxinstitutionuid"] = uid, ["tarif"] = institution["tarif"] });
        }

        private static bool OrganisationChange(HttpListenerContext context, JObject body)
        {
            string ico = (string)body["ico"];
            string oldSapid = (string)body["oldsapid"] ?? (string)body["sapid"];
            var targets = Find("sapid", oldSapid).Concat(Find("vxinstitutionuid", (string)body["vxinstitutionuid"])).Distinct().ToList();
            if (targets.Count == 0)
                return Error(context, 404, "Organizace ke změně nebyla nalezena.");
            foreach (var institution in targets)
            {
                if (!string.IsNullOrEmpty(ico)) institution["ico"] = ico;
                if (!string.IsNullOrEmpty((string)body["newsapid"])) institution["sapid"] = body["newsapid"];
                if (!string.IsNullOrEmpty((string)body["tenantsapid"])) institution["tenantsapid"] = body["tenantsapid"];
                if (!string.IsNullOrEmpty((string)body["organisationname"])) institution["organisationname"] = body["organisationname"];
            }
            return Json(context, 200, new JObject { ["changed"] = targets.Count });
        }

        // ---------------------------------------------------------------- messages

        private static bool MailSend(HttpListenerContext context, JObject body)
        {
            var sender = Authorized(body, keyRequired: false);
            if (sender == null)
                return Error(context, 404, "Odesílající instituce nebyla nalezena.");
            string recipient = (string)body["recipient"];
            if (string.IsNullOrEmpty(recipient) || !Institutions.ContainsKey(recipient))
                return Error(context, 400, "Adresát zprávy není účastníkem.");
            var message = Clean(body);
            message.Remove("institutionkey");
            message["id"] = nextMessage++;
            message["sender"] = sender["vxinstitutionuid"];
            message["sent"] = DateTime.Now.ToString("s");
            message["state"] = "queued";
            message["read"] = false;
            Messages.Add(message);
            return Json(context, 200, new JObject { ["id"] = message["id"], ["state"] = "queued" });
        }

        private static bool Synchronize(HttpListenerContext context, JObject body)
        {
            var queued = Outbox(body).Where(m => (string)m["state"] == "queued").ToList();
            foreach (var message in queued)
            {
                message["state"] = "delivered";
                message["delivered"] = DateTime.Now.ToString("s");
            }
            return Json(context, 200, new JObject { ["delivered"] = queued.Count, ["timestamp"] = DateTime.Now.ToString("s") });
        }

        private static bool InboxSize(HttpListenerContext context, JObject body)
        {
            var inbox = Inbox(body).ToList();
            return Json(context, 200, new JObject { ["count"] = inbox.Count, ["size"] = inbox.Sum(m => Encoding.UTF8.GetByteCount(m.ToString())) });
        }

        private static bool MarkRead(HttpListenerContext context, JObject body)
        {
            var ids = (body["id"] is JArray array ? array.Select(t => (string)t) : new[] { (string)body["id"] }).Where(i => i != null).ToList();
            var marked = Inbox(body).Where(m => ids.Contains((string)m["id"])).ToList();
            foreach (var message in marked)
                message["read"] = true;
            return Json(context, 200, new JObject { ["updated"] = marked.Count });
        }

        private static IEnumerable<JObject> Inbox(JObject body)
        {
            string uid = (string)body["vxinstitutionuid"];
            return Messages.Where(m => (string)m["recipient"] == uid && (string)m["state"] == "delivered");
        }

        private static IEnumerable<JObject> Outbox(JObject body)
        {
            string uid = (string)body["vxinstitutionuid"];
            return Messages.Where(m => (string)m["sender"] == uid);
        }

        // ---------------------------------------------------------------- participants, sign-on, configuration, health

        private static void RefreshParticipants()
        {
            participantsCount = Institutions.Count;
            participantsVersion++;
        }

        private static bool ParticipantsFile(HttpListenerContext context)
        {
            var sb = new StringBuilder("<participants version=\"" + participantsVersion + "\">");
            foreach (var institution in Institutions.Values)
            {
                sb.Append("<participant>");
                foreach (var field in new[] { "vxinstitutionuid", "organisationname", "ico", "city", "email" })
                    sb.Append('<').Append(field).Append('>').Append(System.Security.SecurityElement.Escape((string)institution[field] ?? "")).Append("</").Append(field).Append('>');
                sb.Append("</participant>");
            }
            sb.Append("</participants>");
            return Reply(context, 200, Encoding.UTF8.GetBytes(sb.ToString()), "text/xml; charset=utf-8");
        }

        private static bool LoginSso(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Instituce nebyla nalezena.");
            string ticket = Guid.NewGuid().ToString("N");
            institution["ssoticket"] = ticket;
            string url = "https://" + context.Request.Url.Authority + "/clickbox/sso?uid=" + institution["vxinstitutionuid"] + "&ticket=" + ticket;
            return Json(context, 200, new JObject { ["sso"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(url)) });
        }

        private static bool ConfigExport(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Instituce nebyla nalezena.");
            return Json(context, 200, new JObject
            {
                ["vxinstitutionuid"] = institution["vxinstitutionuid"],
                ["institutionkey"] = institution["institutionkey"],
                ["cgmnumber"] = institution["cgmnumber"],
                ["email"] = institution["email"],
                ["exported"] = DateTime.Now.ToString("s"),
            });
        }

        private static bool ConfigImport(HttpListenerContext context, JObject body)
        {
            var institution = Authorized(body);
            if (institution == null)
                return Error(context, 404, "Konfigurace nepatří žádné známé instituci.");
            return Json(context, 200, new JObject { ["id"] = institution["vxinstitutionuid"], ["onlysave"] = false });
        }

        private static bool Alive(HttpListenerContext context)
        {
            int ms = 0;
            return Json(context, 200, new JObject
            {
                ["life"] = true, ["life-time"] = ms, ["clickbox"] = true, ["clickbox-time"] = ms, ["nevilcc"] = true, ["nevilcc-time"] = ms,
                ["profile"] = "standin", ["config"] = "", ["version"] = "1.0", ["timestamp"] = Started.ToString("s"),
            });
        }

        // ---------------------------------------------------------------- jobs and helpers

        private static bool StartJob(HttpListenerContext context, int runningStatus, Func<JObject> work)
        {
            string uid = Guid.NewGuid().ToString();
            Jobs[uid] = new Job { RunningStatus = runningStatus, Result = work() };
            return Json(context, 200, new JObject { ["uid"] = uid, ["status"] = runningStatus });
        }

        /// <summary>The first poll of a job reports it running; the next one gives its result (201).</summary>
        private static bool Poll(HttpListenerContext context, string uid)
        {
            if (!Jobs.TryGetValue(uid, out Job job))
                return Error(context, 404, "Úloha " + uid + " není známa.");
            if (job.Polls++ == 0)
                return Json(context, 200, new JObject { ["status"] = job.RunningStatus == 200 ? 201 : job.RunningStatus == 401 ? 402 : job.RunningStatus == 100 ? 101 : 301 });
            Jobs.Remove(uid);
            return Json(context, 201, job.Result);
        }

        private static JObject Authorized(JObject body, bool keyRequired = true)
        {
            string uid = (string)body["vxinstitutionuid"];
            if (uid == null || !Institutions.TryGetValue(uid, out var institution)) return null;
            string key = (string)body["institutionkey"];
            if (key == null) return keyRequired && body["institutionkey"] != null ? null : institution;
            return key == (string)institution["institutionkey"] ? institution : null;
        }

        private static IEnumerable<JObject> Find(string field, string value) =>
            string.IsNullOrEmpty(value) ? Enumerable.Empty<JObject>() : Institutions.Values.Where(i => (string)i[field] == value);

        private static JObject Clean(JObject body)
        {
            var copy = (JObject)body.DeepClone();
            copy.Remove("language");
            copy.Remove("countrycode");
            copy.Remove("timeout");
            return copy;
        }

        private static bool Items(HttpListenerContext context, IEnumerable<JObject> items) =>
            Json(context, 200, new JObject { ["item"] = new JArray(items.Select(i => i.DeepClone())) });

        private static JObject ReadJson(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                try { return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text); }
                catch { return new JObject(); }
            }
        }

        private static byte[] MultipartFile(HttpListenerContext context)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                data = ms.ToArray();
            }
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(data);
            int header = text.IndexOf("filename=", StringComparison.Ordinal);
            if (header < 0) return null;
            int start = text.IndexOf("\r\n\r\n", header, StringComparison.Ordinal) + 4;
            var boundary = Regex.Match(context.Request.ContentType ?? "", "boundary=(.+)$").Groups[1].Value.Trim();
            int end = text.IndexOf("\r\n--" + boundary, start, StringComparison.Ordinal);
            if (start < 4 || end < start) return null;
            return data.Skip(start).Take(end - start).ToArray();
        }

        private static Dictionary<string, string> ParseQuery(string query) =>
            query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .GroupBy(p => p[0])
                .ToDictionary(g => g.Key, g => g.First().Length > 1 ? Uri.UnescapeDataString(g.First()[1]) : "");

        internal static bool Error(HttpListenerContext context, int status, string message) =>
            Json(context, status, new JObject { ["errorMessage"] = message });

        private static bool Json(HttpListenerContext context, int status, JObject value) =>
            Reply(context, status, Encoding.UTF8.GetBytes(value.ToString(Newtonsoft.Json.Formatting.None)), "application/json; charset=utf-8");

        private static bool Reply(HttpListenerContext context, int status, byte[] body, string contentType)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.OutputStream.Close();
            return true;
        }

        /// <summary>A one-page PDF (Helvetica, one text line per entry), enough for a viewer and a signature.</summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var content = new StringBuilder("BT /F1 12 Tf 60 780 Td 16 TL\n");
            foreach (string line in lines)
                content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
            content.Append("ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString());
        }
    }

    internal static class ClickboxQueryExtensions
    {
        public static string Get(this Dictionary<string, string> query, string key) =>
            query.TryGetValue(key, out string value) ? value : null;
    }
}
