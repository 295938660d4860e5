/*
 * Contract for a direct connection to the production server, id 1. Host, port, protocol and
 * timeout are read live from the static ConfigContract, so changes made there after GetContract
 * still apply. GetContract records only the token, AIS type and AIS URL; it ignores the server
 * name and port arguments. Authentication is built once, on the first read of Autentification, and
 * cached.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    [Description("Přímé připojení na produkční server VALVIVEX ADEL.")]
    class ProductionContract : IAdelContract, IAdelContractClient
    {

        #region IAdelContract
        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public string ServerName { get { return ConfigContract.ServerName; } }
        public string ServerPath { get; set; } = string.Empty;
        public string ServerPort { get { return ConfigContract.ServerPort; } }
        public TransferProtokol Protokol { get { return ConfigContract.Protokol; } }
        public int Timeout { get { return ConfigContract.Timeout; } }
        public bool UsedValvivexServer { get; }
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
                    // Bearer is used only when the token passes IsTokenValid and
                    // ConfigContract.AutentificationViaToken is true at that first read. Otherwise
                    // fixed basic credentials are used and Token is cleared. A later change to
                    // either value does not rebuild the cached wrapper.
                    if (_autetification.IsTokenValid(token) && ConfigContract.AutentificationViaToken)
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
        public IDictionary<string, string> Headers { get; private set; } = new Dictionary<string, string>();

        public bool IsMine(int serverId)
        {
            return serverId == 1;
        }
        #endregion

        #region IAdelContract

        public IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort)
        {
            // The token must be set before Autentification is first read, because the wrapper is
            // built from it only once.
            this.token = token;

            AisType = aisType;
            AisUrl = aisUrl;
            return this;
        }
        #endregion
    }
}
