/*
 * Holds the client's session data: settings read from the initialize document through
 * InitializeDocW, the client version, a per-instance client id and the logged-in user. The
 * XmlElement constructor wraps the document and keeps the assembly version. The string constructor
 * sets only the version, leaving initializeXml null, so the AIS and server properties fall back to
 * null, empty or Guid.Empty. Login parses a user string of the form number or number|authId into
 * the user number and the auth user id.
 */
using valvivex.nia.logger;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.nia
{
    [ComVisible(false)]
    public class ModulCore : IDisposable
    {
        public static class LoginInfoConstants
        {
            public const int USERNOTLOGGED = -1;
        }

        public InitializeDocW initializeXml { get; set; }

        /// <summary>
        /// Defaults to this assembly's version. Only the string constructor replaces it.
        /// </summary>
        private string _clientVer = typeof(ModulCore).Assembly.GetName().Version.ToString();

        /// <summary>
        /// A new GUID per instance, written as 32 hex digits without hyphens.
        /// </summary>
        private string clientId { get; set; } = Guid.NewGuid().ToString("N");

        private string _authUserId { get; set; } = String.Empty;

        /// <summary>
        /// Stays -1 until Login receives a valid number.
        /// </summary>
        private int _userId { get; set; } = LoginInfoConstants.USERNOTLOGGED;


        public ModulCore(string clientVer)
        {
            Logger.Method(new LoggerParams("clientVer", clientVer));
            _clientVer = clientVer;
        }

        /// <summary>
        /// Jméno serveru aplikačního modulu.
        /// </summary>
        public string ServerName
        {
            get
            {
                return this.initializeXml == null ? null : this.initializeXml.ServerName;
            }
        }

        /// <summary>
        /// Port serveru aplikačního modulu.
        /// </summary>
        public string ServerPort
        {
            get
            {
                return this.initializeXml == null ? null : this.initializeXml.ServerPort;
            }
        }

        /// <summary>
        /// Url serveru aplikačního modulu.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                string url = "";
                if (ServerPort == "8080")
                {
                    url = String.Format("http://{0}:{1}/", ServerName, ServerPort);
                }
                else
                {
                    url = String.Format("https://{0}:{1}/", ServerName, ServerPort);
                }

                return url;
            }
        }

        /// <summary>
        /// Grafické UID uživatele.
        /// </summary>
        public string AisAuthUserId
        {
            get
            {
                return _authUserId;
            }
        }

        /// <summary>
        /// Typ AIS.
        /// </summary>
        public string AisType
        {
            get
            {
                // The empty fallback applies only when there is no initialize document. With a
                // document lacking aisDb/aisType, the wrapped property throws.
                return this.initializeXml == null ? String.Empty : this.initializeXml.AisType;
            }
        }

        /// <summary>
        /// Url AIS.
        /// </summary>
        public string AisUrl
        {
            get
            {
                return this.initializeXml == null ? String.Empty : this.initializeXml.AisUrl;
            }
        }

        /// <summary>
        /// Identifikátor AIS
        /// </summary>
        public Guid AisDbId
        {
            get
            {
                // With an initialize document present, a missing or malformed AisDbid throws
                // ArgumentException instead of giving Guid.Empty.
                return this.initializeXml == null ? Guid.Empty : this.initializeXml.AisDbid;
            }
        }

        /// <summary>
        /// Číslo uživatele.
        /// </summary>
        public int AisUserId
        {
            get
            {
                return _userId;
            }
        }

        /// <summary>
        /// Identifikátor instance klienta.
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
        }

        /// <summary>
        /// Verze klienta.
        /// </summary>
        public string ClientVer
        {
            get
            {
                return this._clientVer;
            }
        }

        /// <summary>
        /// Název stanice.
        /// </summary>
        public string CompName
        {
            get
            {
                return System.Environment.MachineName;
            }
        }

        /// <summary>
        /// Vrací G2ExtendedInfo. Prozatím se nepoužívá.
        /// </summary>
        public string G2ExtendedInfo
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Konstruktor s parametrem DOM elementu notifikace o inicializaci aplikace flashe o dokumentu SWF.
        /// </summary>
        /// <remarks>
        /// Odpovídá specifikaci:
        /// <c>&lt;initializeDoc&gt;
        ///     &lt;AisDbid&gt;900713BABD7A43F08C883731803C6C94&lt;/AisDbid&gt;
        ///     &lt;NetType&gt;2&lt;/NetType&gt;
        ///     &lt;ServerPort&gt;8080&lt;/ServerPort&gt;
        /// &lt;/initializeDoc&gt;</c>
        /// </remarks>
        public ModulCore(XmlElement initializeDoc)
        {
            this.initializeXml = new InitializeDocW(initializeDoc);
            // The wrapper and this property refer to the same XmlElement, so
            // InitializeDocW.Dispose would also empty the element seen here.
            this.initializeDoc = initializeDoc;
        }

        public XmlElement initializeDoc { get; set; }

        /// <summary>
        /// The switch is named after the lowercased class name, and its default value "1" turns
        /// tracing on unless configuration says otherwise.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ModulCore).Name.ToLowerInvariant(), @"Protokoluje rozhranni " + typeof(ModulCore).ToString(), "1");

        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Login|{1}|{2}",
                ssIntf.DisplayName,
                DateTime.Now.ToString("o"),
                userId));

            int id;

            if (string.IsNullOrWhiteSpace(userId))
            {
                // An empty or blank userId logs the user out, but _authUserId is not cleared in
                // this branch.
                id = LoginInfoConstants.USERNOTLOGGED;
            }
            else
            {
                var userIdText = userId;

                var authUserId = String.Empty;

                char delimiter = '|';
                if (userId.Contains(delimiter.ToString()))
                {
                    // GraphicalUID moze obsahovat zname separatory a odpovedi by se tim rozbily.
                    // Proto je nutne provest odsekanou casti.
                    var splitedString = userId.Split(new[] { delimiter }, 2);
                    // Split with count 2 cuts only at the first bar. For example, "42|ab|c" gives
                    // the number text "42" and the auth id "ab|c".
                    userIdText = splitedString[0];
                    authUserId = splitedString[1];
                }

                if (!int.TryParse(userIdText, out id))
                {
                    // This throws before any field changes, so a non-numeric input leaves the
                    // previous login in place.
                    throw new ArgumentException("Očekáváno číslo uživatele.", "userId");
                }

                _authUserId = authUserId;
            }

            this._userId = id;

            if (string.IsNullOrWhiteSpace(_authUserId))
            {
                // Without an auth part, the auth id falls back to the number. For example, "42"
                // gives "42", and an empty login on a fresh instance gives "-1".
                _authUserId = id.ToString();
            }

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Login|{1}|{2}",
                ssIntf.DisplayName,
                DateTime.Now.ToString("o"),
                userId));
        }

        public void Dispose()
        {
            // Only drops the references; the wrapped element is not cleared because
            // InitializeDocW.Dispose is not called.
            this.initializeXml = null;
            this.initializeDoc = null;
        }
    }
}
