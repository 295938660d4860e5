using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using valvivex.clickbox;
using valvivex.lib.Common;
using valvivex.lib.CustomerData;
using valvivex.lib.Token;

namespace ClickboxExample
{
    /// <summary>
    /// What the host program holds: the library's ComStarter, its own core and token services, its
    /// window, and the institution it registered (uid and key from the registration answer, or
    /// given as uid=/key=).
    /// </summary>
    public sealed class Host : IDisposable
    {
        public static readonly string[] JobNames =
        {
            "health", "health-sync", "register", "change-account", "check", "detail", "status", "activate-link",
            "contract-fetch", "tariff-change", "tariff-check", "tariff-info", "ico-change", "ico-change-form",
            "send", "sync", "unsent", "inbox-count", "inbox", "read", "inbox-size", "outbox", "history", "monitor",
            "participants", "participants-async", "participants-file", "participants-version", "sso",
            "config-export", "config-import",
        };

        private readonly ComStarter starter;
        private readonly Form window;
        private readonly Dictionary<string, string> settings;
        private readonly string server;
        private readonly string port;
        private string uid;
        private string key;
        private string lastMessageId;

        public Host(string server, string port, Dictionary<string, string> settings)
        {
            this.server = server;
            this.port = port;
            this.settings = settings;
            settings.TryGetValue("uid", out uid);
            settings.TryGetValue("key", out key);
            window = new Form { Text = "Host", ShowInTaskbar = false };
            starter = new ComStarter();
            ComStarter.DlgOwner = window.Handle;
            // The host hands in its services: the core service it runs, and its token service,
            // which carries whatever licence the host has (this example has none, so the library
            // keeps no token service).
            starter.SetCoreService(new HostCoreService(server, port, "amicus", "https://127.0.0.1/ais"));
            starter.SetTokenService(new HostTokenService());
            starter.Init(InitializeDocument());
        }

        public bool HasTokenService => ComStarter.TokenService != null;

        private string InitializeDocument() =>
            "<initializeDoc><AisDbid>" + Guid.NewGuid() + "</AisDbid><NetType>1</NetType>" +
            "<ServerName>" + server + "</ServerName><ServerPort>" + port + "</ServerPort>" +
            "<aisDb><aisType>amicus</aisType><aisUrl>https://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>";

        private static string User(int timeout = 30000) =>
            "<user><serverID>1</serverID><timeout>" + timeout + "</timeout></user>";

        private string Account(params string[] more)
        {
            if (string.IsNullOrEmpty(uid))
                throw new InvalidOperationException("no institution yet: run 'register' first or give uid= and key=");
            return "<data><vxinstitutionuid>" + uid + "</vxinstitutionuid><institutionkey>" + key + "</institutionkey>" + string.Concat(more) + "</data>";
        }

        private string Setting(string name, string fallback) => settings.TryGetValue(name, out var value) ? value : fallback;

        private static string E(string name, object value) => "<" + name + ">" + System.Security.SecurityElement.Escape(value?.ToString() ?? "") + "</" + name + ">";

