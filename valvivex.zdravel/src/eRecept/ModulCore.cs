/*
===============================================================================
 Class : ModulCore
===============================================================================
*/
#region Imports directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


using valvivex.lib;
using valvivex.lib.service;
using Newtonsoft.Json;
using System.Reactive.Linq;
using valvivex.lib.cgmserver;
using valvivex.lib.Certificates;

using VALVIVEX.Tools;
using VALVIVEX.Tools.Alcatraz;

#endregion

namespace valvivex.eRecept
{
    /// <summary>
    /// Holds the module state that the COM entry point passes on to each ZdravelNet instance.
    /// Initialize stores the configuration document and Login stores the user identity, and the
    /// interface properties below read back these two. Until Initialize has run, ServerName,
    /// DeployServerName and ServerPort return null and AisDbId returns the empty Guid.
    /// </summary>
    class ModulCore : ICertificateRepositoryFactoryCore, ICgmserverInvokerCore, ILoginInfo, ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        #region Static Fields

        /// <summary>
        /// Trace switch named after the lowercased type name. Its default value "1" turns it on
        /// unless the application configuration overrides it, and Login traces only when it is on.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ModulCore).Name.ToLowerInvariant(), String.Concat("Protokoluje rozhranni ", typeof(ModulCore).ToString()), "1");


        #endregion

        #region Fields

        private InitializeDocW initializeXml;
        /// <summary>
        /// Identifies this instance for ILoginInfoGlobal. It is created once per ModulCore, and the
        /// "N" format gives 32 hex digits with no hyphens.
        /// </summary>
        private string clientId = Guid.NewGuid().ToString("N");
        string _clientVer;

        #endregion
        #region Constructors
        public ModulCore(string clientVer)
        {
            this._clientVer = clientVer;
        }

        #endregion

        #region ILoginInfo CONST
        public static class LoginInfoConstants
        {
            public const int USERNOTLOGGED = -1;
        }
        #endregion

        #region Methods

        internal void Initialize(XmlElement initializeDoc)
        {
            // Replaces any earlier configuration. Every configuration property reads through this
            // wrapper.
            this.initializeXml = new InitializeDocW(initializeDoc);
        }
        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Login|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"),userId));
            int id;
            string tempUserId = userId, tempAisAuthUserId = String.Empty;
            // A blank or whitespace id marks the user as not logged in (-1). In that case the auth
            // id is not reset, so it keeps its previous value, or becomes "-1" through the
            // fallback below if it was empty.
            if (string.IsNullOrWhiteSpace(userId))
                id = LoginInfoConstants.USERNOTLOGGED;
            else
            {
                char splitter = '|';
                if (userId.Contains(new String(splitter, 1)))
                {
                    // The split is limited to two parts, so only the first separator counts. For
                    // example, "42|abc" gives user 42 and auth id "abc", and "7|a|b" gives 7 and
                    // "a|b".
                    string[] idDecomp = userId.Split(new char[] { splitter }, 2);
                    tempUserId = idDecomp[0];
                    tempAisAuthUserId = idDecomp[1];
                }
                // A non-numeric user part throws before either field is written, so a failed Login
                // leaves the earlier identity in place.
                if (!int.TryParse(tempUserId, out id))
                    throw new ArgumentException("Očekáváno číslo uživatele.", "userId");
                this._authUserId = tempAisAuthUserId;
            }
            this._userId = id;
            // Without an auth part the auth id falls back to the numeric id. For example, "42" or
            // "42|" both give auth id "42".
            if (String.IsNullOrWhiteSpace(this._authUserId))
            {
                this._authUserId = this._userId.ToString();
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Login|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
        }


        #endregion

        #region ILoginInfo
        /// <summary>
        /// Identifikace přihlášeného uživatele (pokud neni provedeno prihlaseni, -1).
        /// </summary>
        public int AisUserId { get { return this._userId; } }

        private string _authUserId = string.Empty;
        public string AisAuthUserId { get { return this._authUserId; } }

        /// <summary>
        /// Identifikace databáze lékáře v AIS.
        /// </summary>
        public Guid AisDbId { get { return this.initializeXml == null ? default(Guid) : this.initializeXml.AisDbid; } }

        /// <summary>
        /// Starts as not logged in, so AisUserId is -1 before the first successful Login.
        /// </summary>
        private int _userId = LoginInfoConstants.USERNOTLOGGED;

        /// <summary>
        /// Jméno počítače která nahlásila RIS
        /// </summary>
        public string CompName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// Verze klienta
        /// </summary>
        public string ClientVer
        {
            get { return this._clientVer; }
        }
        #endregion

        #region ILoginInfoGlobal

        public string ClientId
        {
            get
            {
                return clientId;
            }
        }

        public string G2ExtendedInfo
        {
            get
            {
                // Always empty, because this module supplies no extended info.
                return String.Empty;
            }
        }

        #endregion

        #region IGlobalApplicationConfiguration

        public string ServerName
        {
            get
            {
                return this.initializeXml?.ServerName;
            }
        }

        public string DeployServerName
        {
            get
            {
                return this.initializeXml?.DeployServerName;
            }
        }

        public string ServerPort
        {
            get
            {
                return this.initializeXml?.ServerPort;
            }
        }


        #endregion

    }
}
