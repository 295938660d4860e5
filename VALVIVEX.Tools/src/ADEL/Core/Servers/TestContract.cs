/*
 * Fixed contract for a direct connection to a test server. Server name, port, HTTP protocol, empty
 * path and timeout are constants, while ais type, url and token come from GetContract. IsMine
 * claims server id -1. Authentication is built on the first read of Autentification and then
 * reused, so GetContract must run before that read for its token to count.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using VALVIVEX.Tools.ADEL.Core.Servers;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    [Description("Přímé připojení na testovací server VALVIVEX Distributor.")]
    class TestContract : IAdelContract, IAdelContractClient
    {
        /// <summary>
        /// Set only by GetContract, and read once, when Autentification is first built.
        /// </summary>
        private string token;

        public TestContract() : base()
        {
        }

        #region IAdelContract Members


        public string AisType
        {
            get;
            set;
        }


        public string AisUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Nazev serveru.
        /// </summary>
        public string ServerName
        {
            get
            {
                return "10.184.39.61";
            }
        }

        /// <summary>
        /// Port serveru.
        /// </summary>
        public string ServerPort
        {
            get
            {
                return "8085";
            }
        }

        /// <summary>
        /// Protokol pro komunikaci.
        /// </summary>
        public TransferProtokol Protokol
        {
            get
            {
                return TransferProtokol.HTTP;
            }
        }

        public string ServerPath
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Only server id -1 belongs to this contract.
        /// </summary>
        public bool IsMine(int serverId)
        {
            return (serverId == -1);
        }

        #endregion

        #region IAdelContractClient Members

        /// <summary>
        /// Starts empty, and nothing here adds entries.
        /// </summary>
        public IDictionary<string, string> Headers
        { get; private set; } = new Dictionary<string, string>();

        public int Timeout
        {
            get
            {
                return 5000;
            }
        }

        /// <summary>
        /// Has neither initializer nor setter, so it is always false.
        /// </summary>
        public bool UsedValvivexServer
        {
            get;
        }

        public AutetificationWrapper Autentification
        {
            get
            {
                if (_autetification == null)
                {
                    _autetification = new AutetificationWrapper();
                    // A token accepted by IsTokenValid gives Bearer authentication with the token
                    // as credentials. Otherwise it falls back to basic authentication with a fixed
                    // credentials string and no token.
                    if (_autetification.IsTokenValid(token))
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.Bearer;
                        _autetification.Credentials = token;
                        _autetification.Token = token;
                    }
                    else
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.basic;
                        _autetification.Credentials = "<BASIC_CREDENTIALS>";
                        _autetification.Token = null;
                    }
                }
                return _autetification;
            }
        }

        /// <summary>
        /// Only token, ais type and url are stored; serverName and serverPort are ignored because
        /// this contract fixes both. The same instance is returned, so callers share its state.
        /// </summary>
        public IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort)
        {
            this.token = token;
            this.AisType = aisType;
            this.AisUrl = aisUrl;
            return this;
        }

        /// <summary>
        /// Cached after the first build; a later GetContract with another token does not change it.
        /// </summary>
        private AutetificationWrapper _autetification;


        #endregion
    }
}