        public string Run(string job)
        {
            string output;
            int code;
            bool screens = job == "change-account" || job == "tariff-change" || job == "ico-change-form";
            if (screens && Setting("auto", "0") == "1")
                WizardUser.Start(Setting("shots", null));
            switch (job)
            {
                case "health": code = starter.TestServiceStr(User(), out output); break;
                case "health-sync": code = starter.TestServiceSyncStr(User(), out output); break;
                case "register": return Register();
                case "change-account":
                    code = starter.InstitutionChangeAccountStr((int)window.Handle, User(), Account(), out output);
                    break;
                case "check": code = starter.InstitutionCheckAccountStr(User(), Account(), out output); break;
                case "detail": code = starter.InstitutionDetailAccountStr(User(), Account(), out output); break;
                case "status": code = starter.InstitutionStatusStr(User(), Account(), out output); break;
                case "activate-link": code = starter.InstitutionActivateLinkStr(User(), Account(), out output); break;
                case "contract-fetch": code = starter.InstitutionContractFetchStr(User(), "<data>" + E("sapid", Setting("sapid", "")) + "</data>", out output); break;
                case "tariff-change": code = starter.ZmenaTarifuStr(User(), "<data>" + E("ico", Setting("ico", "25596641")) + "</data>", out output) ? 0 : 1; break;
                case "tariff-check": code = starter.TarifCheckStr(User(), Account(), out output); break;
                case "tariff-info": code = starter.TarifInfoStr(User(), "<data>" + E("ico", Setting("ico", "25596641")) + "</data>", out output); break;
                case "ico-change": code = starter.ZmenaIcoStr(User(), Account(E("ico", Setting("newico", "27082440"))), out output); break;
                case "ico-change-form":
                    // The form changes the organisation of the institution's current SAP id, as the server has it.
                    starter.InstitutionDetailAccountStr(User(), Account(), out string detail);
                    code = starter.ZmenaIcoWStr(User(), Account(E("oldsapid", Value(detail, "sapid")), E("ico", Setting("newico", "27082440"))), out output);
                    break;
                case "send":
                    code = starter.InboxSendNewMessageStr(User(), Account(E("recipient", Setting("recipient", uid)), E("subject", "Zpráva z příkladu"), E("body", "Dobrý den, posíláme výsledky.")), out output);
                    break;
                case "sync": code = starter.MessagesCacheSynchorizeStr(User(), Account(), out output); break;
                case "unsent": code = starter.InboxCountUnsendMessagesStr(User(), Account(), out output); break;
                case "inbox-count": code = starter.InboxCountNewMessagesStr(User(), Account(), out output); break;
                case "inbox":
                    code = starter.InboxListMessagesStr(User(), Account(), out output);
                    lastMessageId = Value(output, "id") ?? lastMessageId;
                    break;
                case "read": code = starter.InboxUpdateReadStr(User(), Account(E("id", lastMessageId ?? Setting("id", "1"))), out output); break;
                case "inbox-size": code = starter.InboxSizeStr(User(), Account(), out output); break;
                case "outbox": code = starter.OutboxListMessagesStr(User(), Account(), out output); break;
                case "history": code = starter.HistorieZpravStr(User(), Account(), out output); break;
                case "monitor": return Monitor();
                case "participants": code = starter.ParticipantsRefreshSyncStr(User(90000), out output); break;
                case "participants-async": code = starter.ParticipantsRefreshStr(User(), out output); break;
                case "participants-file": code = starter.ParticipantsFileStr(User(), out output); break;
                case "participants-version": code = starter.ParticipantsVersionStr(User(), out output); break;
                case "sso": output = starter.LoginLinkSsoStr(User(), Account()); code = output == null ? 1 : 0; break;
                case "config-export": code = starter.ConfigExportStr(User(), Account(), out output); break;
                case "config-import": code = starter.ConfigImportStr(User(), Account(), out output); break;
                default: throw new ArgumentException("unknown job " + job);
            }
            if (screens)
                WizardUser.Stop();
            return "return " + code + ": " + output;
        }

        /// <summary>The registration wizard, then the account it made is kept for the next jobs.</summary>
        private string Register()
        {
            string input = "<data>" + E("ico", Setting("ico", "25596641")) + E("availableico", Setting("ico", "25596641")) + E("sapid", Setting("sapid", "10025596")) + E("organisationname", Setting("name", "Ordinace Příklad s.r.o."))
                + E("zarizeni", Setting("name", "Ordinace Příklad s.r.o.")) + E("pracoviste", "Ambulance") + E("communicationemail", Setting("email", "ordinace@example.invalid"))
                + E("email", Setting("email", "ordinace@example.invalid")) + E("city", "Brno") + E("street", "Lidická") + E("popisne", "12")
                + E("postalcode", "602 00") + E("phoneoffice", "542 123 456") + E("phonemobile", "602 123 456") + E("tarif", "1")
                + "<doktor><firstname>Jana</firstname><lastname>Nováková</lastname><idclk>123456789</idclk><odb>001</odb><icp>12345678</icp><participant>1</participant></doktor></data>";
            if (Setting("auto", "0") == "1")
                WizardUser.Start(Setting("shots", null));
            int code = starter.InstitutionRegisterStr((int)window.Handle, User(), input, out string output);
            WizardUser.Stop();
            uid = Value(output, "vxinstitutionuid") ?? uid;
            key = Value(output, "institutionkey") ?? key;
            return "return " + code + ": " + output + Environment.NewLine + "uid=" + uid + " key=" + key;
        }

