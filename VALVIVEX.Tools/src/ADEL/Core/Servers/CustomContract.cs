/*
 * Builds a connection contract for server id 0 from an explicit server string, the passed
 * parameters and application configuration entries. GetContract parses the server string for
 * scheme, optional user and password, host, port and path. It then lets configuration keys
 * override host, port, scheme, AIS type and URL, and throws when host or port ends up empty.
 * Authentication is built lazily on the first read of Autentification. Credentials embedded in the
 * server string take precedence; otherwise the stored token's length chooses between Bearer and
 * basic.
 */
using valvivex.lib.Adel;
using VALVIVEX.Tools.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    [Description("Definice uživatelské konfigurace pro připojení na VALVIVEX Adel.")]
    class CustomContract : IAdelContract, IAdelContractClient
    {

        #region IAdelContract
        public TransferProtokol Protokol { get; private set; }
        public int Timeout { get { return 5000; } }
        public bool UsedValvivexServer { get; }
        public string AisType { get; private set; }
        public string AisUrl { get; private set; }
        public string ServerName { get; private set; }
        public string ServerPath { get; set; } = string.Empty;
        public string ServerPort { get; private set; }
        private string token;
        #endregion

        #region IAdelContractClient
        private AutetificationWrapper _autetification;
        public AutetificationWrapper Autentification
        {
            get
            {
                if (_autetification == null)
                {
                    _autetification = new AutetificationWrapper();
                    // Only tokens longer than 1024 characters are used as bearer tokens. Shorter
                    // ones fall back to basic credentials read from the AdelCredentials
                    // configuration key.
                    if (token.Length > 1024)
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.Bearer;
                        _autetification.Credentials = token;
                    }
                    else
                    {
                        _autetification.AutentificateMethod = AutentificateMethod.basic;
                        _autetification.Credentials = ConfigHelper.LoadString("AdelCredentials", null);
                    }
                }
                return _autetification;
            }
        }
        public IDictionary<string, string> Headers { get; private set; } = new Dictionary<string, string>();

        public bool IsMine(int serverId)
        {
            return serverId == 0;
        }
        #endregion

        #region IAdelContract
        public IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort)
        {
            string scheme = "https";
            if (!string.IsNullOrEmpty(serverName))
            {
                Match match = Regex.Match(serverName, @"^((?<scheme>https?)://)?((?<user>[^:@]+)(:(?<pwd>[^@]*))?@)?(?<host>[^/?:]+)(:(?<port>\d+))?(/(?<path>.*))?$");
                if (match != null && match.Success)
                {
                    if (match.Groups["scheme"].Success)
                        scheme = match.Groups["scheme"].Value;
                    serverName = match.Result("${host}");
                    if (match.Groups["port"].Success)
                        serverPort = match.Result("${port}");
                    // An unmatched path group yields an empty string, so ServerPath becomes empty
                    // rather than null.
                    ServerPath = match.Result("${path}");
                    if (match.Groups["user"].Success)
                    {
                        var user = match.Groups["user"].Value;
                        // The password is URL-decoded (p%40x becomes p@x), and user:password is
                        // Base64-encoded for basic authentication. Presetting the wrapper stops
                        // the Autentification getter from building its own.
                        var pwd = WebUtility.UrlDecode(match.Groups["pwd"].Value);
                        this._autetification = new AutetificationWrapper { AutentificateMethod = AutentificateMethod.basic };
                        this._autetification.Credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + pwd));
                    }
                }
            }
            // Each parsed or passed value is only the default given to LoadString for its
            // configuration key.
            AisType = ConfigHelper.LoadString("aisType", aisType);
            AisUrl = ConfigHelper.LoadString("aisUrl", aisUrl);
            ServerName = ConfigHelper.LoadString("AdelServerName", serverName);
            ServerPort = ConfigHelper.LoadString("AdelServerPort", serverPort);
            // Only the exact lowercase string "https" selects HTTPS. "HTTPS", "http" or any other
            // value selects HTTP.
            Protokol = ConfigHelper.LoadString("AdelServerScheme", scheme) == "https" ? TransferProtokol.HTTPS : TransferProtokol.HTTP;
            if (StringHelpers.IsNullOrEmpty(ServerName) || StringHelpers.IsNullOrEmpty(ServerPort))
                throw new ApplicationException("Chybí nastavení pro připojení na server VALVIVEX ADEL.", new Exception("Zkontrolujte nastavení v konfiguračním souboru aplikace, jestli obsahuje konfiguraci připojení."));
            // The token is stored only after the host and port check, so a throwing call leaves
            // the previous token in place.
            this.token = token;
            return this;
        }

        #endregion

    }
}
