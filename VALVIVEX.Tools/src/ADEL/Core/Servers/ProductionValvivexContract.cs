using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    [Description("Připojení na produkční server VALVIVEX ADEL přes VALVIVEX Server.")]
    class ProductionValvivexContract : IAdelContract, IAdelContractClient
    {

        #region IAdelContract
        public string AisType { get; private set; }
        public string AisUrl { get; private set; }
        public string ServerName { get; private set; } = "127.0.0.1";
        public string ServerPath { get; set; } = "ncc/"; 
        public string ServerPort { get; private set; } = "12343";
        public TransferProtokol Protokol { get { return TransferProtokol.HTTPS; } }
        public int Timeout { get { return 5000; } }
        public bool UsedValvivexServer { get; } = true;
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

        public bool IsMine(int serverId)
        {
            return serverId == 3;
        }
        public IDictionary<string, string> Headers { get; private set; } = new Dictionary<string, string>();
        #endregion

        #region IAdelContract
        public IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort)
        {
            this.token = token;
            AisType = aisType;
            AisUrl = aisUrl;
            ServerName = serverName;
            ServerPort = serverPort;
            // Dictionary.Add throws ArgumentException on a duplicate key. A second GetContract
            // call on the same instance therefore throws here, after the token, AIS and server
            // values have already been replaced.
            Headers.Add("Invoke", "3");
            Headers.Add("X-VALVIVEX-INVOKE", "3");
            return this;
        }
        #endregion

    }
}
