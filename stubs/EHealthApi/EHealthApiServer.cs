// Stand-in of the national eHealth REST API that 012 bradelix calls (patients, workers, providers,
// code lists, temporary storage, driver assessments, health record, authorisation, notifications,
// TermX, e-referrals, EZCA2) and of its token endpoint. Direct calls (module path such as
// "krp/api/v3/...") need a Bearer token that "/connect/token" issued for a client-assertion JWT
// signed with a certificate; relayed calls ("bradelix/...", as the vendor server forwards them) need
// Basic authorisation. Records are kept in memory per collection and searched by the fields sent; the
// registries' own records that no caller files (workers, providers, notification templates and channels) come
// from registry.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EHealthApi
{
    public class EHealthApiServer : IDisposable
    {
        private static readonly string[] SearchActions = { "hledat", "vyhledat", "vyhledej", "dej", "seznam", "nacist", "detail", "stav", "katalog" };
        private static readonly string[] CreateActions = { "zalozit", "uloz", "odeslat", "generovat", "priradit", "vystavit", "preregistrovat", "ztotoznihromadne" };
        private static readonly string[] UpdateActions = { "zmen", "uprav" };
        private static readonly string[] OtherActions = { "zrus", "zneplatni", "zpochybnit", "obnovit", "stornovat", "prijmout", "vyridit", "zaznacit", "vratit", "reklamuj", "overit", "nastavit", "potvrd", "slouceni", "revokovat", "stahnout", "ztotozneni" };
        private static readonly HashSet<string> NoCriteria = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "page", "size", "sort", "order", "stranka", "velikost", "velikoststranky", "pocet", "limit", "ucel", "zadostid", "id" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, List<JObject>> _records = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly JObject _codeLists;
        private readonly object _lock = new object();
        private Thread _thread;
        private long _nextRid = 7001010001;

        public int Port { get; }

        public EHealthApiServer(int port, string codeListFile)
        {
            Port = port;
            _codeLists = File.Exists(codeListFile) ? JObject.Parse(File.ReadAllText(codeListFile)) : new JObject();
            // The records no caller files (the workers of KRZP, the providers of KRPZS, the templates and channels of SN): registry.json
            // beside the code lists, one collection a property.
            string registry = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(codeListFile)), "registry.json");
            if (File.Exists(registry))
                foreach (var collection in JObject.Parse(File.ReadAllText(registry)).Properties())
                    _records[collection.Name] = ((JArray)collection.Value).Cast<JObject>().ToList();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }

        private void Serve(HttpListenerContext ctx)
        {
            int status;
            JToken answer;
            try
            {
                lock (_lock)
                    status = Handle(ctx.Request, out answer);
            }
            catch (Exception ex)
            {
                status = 500;
                answer = Error("INTERNI_CHYBA", ex.Message);
            }
            Console.WriteLine($"{ctx.Request.HttpMethod} {ctx.Request.Url.PathAndQuery} -> {status}");
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is HttpListenerException || ex is IOException)
            {
                // The caller went away before the answer was written.
            }
        }

        private static JObject Error(string kod, string zprava) => new JObject { ["kod"] = kod, ["message"] = zprava };

        private int Handle(HttpListenerRequest request, out JToken answer)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var segments = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();

            if (segments.Count >= 2 && segments[segments.Count - 2] == "connect" && segments.Last() == "token")
                return Token(body, out answer);

            bool relay = segments.Count > 0 && segments[0].Equals("bradelix", StringComparison.OrdinalIgnoreCase);
            if (relay) segments.RemoveAt(0);
            string auth = request.Headers["Authorization"] ?? "";
            bool authorised = relay ? auth.StartsWith("Basic ") : auth.StartsWith("Bearer ") && _tokens.Contains(auth.Substring(7).Trim());
            if (!authorised)
            {
                answer = Error("JSU_INVALID_TOKEN", "Neplatný nebo chybějící přístupový token.");
                return 401;
            }

            var query = HttpUtility.ParseQueryString(request.Url.Query);
            JObject data = Unwrap(body);
            var lower = segments.Select(s => s.ToLowerInvariant()).ToList();

            if (lower.LastOrDefault() == "health")
            {
                answer = new JObject { ["status"] = "UP", ["datum"] = DateTime.Now.ToString("s") };
                return 200;
            }
            int codeList = lower.FindIndex(s => s.StartsWith("ciselnik") || s == "termx");
            if (codeList >= 0)
                return CodeList(lower, codeList, query, data, out answer);
            if (lower.Contains("opravneni") && lower.LastOrDefault() == "over")
                return Authorisation(query, out answer);

            // Collection: the path up to the first action, without version and id segments.
            var collection = new List<string>();
            string action = null, id = null;
            foreach (string seg in segments)
            {
                string s = seg.ToLowerInvariant();
                if (s == "api" || (s.Length <= 3 && s.StartsWith("v") && s.Skip(1).All(char.IsDigit))) continue;
                if (Guid.TryParse(seg, out _) || (seg.All(char.IsDigit) && seg.Length > 0)) { id = seg; continue; }
                if (action == null && (SearchActions.Concat(CreateActions).Concat(UpdateActions).Concat(OtherActions).Any(a => s.StartsWith(a))))
                {
                    action = s;
                    continue;
                }
                if (action == null) collection.Add(s);
            }
            id = id ?? query["Id"] ?? query["id"] ?? (string)data["id"];
            string key = string.Join("/", collection);
            if (!_records.TryGetValue(key, out var list)) _records[key] = list = new List<JObject>();
            if (action == "ztotoznihromadne" || action == "ztotoznenihromadne")
                return BulkIdentification(key, list, action, request.ContentType, body, data, out answer);

            string method = request.HttpMethod;
            // The emergency record ("emergentniZaznam/vyhledat") is put together from the patient's
            // records of each of its sections held (blood group, allergies, ...), one array a section.
            if (key.EndsWith("emergentnizaznam") && action == "vyhledat")
            {
                var zaznam = new JObject { ["rid"] = data["rid"] ?? query["rid"] };
                foreach (var section in _records.Where(c => c.Key.StartsWith(key + "/") && !c.Key.Substring(key.Length + 1).Contains("/")).ToList())
                {
                    int status = Search(section.Value, null, action, data, query, out var part);
                    if (status != 200) { answer = part; return status; }
                    zaznam[section.Key.Substring(key.Length + 1)] = part["vysledky"];
                }
                answer = zaznam;
                return 200;
            }
            if (action != null && SearchActions.Any(a => action.StartsWith(a)) || method == "GET")
                return Search(list, id, action, data, query, out answer);
            if (method == "POST" && (action == null || CreateActions.Any(a => action.StartsWith(a))))
            {
                // A generation ("generovat", e.g. temporary RIDs) makes as many records as "pocet" asks.
                var made = new JArray();
                for (int i = 0; i < (action == "generovat" ? Math.Max((int?)data["pocet"] ?? 1, 1) : 1); i++)
                {
                    var record = (JObject)data.DeepClone();
                    record["id"] = Guid.NewGuid().ToString();
                    record["verze"] = 1;
                    record["stav"] = "AKTIVNI";
                    record["datumVytvoreni"] = DateTime.Now.ToString("s");
                    if (key.EndsWith("pacient") && record["rid"] == null) record["rid"] = (_nextRid++).ToString();
                    if (key.Contains("ezca2") && action == "vystavit") CertificateAuthority.Issue(record, (string)data["heslo"] ?? "");
                    list.Add(record);
                    made.Add(record);
                }
                answer = action == "generovat" ? new JObject { ["celkem"] = made.Count, ["vysledky"] = made } : made[0];
                return 201;
            }

            // A record is named by its id, or (patients' changes) by the rid the request carries.
            string rid = id == null ? (string)data["rid"] : null;
            JObject found = id == null && rid == null ? null : list.FirstOrDefault(r => (string)r["id"] == (id ?? rid) || (string)r["rid"] == (id ?? rid));
            if (found == null)
            {
                // Claims on data, merges and other requests that name no record are accepted as
                // requests of their own, kept apart from the records (in "<collection>/<action>").
                if (id == null && method == "POST")
                {
                    var zadost = new JObject { ["id"] = Guid.NewGuid().ToString(), ["stav"] = "PRIJATO", ["akce"] = action, ["data"] = data };
                    if (!_records.TryGetValue(key + "/" + action, out var requests)) _records[key + "/" + action] = requests = new List<JObject>();
                    requests.Add(zadost);
                    answer = zadost;
                    return 200;
                }
                answer = Error("ZAZNAM_NENALEZEN", $"Záznam '{id}' v '{key}' neexistuje.");
                return 404;
            }
            string verze = query["VerzeRadku"] ?? (string)data["verze"] ?? (string)data["verzeRadku"];
            if (verze != null && verze != (string)found["verze"])
            {
                answer = Error("KONFLIKT_VERZE", $"Záznam má verzi {found["verze"]}, požadavek {verze}.");
                return 409;
            }
            if (method == "PUT" || (action != null && UpdateActions.Any(a => action.StartsWith(a))))
                found.Merge(data, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            else
                found["stav"] = (action ?? method).ToUpperInvariant();
            found["verze"] = (int)found["verze"] + 1;
            answer = found;
            return 200;
        }

        // Bulk identification: a multipart form with the request's fields and one file of patients
        // (a header line of field names, then one patient a line, ';'-separated). Each line is
        // identified against the patients held; the request is kept with its results, which the
        // results route answers by "idZadosti".
        private int BulkIdentification(string key, List<JObject> patients, string action, string contentType, string body, JObject data, out JToken answer)
        {
            if (!_records.TryGetValue(key + "/ztotoznihromadne", out var requests)) _records[key + "/ztotoznihromadne"] = requests = new List<JObject>();
            if (action == "ztotoznenihromadne")
            {
                answer = requests.FirstOrDefault(r => (string)r["id"] == (string)data["idZadosti"]) ?? (JToken)Error("ZAZNAM_NENALEZEN", $"Žádost '{data["idZadosti"]}' neexistuje.");
                return answer["id"] == null ? 404 : 200;
            }
            string boundary = (contentType ?? "").Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="))?.Substring(9).Trim('"');
            if (string.IsNullOrEmpty(boundary) || !contentType.StartsWith("multipart/form-data"))
            {
                answer = Error("CHYBNY_FORMAT", "Žádost musí být multipart/form-data s hranicí částí (boundary).");
                return 400;
            }
            var fields = new JObject();
            string file = null;
            foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                string headers = part.Substring(0, split), value = part.Substring(split + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                if (headers.Contains("filename=")) file = value;
                else fields[Regex.Match(headers, "name=\"([^\"]*)\"").Groups[1].Value] = value;
            }
            var lines = (file ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2)
            {
                answer = Error("CHYBI_SOUBOR", "Žádost neobsahuje soubor s pacienty.");
                return 400;
            }
            string[] names = lines[0].Split(';').Select(n => n.Trim().ToLowerInvariant()).ToArray();
            var results = new JArray();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] values = lines[i].Split(';');
                var criteria = names.Select((n, c) => new KeyValuePair<string, string>(n, c < values.Length ? values[c].Trim() : "")).Where(c => c.Value != "").ToList();
                var hits = patients.Where(r => criteria.All(c => Leaves(r).Any(l => l.Key == c.Key && Same(l.Value, c.Value)))).ToList();
                results.Add(new JObject
                {
                    ["radek"] = i,
                    ["stav"] = hits.Count == 1 ? "ZTOTOZNEN" : hits.Count == 0 ? "NEZTOTOZNEN" : "NEJEDNOZNACNY",
                    ["rid"] = hits.Count == 1 ? hits[0]["rid"] : null,
                });
            }
            var zadost = new JObject
            {
                ["id"] = (string)fields["ZadostInfo.ZadostId"] ?? Guid.NewGuid().ToString(),
                ["stav"] = "ZPRACOVANO",
                ["zadost"] = fields,
                ["celkem"] = results.Count,
                ["ztotozneno"] = results.Count(r => (string)r["stav"] == "ZTOTOZNEN"),
                ["vysledky"] = results,
            };
            requests.Add(zadost);
            answer = zadost;
            return 200;
        }

        private static JObject Unwrap(string body)
        {
            if (string.IsNullOrWhiteSpace(body)) return new JObject();
            JToken token;
            try { token = JToken.Parse(body); } catch (JsonException) { return new JObject(); }
            if (token is JObject obj)
                return (obj["zadostData"] ?? obj["ZadostData"] ?? obj["data"]) as JObject ?? obj;
            return new JObject { ["items"] = token };
        }

        private int Search(List<JObject> list, string id, string action, JObject data, System.Collections.Specialized.NameValueCollection query, out JToken answer)
        {
            if (id != null)
            {
                var one = list.FirstOrDefault(r => (string)r["id"] == id || (string)r["rid"] == id);
                answer = one ?? (JToken)Error("ZAZNAM_NENALEZEN", $"Záznam '{id}' neexistuje.");
                return one == null ? 404 : 200;
            }
            var criteria = Leaves(data).Concat(query.AllKeys.Where(k => k != null).Select(k => new KeyValuePair<string, string>(k.ToLowerInvariant(), query[k])))
                .Where(c => !string.IsNullOrEmpty(c.Value) && !NoCriteria.Contains(c.Key) && !bool.TryParse(c.Value, out _))
                .ToList();
            if (criteria.Count == 0 && action != "katalog") // a catalogue with no filter lists all it holds
            {
                answer = Error("CHYBI_KRITERIA", "Vyhledání potřebuje alespoň jedno kritérium.");
                return 400;
            }
            var hits = list.Where(r =>
            {
                var leaves = Leaves(r).ToLookup(l => l.Key, l => l.Value);
                return criteria.All(c => c.Key == "datumod" || c.Key == "oddata" || c.Key == "datumdo" ? InRange((string)r["datumVytvoreni"], c.Key, c.Value)
                    : c.Key == "typseznamu" ? !c.Value.Equals("PLATNE", StringComparison.OrdinalIgnoreCase) || (DateTime?)r["platnostDo"] > DateTime.Now
                    : leaves[c.Key].Any(v => Same(v, c.Value)));
            }).ToList();
            // The state of one certificate request is answered as the request itself.
            answer = action == "stav" && hits.Count == 1 ? hits[0] : new JObject { ["celkem"] = hits.Count, ["vysledky"] = new JArray(hits) };
            return 200;
        }

        private static bool Same(string stored, string wanted)
        {
            if (string.Equals(stored, wanted, StringComparison.OrdinalIgnoreCase)) return true;
            return DateTime.TryParse(stored, out var a) && DateTime.TryParse(wanted, out var b) && a.Date == b.Date && (a.TimeOfDay == TimeSpan.Zero || b.TimeOfDay == TimeSpan.Zero);
        }

        // A date range ("datumOd"/"datumDo", the notifications' "odData") bounds the record's creation
        // date; an upper bound with no time of day takes in that whole day.
        private static bool InRange(string created, string bound, string value)
        {
            var styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
            if (!DateTime.TryParse(created, CultureInfo.InvariantCulture, styles, out var made) || !DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out var limit))
                return false;
            return bound != "datumdo" ? made >= limit : limit.TimeOfDay == TimeSpan.Zero ? made.Date <= limit : made <= limit;
        }

        private static IEnumerable<KeyValuePair<string, string>> Leaves(JToken token)
        {
            foreach (var value in token.SelectTokens("..*").OfType<JValue>().Concat(token is JValue v ? new[] { v } : new JValue[0]))
            {
                var property = value.Parent as JProperty;
                if (property == null || value.Value == null) continue;
                string text = value.Type == JTokenType.Date ? ((DateTime)value).ToString("s") : value.ToString();
                yield return new KeyValuePair<string, string>(property.Name.ToLowerInvariant(), text);
                // The id of a nested object is also named after it: "prijemce": [{ "id": … }] answers "idPrijemce".
                var owner = property.Parent?.Parent is JArray array ? array.Parent : property.Parent?.Parent;
                if (property.Name == "id" && owner is JProperty named)
                    yield return new KeyValuePair<string, string>("id" + named.Name.ToLowerInvariant(), text);
            }
        }

        private int CodeList(List<string> lower, int index, System.Collections.Specialized.NameValueCollection query, JObject data, out JToken answer)
        {
            string name = index + 1 < lower.Count ? lower[index + 1] : query["kod"] ?? (string)data["kod"];
            if (name == null || name == "seznam" || name == "ciselnik" && lower[index] == "termx")
            {
                name = lower[index] == "termx" ? query["kod"] ?? (string)data["kod"] : null;
                if (name == null)
                {
                    answer = new JObject { ["ciselniky"] = new JArray(_codeLists.Properties().Select(p => new JObject { ["kod"] = p.Name, ["pocet"] = ((JArray)p.Value).Count })) };
                    return 200;
                }
            }
            var items = _codeLists.Properties().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value as JArray;
            if (items == null)
            {
                answer = Error("CISELNIK_NENALEZEN", $"Číselník '{name}' neexistuje.");
                return 404;
            }
            answer = new JObject { ["kod"] = name, ["polozky"] = items };
            return 200;
        }

        // Authorisation check (KRO, GET ".../Opravneni/Over" with the two persons' roles and values in the query):
        // each person is looked up among the records held (role PACIENT among the patients by rid, any other
        // role among the workers by KRZP id); authorised when both are held and a record held names both values
        // (an assessment, a health record, a referral the worker filed for the patient).
        private int Authorisation(System.Collections.Specialized.NameValueCollection query, out JToken answer)
        {
            JObject Person(string side)
            {
                bool patient = string.Equals(query[side + "Role"], "PACIENT", StringComparison.OrdinalIgnoreCase);
                return _records.TryGetValue(patient ? "krp/pacient" : "krzp/pracovnik", out var held)
                    ? held.FirstOrDefault(r => (string)r[patient ? "rid" : "krzpId"] == query[side + "Hodnota"]) : null;
            }
            string granting = query["OpravnujiciOsobaHodnota"], authorised = query["OpravnenaOsobaHodnota"];
            JObject grantor = Person("OpravnujiciOsoba"), grantee = Person("OpravnenaOsoba");
            bool related = grantor != null && grantee != null && _records.Where(c => c.Key != "krp/pacient" && c.Key != "krzp/pracovnik")
                .SelectMany(c => c.Value).Select(r => Leaves(r).Select(l => l.Value).ToList()).Any(v => v.Contains(granting) && v.Contains(authorised));
            answer = new JObject { ["idSluzbyEZ"] = query["IdSluzbyEZ"], ["idTypuDokumentace"] = query["IdTypuDokumentace"], ["opravneno"] = related };
            if (!related)
                answer["duvod"] = grantor == null ? $"Oprávňující osoba '{granting}' není v registru." : grantee == null
                    ? $"Oprávněná osoba '{authorised}' není v registru." : "Žádný záznam neuvádí obě osoby.";
            return 200;
        }

        // Token endpoint: a client-assertion JWT (RS256) whose x5c header holds the signing
        // certificate, within its validity, gives a Bearer token for the direct calls.
        private int Token(string body, out JToken answer)
        {
            var form = HttpUtility.ParseQueryString(body);
            string assertion = form["client_assertion"];
            string[] parts = assertion?.Split('.');
            if (form["grant_type"] != "client_credentials" || parts == null || parts.Length != 3)
            {
                answer = new JObject { ["error"] = "invalid_request" };
                return 400;
            }
            try
            {
                var header = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[0])));
                var payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
                var certificate = new X509Certificate2(Convert.FromBase64String((string)header["x5c"][0]));
                using (RSA rsa = certificate.GetRSAPublicKey())
                {
                    bool valid = rsa.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), FromBase64Url(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    if (!valid || (long)payload["exp"] < now)
                    {
                        answer = new JObject { ["error"] = "invalid_client" };
                        return 400;
                    }
                }
            }
            catch (Exception)
            {
                answer = new JObject { ["error"] = "invalid_client" };
                return 400;
            }
            string token = Guid.NewGuid().ToString("N");
            _tokens.Add(token);
            answer = new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 300 };
            return 200;
        }

        private static byte[] FromBase64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
        }
    }
}
