/*
 * Defines the server contracts: a common base holding the AIS and server connection values, a
 * timeout and the authorization, and variants that claim server ids and fill those values from
 * ComStarter.CoreService, falling back to the passed arguments. The custom variant first prefers
 * local configuration values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Communication.ServersClients.Contracts
{
    internal class CommonContract : IClickboxContract
    {
        public int? ServerId => null;
        public string ServerName { get; protected set; }
        public string ServerPort { get; protected set; }
        /// <summary>
        /// For name "host" and port "8080" this gives "host:8080/clickbox"; an unset port still
        /// leaves the colon.
        /// </summary>
        public string ServerPath => this.ServerName + ":" + this.ServerPort + "/clickbox";
        public string AisType { get; protected set; }
        public string AisUrl { get; protected set; }
        public bool UsedValvivexServer => false;
        public bool UseToken => false;
        private string _token;
        private string token
        {
            get
            {
                // Read from ComStarter once and cached, and only when UseToken is set.
                if (_token == null && UseToken)
                    _token = valvivex.clickbox.ComStarter.Token;
                return _token;
            }
        }

        /// <summary>
        /// Basic credentials: user name and password joined by a colon, encoded as ISO-8859-1 and
        /// then Base64.
        /// </summary>
        protected string Credentials => Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(UserName + ":" + UserPass));

        private AutetificationWrapper _autetification;

        public AutetificationWrapper Autentification
        {
            get
            {
                // Built on first access and cached; a bearer token is used only when tokens are
                // enabled and the token is longer than 1024 characters, otherwise Basic with
                // Credentials.
                if (_autetification == null)
                {
                    _autetification = new AutetificationWrapper();
                    if (UseToken && token.Length > 1024)
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.BEARER;
                        _autetification.Credentials = token;
                    }
                    else
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.BASIC;
                        _autetification.Credentials = Credentials;
                    }
                }
                return _autetification;
            }
        }

        /// <summary>
        /// A new empty dictionary on every access, so headers added to the result are not kept.
        /// </summary>
        public IDictionary<string, string> Headers => new ConcurrentDictionary<string, string>();

        public int Timeout { get; set; } = 30000;

        protected string UserName { get; set; } = "valvivex.Clickbox";

        protected string UserPass { get; set; } = "YOUR_PASSWORD";
    }

    internal class CustomServerContract : CommonContract
    {
        public int ServerId;
        public IClickboxContract GetContract(string aisType, string aisUrl, string serverName, string serverPort)
        {

            // Each value comes from the local clickbox.* setting first, then CoreService, then the
            // argument.
            AisType = (ConfigHelper.LoadString("clickbox.aistype") ?? ComStarter.CoreService.AisType ?? aisType);
            AisUrl = (ConfigHelper.LoadString("clickbox.aisurl") ?? ComStarter.CoreService.AisUrl ?? aisUrl);
            ServerName = (ConfigHelper.LoadString("clickbox.servername") ?? ComStarter.CoreService.ServerName ?? serverName);
            ServerPort = (ConfigHelper.LoadString("clickbox.serverport") ?? ComStarter.CoreService.ServerPort ?? serverPort);
            return this;
        }
        public bool IsMine(int serverId)
        {
            return serverId == ServerId;
        }
    }
    internal class ProductionServerContract : CommonContract, IClickboxContractClient
    {
        public int ServerId = 3;
        public IClickboxContract GetContract(string aisType, string aisUrl, string serverName, string serverPort)
        {
            AisType = (ComStarter.CoreService.AisType ?? aisType);
            AisUrl = (ComStarter.CoreService.AisUrl ?? aisUrl);
            ServerName = (ComStarter.CoreService.ServerName ?? serverName);
            ServerPort = (ComStarter.CoreService.ServerPort ?? serverPort);
            return this;
        }
        public bool IsMine(int serverId)
        {
            // Claims id 3 and also 1, the default the server manager uses when no id is
            // configured.
            return (serverId == ServerId || serverId == 1);
        }
    }
    internal class TestServerContract : CommonContract
    {
        public int ServerId = -3;
        public IClickboxContract GetContract(string aisType, string aisUrl, string serverName, string serverPort)
        {
            AisType = (ComStarter.CoreService.AisType ?? aisType);
            AisUrl = (ComStarter.CoreService.AisUrl ?? aisUrl);
            ServerName = (ComStarter.CoreService.ServerName ?? serverName);
            ServerPort = (ComStarter.CoreService.ServerPort ?? serverPort);
            return this;
        }
        public bool IsMine(int serverId)
        {
            // Claims its own id -3 and also -1, mirroring the production contract's 3 and 1.
            return (serverId == ServerId || serverId == -1);
        }
    }
}