        /// <summary>The message-count monitor (Rx): started for the account, then asked for the count a few times.</summary>
        private string Monitor()
        {
            var observable = (IObservable<string>)starter.MonitorMessageCountStr(User(), Account());
            var counts = new List<string>();
            using (var done = new System.Threading.ManualResetEventSlim())
            using (observable.Subscribe(new Observer(counts.Add, done.Set)))
                done.Wait(30000);
            return "new messages seen: " + string.Join(", ", counts) + "; confirmed: " + starter.GetMessageCount();
        }

        private sealed class Observer : IObserver<string>
        {
            private readonly Action<string> next;
            private readonly Action done;
            public Observer(Action<string> next, Action done) { this.next = next; this.done = done; }
            public void OnNext(string value) => next(value);
            public void OnError(Exception error) => done();
            public void OnCompleted() => done();
        }

        private static string Value(string xml, string name)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xml);
                return doc.SelectSingleNode("//" + name)?.InnerText;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        public void Dispose()
        {
            starter.Dispose();
            window.Dispose();
        }
    }

    /// <summary>The host's core service: where its server is and what practice software it is; no licence.</summary>
    internal sealed class HostCoreService : ICoreService
    {
        public HostCoreService(string serverName, string serverPort, string aisType, string aisUrl)
        {
            Init(serverName, serverPort);
            InitAis(aisType, aisUrl);
        }

        public string AisType { get; private set; }
        public string AisUrl { get; private set; }
        public string ValvivexServerUrl => "https://" + ServerName + ":" + ServerPort + "/";
        public XmlElement Manifest => null;
        public Dictionary<string, int> Module { get; } = new Dictionary<string, int>();
        public string ServerName { get; private set; }
        public string ServerPort { get; private set; }
        public string Serial => null;
        public string Licence => null;
        public string LsmClid => null;

        public void Init(string serverName, string serverPort)
        {
            ServerName = serverName;
            ServerPort = serverPort;
        }

        public void InitAis(string aisType, string aisUrl)
        {
            AisType = aisType;
            AisUrl = aisUrl;
        }

        public bool? ShowBackup(object owner, string targetFile, string backupType, Guid? dbid) => null;
        public bool? ShowRestore(object owner, string sourceFile, string restoreType, Guid? dbid) => null;

        public bool AisGetInfoByUrl(out XmlElement AisManifest, out string ServerName, out string ServerPort, out Guid AisDbId)
        {
            AisManifest = null;
            ServerName = this.ServerName;
            ServerPort = this.ServerPort;
            AisDbId = Guid.Empty;
            return false;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The host's token service as it is on a desk with no licence: no licence information and no token.</summary>
    internal sealed class HostTokenService : ITokenService
    {
        public ILicenceInfo LicenceInfo { get; set; } = new NoLicence();
        public string DejToken(bool productionServer = true) => null;
        public string VyzadejToken(bool productionServer = true) => null;
        public TokenStatus Validate(string token, bool productionServer = true) => default(TokenStatus);
        public raldezo.Tokeny.ITokenReader Parse(string token) => null;

        private sealed class NoLicence : ILicenceInfo
        {
            public string CustomerID { get; set; }
            public string Serial => null;
            public string Licence => null;
            public string LsmClid => null;
        }
    }
}
