/*
 * Contract for reaching a test server over HTTPS under the "ncc/" path, through the server name
 * and port that GetContract supplies. GetContract also adds two invoke headers carrying -3, the
 * same id IsMine claims. Authentication is built on the first read of Autentification and then
 * reused, so the token only counts if GetContract runs first.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using VALVIVEX.Tools.ADEL.Core.Servers;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    [Description("Připojení na testovací server VALVIVEX ADEL přes VALVIVEX Server.")]
    class TestValvivexContract : IAdelContract, IAdelContractClient
    {
        private string token;

        public TestValvivexContract() : base()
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
        { get; private set; } = "127.0.0.1";

        /// <summary>
        /// Port serveru.
        /// </summary>
        public string ServerPort
        { get; private set; } = "12343";

        /// <summary>
        /// Protokol pro komunikaci.
        /// </summary>
        public TransferProtokol Protokol
        {
            get
            {
                return TransferProtokol.HTTPS;
            }
        }

        /// <summary>
        /// Starts as "ncc/" and callers may replace it.
        /// </summary>
        public string ServerPath
        {
            get;
            set;
        } = "ncc/";

        /// <summary>
        /// Only server id -3 belongs to this contract.
        /// </summary>
        public bool IsMine(int serverId)
        {
            return (serverId == -3);
        }

        #endregion

        #region IAdelContractClient Members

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
        /// Always true for this contract.
        /// </summary>
        public bool UsedValvivexServer
        {
            get;
        } = true;

        public AutetificationWrapper Autentification
        {
            get
            {
                if (_autetification == null)
                {
                    _autetification = new AutetificationWrapper();
                    // A valid token gives Bearer authentication with the token. Otherwise it uses
                    // basic authentication with an empty credentials string and no token.
                    if (_autetification.IsTokenValid(token))
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.Bearer;
                        _autetification.Credentials = token;
                        _autetification.Token = token;
                    }
                    else
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.basic;
                        _autetification.Credentials = "";
                        _autetification.Token = null;
                    }
                }
                return _autetification;
            }
        }

        /// <summary>
        /// Replaces the default name and port with the caller's values, null ones included.
        /// </summary>
        public IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort)
        {
            this.token = token;
            this.AisType = aisType;
            this.AisUrl = aisUrl;
            this.ServerName = serverName;
            this.ServerPort = serverPort;
            // Dictionary.Add throws ArgumentException on a duplicate key, so a second GetContract
            // call on the same instance fails here.
            Headers.Add("Invoke", "-3");
            Headers.Add("X-VALVIVEX-INVOKE", "-3");
            return this;
        }

        /// <summary>
        /// Cached after the first build; later token changes do not rebuild it.
        /// </summary>
        private AutetificationWrapper _autetification;

        #endregion
    }
}
