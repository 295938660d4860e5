// Stand-in for the health registries' REST APIs that the isin library calls: ISIN v1 (patients,
// vaccinations, code lists, NRZP workers, COVID tests, medicine requests), eOčkování v2 (patients,
// doses, code lists, infectious-disease and SARI reports), ARI examinations, ISCL treatments,
// NRPZS free beds and KSRZIS requests. It keeps what it is sent in memory, by registry and kind,
// and answers searches from those records. Shapes follow what the library's callers read.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace IsinApi
{
    /// <summary>One answer: HTTP status, content type and body.</summary>
    public class Answer
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        public static Answer Json(JToken json, int status = 200) =>
            new Answer { Status = status, Body = Encoding.UTF8.GetBytes(json.ToString(Newtonsoft.Json.Formatting.None)) };

        public static Answer Error(int status, string message, params string[] errors) =>
            Json(new JObject
            {
                ["statusCode"] = status.ToString(),
                ["errorMessage"] = message,
                ["errors"] = new JArray(errors.Select(e => (object)new JObject { ["message"] = e }).ToArray())
            }, status);
    }

    public class Registry
    {
        /// <summary>Path prefix → registry name. Longest prefix first.</summary>
        static readonly (string prefix, string registry)[] Roots =
        {
            ("api/v2/HlaseniInfekcnihoOnemocneniLuzkovaPece", "sari"),
            ("api/v2/hlaseniInfekcnihoOnemocneni", "hlaseni"),
            ("Registr/ISCL/api/Ciselniky", "ciselniky"),
            ("Registr/ARI/api/v1", "ari"),
            ("Registr/ISCL/api", "iscl"),
            ("Registr/NRPZS/v1/ObsazenostLuzek", "luzka"),
            ("Registr/NRPZS/ObsazenostLuzek", "luzka"),
            ("Registr/NRPZS/v1/Status", "status"),
            ("Registr/NRPZS/Status", "status"),
            ("api/v1/lekovezadanky", "lekovezadanky"),
            ("api/v1/covidtesty", "covidtesty"),
            ("api/v1/ciselniky", "ciselniky"),
            ("api/v2/ciselniky", "ciselniky"),
            ("api/v1/vakcinace", "vakcinace"),
            ("api/v2/vakcinace", "vakcinace"),
            ("api/v1/pacienti", "pacienti"),
            ("api/v2/pacienti", "pacienti"),
            ("api/v1/nrzp", "nrzp"),
            ("module-alive", "status"),
            ("CudZadanka", "ksrzis"),
            ("reservatic/api/nis/v3", "reservatic"),
            ("api/nis/v3", "reservatic"),
            ("api/v2", "status"),
        };

        /// <summary>Query names that carry the caller's identity or paging, not a search value.</summary>
        static readonly HashSet<string> NotFilters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "pcz", "pracovnikNrzpCislo", "pracovnikRodneCislo", "pracovnikJmeno", "pracovnikPrijmeni",
            "pracovnikTitulPred", "pracovnikTitulZa", "maxPocetZaznamu", "vynechPocetZaznamu", "pin", "icp",
        };

        /// <summary>Query names that state a condition on a record rather than name one of its fields.</summary>
        static readonly Dictionary<string, Func<JObject, string, bool>> Conditions = new Dictionary<string, Func<JObject, string, bool>>(StringComparer.OrdinalIgnoreCase)
        {
            ["vcetneOdebranych"] = (r, v) => Same(v, "true") || (bool?)r["odebran"] != true,
            ["datumOd"] = (r, v) => Date(r["datumPlanovanehoOckovani"]) >= Date(v),
            ["datumDo"] = (r, v) => Date(r["datumPlanovanehoOckovani"]) <= Date(v),
            ["datumNarozeniOd"] = (r, v) => Date(r["datumNarozeni"]) >= Date(v),
            ["datumNarozeniDo"] = (r, v) => Date(r["datumNarozeni"]) <= Date(v),
            ["jenCizince"] = (r, v) => !Same(v, "true") || (bool?)r["jeCizinec"] == true,
            // A passport's issuing state, where the record names none, is the state of citizenship.
            ["statVydani"] = (r, v) => Same((string)(r["statVydani"] ?? r["zemeObcanstviKod"]), v),
            // NRZP asks for a worker by number; the register keeps it as nrzpCislo.
            ["pracovnikCislo"] = (r, v) => Same((string)r["nrzpCislo"], v),
        };

        static DateTime? Date(object value) => DateTime.TryParse(value?.ToString(), out var date) ? date : (DateTime?)null;

        readonly object _lock = new object();
        readonly List<JObject> _records = new List<JObject>();
        readonly JObject _codeLists;
        int _next = 1000;

        public Registry(JObject codeLists)
        {
            _codeLists = codeLists ?? new JObject();
            // What the registries hold before any caller writes: the population register's
            // patients, and the NRZP health workers, from the data file.
            foreach (var patient in (_codeLists["Pacienti"] as JArray ?? new JArray()).OfType<JObject>())
                Store("pacienti", "pacient", (JObject)patient.DeepClone());
            foreach (var worker in (_codeLists["Pracovnici"] as JArray ?? new JArray()).OfType<JObject>())
                Store("nrzp", "pracovnik", (JObject)worker.DeepClone());
        }

        public static Registry FromFile(string path) =>
            new Registry(File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null);

        /// <summary>Records of one registry (and kind), for a look from outside.</summary>
        public IList<JObject> Records(string registry, string kind = null)
        {
            lock (_lock)
                return _records.Where(r => (string)r["_registr"] == registry && (kind == null || (string)r["_druh"] == kind)).ToList();
        }

        public Answer Handle(string httpMethod, string path, NameValueCollection query, string body, string accept)
        {
            path = Uri.UnescapeDataString((path ?? "").Trim('/'));
            if (path.StartsWith("isin/", StringComparison.OrdinalIgnoreCase)) path = path.Substring(5);
            var root = Roots.FirstOrDefault(r => path.Equals(r.prefix, StringComparison.OrdinalIgnoreCase) ||
                                                 path.StartsWith(r.prefix + "/", StringComparison.OrdinalIgnoreCase));
            if (root.prefix == null) return Answer.Error(404, $"Služba '{path}' neexistuje.");
            var rest = path.Length > root.prefix.Length ? path.Substring(root.prefix.Length + 1) : "";
            var segments = rest.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var method = segments.Count > 0 ? segments[0] : "";
            var args = segments.Skip(1).ToList();
            if (root.registry == "ksrzis") method = "CudZadanka";
            // An infectious-disease report is changed (PUT) or deleted (DELETE) by its number in the path.
            if (root.registry == "hlaseni" && method != "") { args.Insert(0, method); method = httpMethod.Equals("PUT", StringComparison.OrdinalIgnoreCase) ? "Zmenit" : ""; }
            // The ARI list names its filters in the path: Vysetreni/Seznam/icp/X/pcz/Y (the provider's examinations).
            if (root.registry == "ari" && method == "Vysetreni" && args.FirstOrDefault() == "Seznam")
            {
                var parts = rest.Split('/');
                query = new NameValueCollection();
                for (int i = 2; i + 1 < parts.Length; i += 2) query["zarizeniBase." + parts[i]] = parts[i + 1];
                if (string.IsNullOrEmpty(query["zarizeniBase.icp"]) || string.IsNullOrEmpty(query["zarizeniBase.pcz"]))
                    return Answer.Error(400, "Požadavek obsahuje chyby.", "IČP i PČZ jsou povinné.");
                args.Clear();
            }
            JObject data = null;
            if (!string.IsNullOrWhiteSpace(body))
            {
                try { data = JToken.Parse(body) as JObject; }
                catch (Newtonsoft.Json.JsonException) { return Answer.Error(400, "Tělo požadavku není platný JSON."); }
            }

            lock (_lock)
            {
                if (method.Equals("Info", StringComparison.OrdinalIgnoreCase) || method.Equals("Probe", StringComparison.OrdinalIgnoreCase))
                    return Answer.Json(new JObject { ["stav"] = "OK", ["registr"] = root.registry, ["cas"] = DateTime.Now.ToString("s") });
                if (method == "Ciselniky" && args.Count > 0) return CodeList(args[0], query);
                if (root.registry == "iscl") return Treatment(method, args.FirstOrDefault() ?? "", data);
                if (root.registry == "reservatic") return Booking(method, query);
                if (root.registry == "luzka") return method.StartsWith("Nacti", StringComparison.Ordinal) ? CodeList(method, query) : FreeBeds(data);
                if (root.registry == "sari" && method == "vypis") return SariList(args.FirstOrDefault(), query);
                switch (root.registry)
                {
                    case "status":
                        return Answer.Json(new JObject { ["stav"] = "OK", ["popis"] = "Služba je dostupná.", ["cas"] = DateTime.Now.ToString("s"), ["zaznamu"] = _records.Count });
                    case "ciselniky":
                        return CodeList(method == "Nacti" && args.Count > 0 ? args[0] : method, query);
                }

                var kind = KindOf(root.registry, method);
                switch (httpMethod.ToUpperInvariant())
                {
                    case "GET":
                    case "OPTIONS":
                        return Read(root.registry, kind, method, args, query, accept);
                    case "DELETE":
                        return Delete(root.registry, kind, args, data);
                    default:
                        return Write(root.registry, kind, method, args, query, data);
                }
            }
        }

        /// <summary>The kind of record a method works on, from the words in its name.</summary>
        static string KindOf(string registry, string method)
        {
            var m = method.ToLowerInvariant();
            if (m.Contains("docasn")) return "kontraindikaceDocasna";
            if (m.Contains("kontraindikac")) return "kontraindikace";
            if (m.Contains("seznam") && registry == "vakcinace") return "seznam";
            if (m.Contains("registraci")) return "seznam";
            if (m.Contains("davk") || m == "stavdavky" || m == "ockovaciprukaz" || m == "chybyodeslani") return "davka";
            switch (registry)
            {
                case "pacienti": return "pacient";
                case "vakcinace": return "vakcinace";
                case "nrzp": return "pracovnik";
                case "luzka": return "luzko";
                case "sari": return m == "" ? "vstupni" : m.Split('/')[0];
                default: return "zaznam";
            }
        }

        Answer CodeList(string name, NameValueCollection query)
        {
            if (name.StartsWith("Nacti", StringComparison.Ordinal) && name.Length > 5) name = name.Substring(5);
            var list = _codeLists.Properties().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value as JArray;
            if (list == null) return Answer.Error(404, $"Číselník '{name}' neexistuje.");
            IEnumerable<JToken> items = list;
            var text = query["hledanyText"] ?? query["text"] ?? query["nazev"] ?? query["textKVyhledani"];
            if (!string.IsNullOrEmpty(text))
                items = items.Where(i => i.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            // Any other value names a field of the item (ico, icp …): an item without that field does not match;
            // only a source (zdroj) leaves the items that name none, which belong to every source.
            var paging = new[] { "hledanyText", "text", "nazev", "textKVyhledani", "maxPocetZaznamu", "vynechPocetZaznamu", "pocetZaznamu" };
            foreach (var key in query.AllKeys.Where(k => k != null && !string.IsNullOrEmpty(query[k]) && (k == "icp" || !NotFilters.Contains(k)) && !paging.Contains(k, StringComparer.OrdinalIgnoreCase)))
                items = items.Where(i => (key.Equals("zdroj", StringComparison.OrdinalIgnoreCase) && i[key] == null) || Same((string)i[key], query[key])).ToList();
            int.TryParse(query["vynechPocetZaznamu"], out var skip);
            var take = int.TryParse(query["maxPocetZaznamu"] ?? query["pocetZaznamu"], out var max) && max > 0 ? max : int.MaxValue;
            return Answer.Json(new JArray(items.Skip(skip).Take(take)));
        }

        Answer Read(string registry, string kind, string method, List<string> args, NameValueCollection query, string accept)
        {
            var found = Find(registry, kind, args, query).ToList();
            // Listing by pracovnik: "my" patients and vaccinations are all that this caller wrote.
            if (method.StartsWith("NacistMoj", StringComparison.Ordinal) || method == "VyhledatMePacienty")
                found = Find(registry, kind, new List<string>(), query).ToList();

            if (method.EndsWith("Pdf", StringComparison.OrdinalIgnoreCase))
            {
                if (found.Count == 0) return Answer.Error(404, "Záznam pro doklad nenalezen.");
                return new Answer { ContentType = "application/pdf", Body = Pdf.Document(method, found.Concat(Related(found)).ToList()) };
            }
            if ((accept ?? "").StartsWith("text/plain", StringComparison.OrdinalIgnoreCase))
            {
                if (found.Count == 0) return Answer.Error(404, "Záznam nenalezen.");
                return new Answer { ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes((string)found[0]["id"]) };
            }
            if (registry == "pacienti" && method.StartsWith("Vyhledat", StringComparison.Ordinal) && !method.Contains("Seznam") && method != "VyhledatMePacienty")
            {
                if (method.EndsWith("DleId", StringComparison.Ordinal))
                    return found.Count == 1 ? Answer.Json(Public(found[0])) : Answer.Error(404, "Pacient nenalezen.");
                return Answer.Json(new JObject
                {
                    ["vysledek"] = found.Count == 1 ? "Nalezen" : found.Count == 0 ? "NenalezenZadnyPacient" : "NalezenoVicePacientu",
                    ["vysledekZprava"] = found.Count == 1 ? "Pacient nalezen." : found.Count == 0 ? "Pacient nenalezen." : "Nalezeno více pacientů, upřesněte údaje.",
                    ["pacient"] = found.Count == 1 ? Public(found[0]) : null,
                });
            }
            if (registry == "pacienti" && method == "OsobaNesplnujePodminkyTestovani")
                return found.Count == 1 ? Answer.Json(new JObject { ["pacientId"] = found[0]["id"], ["splnujePodminky"] = (bool?)found[0]["nesplnujePodminky"] != true }) : Answer.Error(404, "Pacient nenalezen.");
            if (method.StartsWith("JeMozne", StringComparison.Ordinal))
                return Answer.Json(new JObject { ["jeMozne"] = found.Count == 1 && !Records("vakcinace", "seznam").Any(s => (string)s["pacientId"] == args.FirstOrDefault() && (bool?)s["odebran"] != true) });
            if (method.Contains("DleId") || method == "NacistDavku" || method == "StavDavky" || method == "OveritZadanku" || method == "NacistDetailyPacienta"
                || (args.Count == 1 && registry != "vakcinace" && method.StartsWith("Nac", StringComparison.Ordinal) && !method.EndsWith("Pacienta", StringComparison.Ordinal)))
                return found.Count >= 1 ? Answer.Json(Public(found[0])) : Answer.Error(404, "Záznam nenalezen.");
            if (method == "OckovaciPrukaz")
            {
                var pacient = Find("pacienti", "pacient", new List<string> { query["cisloPacienta"] ?? "" }, new NameValueCollection()).FirstOrDefault();
                return pacient == null ? Answer.Error(404, "Pacient nenalezen.")
                    : Answer.Json(new JObject { ["pacient"] = Public(pacient), ["ockovani"] = new JArray(found.Select(Public)) });
            }
            return Answer.Json(new JArray(found.Select(Public)));
        }

        Answer Write(string registry, string kind, string method, List<string> args, NameValueCollection query, JObject data)
        {
            // Calls with the record's key in the path change that record (state, plan, removal).
            if (data == null || !data.HasValues)
            {
                if (args.Count == 0 && query.Count == 0) return Answer.Error(400, "Požadavek neobsahuje data.");
                if (method.StartsWith("Vytvor", StringComparison.Ordinal) || method.StartsWith("Pridat", StringComparison.Ordinal) || method.StartsWith("Zapsat", StringComparison.Ordinal))
                {
                    var created = new JObject { [registry == "vakcinace" || kind.StartsWith("kontra") ? "pacientId" : "id"] = args.FirstOrDefault() };
                    foreach (var key in query.AllKeys.Where(k => k != null && !NotFilters.Contains(k))) created[key] = query[key];
                    if (kind == "seznam" && Find("pacienti", "pacient", args, new NameValueCollection()).FirstOrDefault() == null)
                        return Answer.Error(404, "Pacient nenalezen.");
                    return Answer.Json(Public(Store(registry, kind, created)));
                }
                // A change names its record in the path. A deletion names it by its key (in the path or as cislo),
                // or by the patient in the path and a code in the query; no key, or an unknown one, finds nothing.
                JObject target;
                if (method.StartsWith("Smaz", StringComparison.Ordinal))
                {
                    var key = args.FirstOrDefault() ?? query["cislo"];
                    target = string.IsNullOrEmpty(key) ? null : _records.FirstOrDefault(r => (string)r["_registr"] == registry && Keys(r).Contains(key))
                        ?? (args.Count > 0 && query.AllKeys.Any(k => k != null && !NotFilters.Contains(k) && !string.IsNullOrEmpty(query[k])) ? Find(registry, kind, args, query).FirstOrDefault() : null);
                }
                else
                    target = args.Count == 0 ? null : Find(registry, kind, args.Take(1).ToList(), new NameValueCollection()).FirstOrDefault()
                             ?? Find(registry, null, args.Take(1).ToList(), new NameValueCollection()).FirstOrDefault();
                if (target == null) return Answer.Error(404, "Záznam nenalezen.");
                if (method.StartsWith("Smaz", StringComparison.Ordinal)) { _records.Remove(target); return Answer.Json(new JObject { ["vysledek"] = "OK", ["id"] = target["id"] }); }
                if (method.StartsWith("Odebrat", StringComparison.Ordinal)) target["odebran"] = true;
                if (method.StartsWith("ZmenStav", StringComparison.Ordinal) && args.Count > 1) target["stav"] = args[1];
                foreach (var key in query.AllKeys.Where(k => k != null && !NotFilters.Contains(k))) target[key] = query[key];
                target["zmeneno"] = DateTime.Now.ToString("s");
                return Answer.Json(Public(target));
            }

            // ARI keeps one examination per patient and day.
            if (registry == "ari" && method == "Vysetreni" && args.Count == 0
                && Records("ari").Any(r => (string)r["pacientRID"] == (string)data["pacientRID"] && (string)r["datumVysetreni"] == (string)data["datumVysetreni"]))
                return Answer.Error(409, "Vyšetření pacienta v tento den již je zapsáno.");
            var errors = Check(registry, kind, data).ToArray();
            if (errors.Length > 0) return Answer.Error(400, "Požadavek obsahuje chyby.", errors);

            // An existing record (same key) is changed, anything else is added.
            var existing = FindByKey(registry, data, args);
            if (existing != null)
            {
                existing.Merge(data, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                existing["zmeneno"] = DateTime.Now.ToString("s");
                return Answer.Json(Result(registry, existing));
            }
            if (method.StartsWith("Aktualizuj", StringComparison.Ordinal) || method.StartsWith("Zmen", StringComparison.Ordinal) || httpMethod(method) == "PUT")
                return Answer.Error(404, "Záznam ke změně nenalezen.");
            return Answer.Json(Result(registry, Store(registry, kind, (JObject)data.DeepClone())));
        }

        /// <summary>ISCL: treatments (Lecba) and administrations (Podani): Nova adds, Zmena changes, Storno cancels, Info searches.</summary>
        Answer Treatment(string kind, string action, JObject data)
        {
            kind = kind.ToLowerInvariant();
            if (data == null) return Answer.Error(400, "Požadavek neobsahuje data.");
            var key = (string)data["cisloLecby"] ?? (string)data["cisloPodani"];
            var existing = key == null ? null : Records("iscl", kind).FirstOrDefault(r => (string)r["cisloLecby"] == key || (string)r["cisloPodani"] == key);
            switch (action)
            {
                case "Nova":
                case "Nove":
                    var record = (JObject)data.DeepClone();
                    if (record.SelectToken("pacient.rid") == null && record.SelectToken("pacient.pacientRid") == null && record.SelectToken("pacient.prijmeni") == null)
                        return Answer.Error(400, "Požadavek obsahuje chyby.", "Pacient je povinný.");
                    var stored = Store("iscl", kind, record);
                    stored[kind == "lecba" ? "cisloLecby" : "cisloPodani"] = stored["cisloLecby"] ?? stored["cisloPodani"] ?? "L" + stored["id"];
                    return Answer.Json(Result("iscl", stored));
                case "Zmena":
                    if (existing == null) return Answer.Error(404, "Záznam ke změně nenalezen.");
                    existing.Merge(data);
                    return Answer.Json(Result("iscl", existing));
                case "Storno":
                    if (existing == null) return Answer.Error(404, "Záznam ke stornu nenalezen.");
                    existing["stav"] = "Stornovano";
                    return Answer.Json(Result("iscl", existing));
                default:
                    // The patient is named by RID, insurance number or name, at the top or under "pacient".
                    var wanted = new[] { "pacientRid", "cisloPojistence", "jmeno", "prijmeni" }
                        .Select(k => (key: k, value: (string)(data[k] ?? data["pacient"]?[k]))).Where(w => !string.IsNullOrEmpty(w.value)).ToList();
                    return Answer.Json(new JArray(Records("iscl", "lecba").Where(r => wanted.All(w => Same((string)r.SelectToken("pacient." + w.key), w.value))).Select(Public)));
            }
        }

        /// <summary>SARI: the provider's reports from a date on (all, or the current episodes' only), or one episode.</summary>
        Answer SariList(string which, NameValueCollection query)
        {
            DateTime.TryParse(query["datumHlaseniOd"], out var from);
            var reports = Records("sari").Where(r => string.IsNullOrEmpty(query["poskytovatelPCZ"]) || Values(r).Contains(query["poskytovatelPCZ"]))
                .Where(r => !DateTime.TryParse((string)r["datumHlaseni"], out var date) || date >= from)
                .Where(r => which != "aktualni" || !Records("sari", "ukonceni").Any(u => (string)u["idEpizody"] == (string)r["idEpizody"]))
                .Where(r => string.IsNullOrEmpty(query["typHlaseniSARI"]) || (string)r["_druh"] == query["typHlaseniSARI"]);
            if (which != null && which != "aktualni") reports = reports.Where(r => (string)r["idEpizody"] == which);
            return Answer.Json(new JObject
            {
                ["status"] = "OK",
                ["seznam"] = new JArray(reports.Select(r => new JObject
                {
                    ["stav"] = r["stav"] ?? "Aktivni", ["typ"] = r["_druh"], ["pacientRID"] = r["pacientRid"] ?? r["pacientRID"],
                    ["idHlaseni"] = r["idHlaseni"], ["idEpizody"] = r["idEpizody"], ["datumHlaseni"] = r["datumHlaseni"],
                }))
            });
        }

        /// <summary>Reservatic: the booking lists (services, calendars, reservations …), filtered by the query.</summary>
        Answer Booking(string list, NameValueCollection query)
        {
            var items = (_codeLists["reservatic"]?[list] as JArray)?.OfType<JObject>();
            if (items == null) return Answer.Error(404, $"'{list}' neexistuje.");
            DateTime.TryParse(query["date_from"], out var from);
            var to = DateTime.TryParse(query["date_to"], out var t) ? t : DateTime.MaxValue;
            items = items.Where(i => query.AllKeys.Where(k => k != null && i[k] != null && !string.IsNullOrEmpty(query[k])).All(k => Same((string)i[k], query[k])))
                .Where(i => !DateTime.TryParse((string)i["date"], out var date) || (date >= from && date <= to));
            return Answer.Json(new JObject { ["data"] = new JArray(items) });
        }

        /// <summary>
        /// NRPZS: a ward's report of its free beds (provider, ward, care form and field). The newest report of
        /// a ward replaces the older one; more free beds than beds is refused.
        /// </summary>
        Answer FreeBeds(JObject report)
        {
            if (report == null) return Answer.Error(400, "Požadavek neobsahuje data.");
            string value(string name) => (string)report.Properties().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
            if (int.TryParse(value("pocetVolnychLuzek"), out var free) && int.TryParse(value("celkovyPocetLuzek"), out var total) && free > total)
                return Answer.Error(400, "Požadavek obsahuje chyby.", "Počet volných lůžek převyšuje celkový počet lůžek.");
            var ward = new[] { "pcz", "pcdp", "kodOborPece", "kodFormaPece" };
            var existing = Records("luzka", "hlaseni").FirstOrDefault(r => ward.All(k => (string)r.Properties().FirstOrDefault(p => p.Name.Equals(k, StringComparison.OrdinalIgnoreCase))?.Value == value(k)));
            if (existing != null) _records.Remove(existing);
            return Answer.Json(Result("luzka", Store("luzka", "hlaseni", (JObject)report.DeepClone())));
        }

        static string httpMethod(string method) => method.EndsWith("/", StringComparison.Ordinal) ? "PUT" : "";

        Answer Delete(string registry, string kind, List<string> args, JObject data)
        {
            var key = args.FirstOrDefault() ?? (string)data?["cisloHlaseni"] ?? (string)data?["idHlaseni"] ?? (string)data?["id"];
            var target = key == null ? null : _records.FirstOrDefault(r => (string)r["_registr"] == registry && Keys(r).Contains(key));
            if (target == null) return Answer.Error(404, "Záznam ke smazání nenalezen.");
            _records.Remove(target);
            return Answer.Json(new JObject { ["vysledek"] = "OK", ["statusCode"] = "200", ["id"] = target["id"] });
        }

        /// <summary>What the registry refuses: a patient without a name, a dose without a patient or vaccine.</summary>
        static IEnumerable<string> Check(string registry, string kind, JObject data)
        {
            bool missing(params string[] names) => names.All(n => string.IsNullOrWhiteSpace((string)data.SelectToken(n)));
            if (registry == "pacienti" && kind == "pacient" && data["id"] == null)
            {
                if (missing("jmeno", "pacient.jmeno")) yield return "Jméno pacienta je povinné.";
                if (missing("prijmeni", "pacient.prijmeni")) yield return "Příjmení pacienta je povinné.";
            }
            if (registry == "vakcinace" && kind == "davka")
            {
                if (missing("cisloPacienta", "pacientId", "vakcinaceId")) yield return "Číslo pacienta je povinné.";
                if (missing("ockovaciLatkaKod", "ockovaciLatkaSUKLKod", "vakcina", "kod")) yield return "Očkovací látka je povinná.";
            }
        }

        JObject FindByKey(string registry, JObject data, List<string> args)
        {
            var keys = new[] { "id", "cisloDavky", "cisloHlaseni", "idHlaseni", "cisloZadanky", "cislo" }
                .Select(k => (string)data[k]).Concat(args).Where(k => !string.IsNullOrEmpty(k)).ToList();
            return keys.Count == 0 ? null : _records.FirstOrDefault(r => (string)r["_registr"] == registry && keys.Any(k => Keys(r).Contains(k)));
        }

        static IEnumerable<string> Keys(JObject r) =>
            new[] { "id", "cisloDavky", "cisloHlaseni", "idHlaseni", "cisloZadanky", "cislo" }.Select(k => (string)r[k]).Where(k => k != null);

        JObject Store(string registry, string kind, JObject record)
        {
            var id = (_next++).ToString();
            if (record["id"] == null || record["id"].Type == JTokenType.Null) record["id"] = (registry == "pacienti" ? "P" : "") + id;
            switch (registry)
            {
                case "vakcinace" when kind == "davka": record["cisloDavky"] = record["cisloDavky"] ?? "D" + id; break;
                case "hlaseni": record["cisloHlaseni"] = "H" + id; record["stav"] = "Prijato"; break;
                case "sari": record["idHlaseni"] = "S" + id; record["idEpizody"] = record["idEpizody"] ?? "E" + id; break;
                case "covidtesty":
                case "lekovezadanky":
                case "ksrzis": record["cisloZadanky"] = "Z" + id; break;
            }
            record["_registr"] = registry;
            record["_druh"] = kind;
            record["zalozeno"] = DateTime.Now.ToString("s");
            _records.Add(record);
            return record;
        }

        /// <summary>Records of the registry and kind whose values hold every path argument and every named query value.</summary>
        IEnumerable<JObject> Find(string registry, string kind, List<string> args, NameValueCollection query)
        {
            var filters = query.AllKeys.Where(k => k != null && !NotFilters.Contains(k) && !string.IsNullOrEmpty(query[k])).ToList();
            return _records.Where(r => (string)r["_registr"] == registry && (kind == null || (string)r["_druh"] == kind)
                && args.All(a => Values(r).Any(v => Same(v, a)))
                && filters.All(f => Conditions.TryGetValue(f, out var holds) ? holds(r, query[f]) : Same((string)r.SelectToken(f), query[f])));
        }

        /// <summary>The patient and the vaccinations that belong with the found records, for a certificate.</summary>
        IEnumerable<JObject> Related(List<JObject> found)
        {
            var ids = found.SelectMany(r => new[] { (string)r["pacientId"], (string)r["cisloPacienta"], (string)r["id"] }).Where(i => i != null).ToList();
            return _records.Where(r => !found.Contains(r) && (((string)r["_registr"] == "pacienti" && ids.Contains((string)r["id"]))
                || ((string)r["_registr"] == "vakcinace" && (ids.Contains((string)r["pacientId"]) || ids.Contains((string)r["cisloPacienta"]) || ids.Contains((string)r["vakcinaceId"])))));
        }

        static IEnumerable<string> Values(JToken token) =>
            token.Type == JTokenType.Object || token.Type == JTokenType.Array
                ? token.Children().SelectMany(c => c is JProperty p ? (p.Name.StartsWith("_") ? Enumerable.Empty<string>() : Values(p.Value)) : Values(c))
                : new[] { token.Type == JTokenType.Date ? ((DateTime)token).ToString("yyyy-MM-dd") : (string)token };

        static bool Same(string value, string wanted)
        {
            if (value == null || wanted == null) return false;
            string norm(string s) => s.Replace("/", "").Trim();
            return string.Equals(norm(value), norm(wanted), StringComparison.OrdinalIgnoreCase)
                   || (value.Length > 10 && value[4] == '-' && value.StartsWith(wanted, StringComparison.Ordinal));
        }

        static JObject Public(JObject record)
        {
            var copy = (JObject)record.DeepClone();
            copy.Remove("_registr");
            copy.Remove("_druh");
            return copy;
        }

        /// <summary>The answer to a stored report or record: the record with the registry's status.</summary>
        static JObject Result(string registry, JObject record)
        {
            var result = Public(record);
            result["statusCode"] = "200";
            if (registry == "vakcinace" && (string)record["_druh"] == "davka") return new JObject { ["vysledek"] = "OK", ["vysledekZprava"] = "Dávka uložena.", ["vakcinace"] = result, ["cisloDavky"] = result["cisloDavky"] };
            return result;
        }
    }
}
