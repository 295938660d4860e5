/*
 * Reads server and AIS settings out of an initialization XML element and exposes them to the rest
 * of the module. InitializeDocW queries child elements by relative XPath. Each TryGet method
 * reports success as a bool, and the matching property throws ArgumentException when its TryGet
 * fails. ModulCore holds the client identity and the logged-in user. Once Initialize has been
 * called, its server and AIS properties read through an InitializeDocW; before that they read
 * backing fields set by their setters. Login turns a "number|authId" string into the numeric and
 * authentication user ids.
 */
using valvivex.lib;
using valvivex.lib.Certificates;
using valvivex.lib.cgmserver;
using valvivex.lib.service;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System;
using System.Diagnostics;
using System.Xml;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class InitializeDocW : IServerIDInitializeDoc
    {
        /// <summary>
        /// Root of the initialization document; every query below is relative to it, for example
        /// "AisDbid" or "aisDb/aisType". The constructor stores it without checking it.
        /// </summary>
        private XmlElement element { get; set; }

        public InitializeDocW(XmlElement initializeDoc)
        {
            element = initializeDoc;
        }

        /// <summary>
        /// Jednoznačný identifikátor aplikačního serveru systému AIS
        /// </summary>
        public Guid AisDbid
        {
            get
            {
                Guid result;
                // Defers to TryGetAisDbid, which trims the text and parses it as a Guid; a
                // missing, blank or unparsable value ends in the exception below.
                if (TryGetAisDbid(out result))
                {
                    return result;
                }
                else
                {
                    throw new ArgumentException("V initializeDoc není uveden AisDbid nebo je špatně naformátovaný");
                }
            }
        }
        /// <summary>
        /// Manifest klientské aplikace, který je obsažen v initializeDoc. V RIS od verze 3.18.12 je předáván jako seznam „aisDb“ elementů, [jednoduchý formulář]{aisDb Version="3.18.12" AisType="FINAIS" OldConnectionString="MedicalFinaisAccountingContext" UseADAuthentication="true" IsOnlyRISserver="false" ServerPort="3068"/},
        /// který se vždy generuje jen z prvního předaného elementu.
        /// </summary>
        public XmlElement Manifest
        {
            get
            {
                XmlElement manifest = null;
                try {
                    // SelectSingleNode returns only the first matching child, so when several
                    // aisDb elements are passed, only the first one becomes the manifest.
                    manifest = element.SelectSingleNode("aisDb") as XmlElement;
                }
                catch(Exception ex)
                {
                    // A failing query is only logged here; manifest stays null, so the caller
                    // still gets the ArgumentException below rather than the original exception.
                    Logger.Exception(ex);
                }
                if(manifest == null)
                {
                    throw new ArgumentException("V initializeDoc není uveden Manifest, tedy element aisDb");
                }
                return manifest;
            }
        }
        /// <summary>
        /// Název sítě (X.25, TCP/IP, TAPI, ISDN). valvivex.lib.BluetecNetwork.NetworkType
        /// </summary>
        public string NetType
        {
            get { string netType;
                // The text must parse as an int, but the trimmed text is returned rather than the
                // number; " 2 " yields "2".
                if(!TryGetNetType(out netType))
                {
                    throw new ArgumentException("V initializeDoc není uveden NetType nebo je špatně naformátovaný");
                }
                return netType;
            }
        }
        /// <summary>
        /// Název serveru v dané síti (název modemu, URL adresa apod)
        /// </summary>
        public string ServerName
        {
            get
            {
                string serverName;
                if (!TryGetServerName(out serverName))
                {
                    throw new ArgumentException("V initializeDoc není uveden ServerName nebo je špatně naformátovaný");
                }
                return serverName ?? String.Empty;
            }
        }
        /// <summary>
        /// Číslo portu/pro paralelní připojení, který je nepovinný parametr.
        /// </summary>
        public string ServerPort
        {
            get
            {
                string serverPort;
                if (!TryGetServerPort(out serverPort))
                {
                    throw new ArgumentException("V initializeDoc není uveden ServerPort nebo je špatně naformátovaný");
                }
                return serverPort ?? String.Empty;
            }
        }
        /// <summary>
        /// Informace o AIS systému
        /// </summary>
        public string AisType
        {
            get
            {
                string aisType;
                if(!TryGetAisType(out aisType))
                {
                    throw new ArgumentException("V initializeDoc není uveden AisType");
                }
                return aisType ?? string.Empty;
            }
        }

        public string AisUrl
        {
            get
            {
                string aisUrl;
                if(!TryGetAisUrl(out aisUrl))
                {
                    throw new ArgumentException("V initializeDoc není uveden AisUrl");
                }
                return aisUrl ?? string.Empty;
            }
        }

        public override string ToString()
        {
            // Reads five of the throwing properties, so formatting the object throws
            // ArgumentException if any of them is missing or malformed.
            return string.Format("InitializeDocW|{0}|{1}|{2}|{3}|{4}", AisDbid, NetType, ServerName, ServerPort, Manifest);
        }

        #region TryGet
        public bool TryGetAisDbid(out Guid aisDbId)
        {
            bool ret = true;
            // Assigned up front so the out parameter holds Guid.Empty on every failing path.
            aisDbId = Guid.Empty;
            try
            {
                XmlNode aisNode = element.SelectSingleNode("AisDbid");
                // The checks short-circuit in order: node missing, text blank, then trimmed text
                // not a Guid; any one of them makes the result false.
                if (aisNode == null || String.IsNullOrWhiteSpace(aisNode.InnerText) || !Guid.TryParse(aisNode.InnerText.Trim(), out aisDbId))
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            return ret;
        }

        public bool TryGetDentistConnectionString(out string result)
        {
            return TryGetPath("DentistConnectionString", out result);
        }

        /// <summary>
        /// Unlike TryGetAisDbid, this has no try/catch, so an exception from the XPath query
        /// reaches the caller.
        /// </summary>
        public bool TryGetDentistGuidZZ(out Guid result)
        {
            var ret = false;
            var aisNode = element.SelectSingleNode("DentistGuidZZ");
            if (aisNode == null || String.IsNullOrWhiteSpace(aisNode.InnerText))
            {
                result = Guid.Empty;
                ret = false;
            }
            else
            {
                // The bool comes straight from Guid.TryParse, which also sets result on failure.
                ret = Guid.TryParse(aisNode.InnerText, out result);
            }
            return ret;
        }

        public bool TryGetAisType(out string result)
        {
            // Reads the text of an aisType child element under the first aisDb element; an
            // attribute with that name is not read.
            return TryGetPath("aisDb/aisType", out result);
        }

        public bool TryGetAisUrl(out string result)
        {
            return TryGetPath("aisDb/aisUrl", out result);

        }

        public bool TryGetNetType(out string result)
        {
            bool bRet;
            var aisNode = element.SelectSingleNode("NetType");
            int iNetTpe;
            if (aisNode == null || String.IsNullOrWhiteSpace(aisNode.InnerText) || !int.TryParse(aisNode.InnerText.Trim(), out iNetTpe))
            {
                bRet = false;
                result = null;
            }
            else
            {
                // Parsing above only validates the value; the string kept here is the trimmed
                // text.
                result = aisNode.InnerText.Trim();
                bRet = true;
            }
            return bRet;
        }

        public bool TryGetServerName(out string serverName)
        {
            return TryGetPath("ServerName", out serverName);
        }

        public bool TryGetServerPort(out string result)
        {
            return TryGetPath("ServerPort", out result);
        }

        private bool TryGetPath(string path, out string result)
        {
            try
            {
                // The null-conditional chain gives null when element is null or the node is
                // absent; otherwise it gives the trimmed inner text.
                result = element?.SelectSingleNode(path)?.InnerText?.Trim();
            }
            catch (Exception ex)
            {
                result = null;
                Logger.Exception(ex);
            }
            // The return value is Helper.IsNotNullOrEmpty applied to the trimmed text. result is
            // still set when this returns false.
            return Helper.IsNotNullOrEmpty(result);
        }

        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ModulCore :
        ICertificateRepositoryFactoryCore,
        ICgmserverInvokerCore,
        ILoginInfo,
        ILoginInfoGlobal,
        IGlobalApplicationConfiguration,
        IServerIDInitializeDoc
    {
        /// <summary>
        /// Switch named by the lower-cased type name with default value "1"; it gates the Trace
        /// output in Login.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ModulCore).Name.ToLowerInvariant(), string.Concat("Protokoluje rozhranni ", typeof(ModulCore).ToString()), "1");

        public InitializeDocW initializeXml { get; set; }
        public XmlElement initializeDoc { get; set; }
        string _clientVer { get; set; }
        /// <summary>
        /// A fresh Guid per instance, in "N" format: 32 hex digits with no hyphens.
        /// </summary>
        private string clientId { get; set; } = Guid.NewGuid().ToString("N");
        private string _authUserId { get; set; } = string.Empty;

        /// <summary>
        /// Starts at USERNOTLOGGED (-1) and only changes through Login.
        /// </summary>
        private int _userId { get; set; } = LoginInfoConstants.USERNOTLOGGED;
        private string _aisType = string.Empty, _aisUrl = string.Empty;

        public ModulCore(string clientVer)
        {
            _clientVer = clientVer;
        }

        #region ICgmserverInvokerCore
        /// <summary>
        /// Once initializeXml is set, values given to the setter are ignored, and reading the
        /// getter may throw ArgumentException from InitializeDocW.
        /// </summary>
        private string _serverName; public string ServerName { get { return initializeXml == null ? _serverName : initializeXml.ServerName; } set { _serverName = value; } }
        private string _serverPort; public string ServerPort { get { return initializeXml == null ? _serverPort : initializeXml.ServerPort; } set { _serverPort = value; } }
        public string ServerUrl
        {
            get
            {
                string retUrl = "";

                if (ServerPort == "8080")
                {
                    retUrl = string.Format("http://{0}:{1}/", ServerName, ServerPort);
                }
                else
                {
                    retUrl = string.Format("https://{0}:{1}/", ServerName, ServerPort);
                }


                return retUrl;
            }
        }

        public string AisAuthUserId { get { return _authUserId; } }
        public string AisType { get { return initializeXml == null ? _aisType : initializeXml.AisType; } set { _aisType = value; } }
        public string AisUrl { get { return initializeXml == null ? _aisUrl : initializeXml.AisUrl; } set { _aisUrl = value; } }
        /// <summary>
        /// Guid.Empty until Initialize is called; it has no setter.
        /// </summary>
        public Guid AisDbId { get { return initializeXml == null ? default(Guid) : initializeXml.AisDbid; } }
        public int AisUserId { get { return _userId; } }
        public string ClientId { get { return clientId; } }
        public string ClientVer { get { return _clientVer; } }
        /// <summary>
        /// Machine name passed through Helper.RemoveDiacritics.
        /// </summary>
        public string CompName { get { return Helper.RemoveDiacritics(Environment.MachineName); } }

        public string G2ExtendedInfo
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion

        internal void Initialize(XmlElement initializeDoc)
        {
            // Replaces any earlier wrapper without validating it; missing values only surface
            // later, when a property is read.
            initializeXml = new InitializeDocW(initializeDoc);
            this.initializeDoc = initializeDoc;
        }

        #region ILoginInfo
        public void Login(string userId)
        {
            // Entry and exit trace lines carry a round-trip "o" timestamp and are written only
            // while the switch is enabled.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
            int intUserId;
            // An empty or whitespace value logs the user out and clears the previous auth id.
            if (string.IsNullOrWhiteSpace(userId))
            {
                intUserId = LoginInfoConstants.USERNOTLOGGED;
                _authUserId = string.Empty;
            }
            else
            {
                string userIdKey = userId, authUserId = string.Empty;
                if (userId.Contains("|"))
                {
                    // Splits only at the first '|', so "42|abc|x" gives key "42" and auth id
                    // "abc|x".
                    var parts = userId.Split(new char[] { '|' }, 2);
                    userIdKey = parts[0];
                    authUserId = parts[1];
                }
                // A non-numeric key throws before any field is changed, so the previous _userId
                // and _authUserId remain.
                if (!int.TryParse(userIdKey, out intUserId))
                {
                    throw new ArgumentException("Očekáváno číslo uživatele.", nameof(userId));
                }
                else
                {
                    _authUserId = authUserId;
                }
            }
            _userId = intUserId;
            // Falls back to the numeric id: "42" and "42|" both give auth id "42", and an empty
            // userId gives "-1".
            if (string.IsNullOrWhiteSpace(_authUserId))
            {
                _authUserId = _userId.ToString();
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
        }

        /// <summary>
        /// Konstanty pro Ais.LoginInfo
        /// </summary>
        public static class LoginInfoConstants
        {
            /// <summary>
            /// Uživatel není přihlášený
            /// </summary>
            public const int USERNOTLOGGED = -1;
        }
        #endregion
    }
}
