/*
 * Holds the session state that the modules share: the initialization document and its wrapper, the
 * client id and version, and the logged-in user. Its interface implementations expose these
 * values. Until Initialize runs, the settings properties fall back to null, empty or default
 * values through null-conditional access. Once it has run, they read through InitializeDocW and
 * can throw for missing required values. Login parses the "userId" or "userId|authUserId" form and
 * stores both ids.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using valvivex.lib.Certificates;
using valvivex.lib.cgmserver;
using valvivex.lib.service;
using valvivex.isin.logger;

namespace valvivex.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ModulCore : ICertificateRepositoryFactoryCore, ICgmserverInvokerCore, ILoginInfo, ILoginInfoGlobal, IGlobalApplicationConfiguration, IServerIDInitializeDoc
    {
        public InitializeDocW initializeXml { get; set; }

        public XmlElement initializeDoc { get; set; }

        private string _clientVer { get; set; }
        /// <summary>
        /// Generated once per instance. The "N" format gives 32 hex digits without hyphens.
        /// </summary>
        private string clientId { get; set; } = System.Guid.NewGuid().ToString("N");


        private string _authUserId { get; set; } = string.Empty;
        /// <summary>
        /// Stays at USERNOTLOGGED (-1) until Login stores a parsed id.
        /// </summary>
        private Int32 _userId { get; set; } = -1;
        public static class LoginInfoConstants
        {
            public const Int32 USERNOTLOGGED = -1;
        }

        public ModulCore(string clientVer)
        {
            Logger.Result(new LoggerParams("clientVer", clientVer));
            _clientVer = clientVer;
        }
        internal void Initialize(XmlElement initializeDoc)
        {
            initializeXml = new InitializeDocW(initializeDoc);
            this.initializeDoc = initializeDoc;
        }

        /// <summary>
        /// The switch is named "modulcore" and defaults to "1", so interface tracing is on unless
        /// configuration turns it off.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(ModulCore).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(ModulCore).ToString()}", "1");

        public string ServerName => initializeXml?.ServerName;

        public string ServerPort => initializeXml?.ServerPort;

        public string ServerUrl
        {
            get
            {
                return ServerPort == "8080" ? $"http://{ServerName}:{ServerPort}/" : $"https://{ServerName}:{ServerPort}/";
            }
        }

        public string AisAuthUserId => _authUserId;

        public string AisType => initializeXml?.AisType ?? string.Empty;

        public string AisUrl => initializeXml?.AisUrl ?? string.Empty;

        /// <summary>
        /// The default GUID is returned only before Initialize. Afterwards a missing AisDbid throws
        /// from InitializeDocW.
        /// </summary>
        public Guid AisDbId => initializeXml?.AisDbid ?? default(Guid);

        public Int32 AisUserId => _userId;

        public string ClientId => clientId;

        public string ClientVer => _clientVer;

        /// <summary>
        /// Removes diacritics from the machine name by decomposing it to FormD and dropping the
        /// combining marks, so "É" becomes "E".
        /// </summary>
        public string CompName
        {
            get
            {
                string s = Environment.MachineName;
                StringBuilder sb = new StringBuilder();
                s = s.Normalize(NormalizationForm.FormD);

                for (int i = 0; i < s.Length; i++)
                    if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(s[i]) != System.Globalization.UnicodeCategory.NonSpacingMark)
                        sb.Append(s[i]);
                return sb.ToString();
            }
        }

        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+Login|{DateTime.Now.ToString("o")}|{userId}");

            Int32 userIdI;
            // A blank id logs the user out with -1 but leaves _authUserId untouched. That field
            // becomes "-1" below only if it was blank.
            if (string.IsNullOrWhiteSpace(userId))
            {
                userIdI = LoginInfoConstants.USERNOTLOGGED;
            }
            else
            {
                string userIdS = userId;

                string authUserId = string.Empty;

                char ch_dist = '|';
                if (userId.Contains(ch_dist.ToString()))
                {
                    // At most two parts are taken, so "12|a|b" gives user "12" and auth id "a|b".
                    var parsed = userId.Split(new[] { ch_dist }, 2, StringSplitOptions.None);
                    userIdS = parsed[0];
                    authUserId = parsed[1];
                }

                // A non-numeric user part throws before any field is changed.
                if (!Int32.TryParse(userIdS, out userIdI))
                {
                    throw new ArgumentException("Očekáváno číslo uživatele.", nameof(userId));
                }

                _authUserId = authUserId;
            }

            _userId = userIdI;
            // The auth id falls back to the numeric id. For example, "42" gives _userId 42 and
            // auth "42", while "42|abc" gives auth "abc".
            if (string.IsNullOrWhiteSpace(_authUserId))
            {
                _authUserId = _userId.ToString();
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-Login|{DateTime.Now.ToString("o")}|{userId}");
        }

        public string G2ExtendedInfo => string.Empty;
    }
}
