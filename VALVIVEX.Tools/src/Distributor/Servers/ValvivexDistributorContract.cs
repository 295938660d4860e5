namespace VALVIVEX.Tools.Distributor.Servers
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using valvivex.lib.Distributor;

    /// <summary>
    /// The distributor behind the vendor's server (server id 3, the default, and -3): module "distributor"
    /// on the server name and port of the configuration, else on the vendor server at 127.0.0.1:12343.
    /// </summary>
    [Description("Definice připojení na Distributor přes VALVIVEX Server.")]
    [ComVisible(false)]
    public class ValvivexDistributorContract : IDistributorContractClient
    {
        public const string Modul = "distributor";

        public bool IsMine(int serverID)
        {
            return serverID == 3 || serverID == -3;
        }

        public IDistributorContract GetContract(string aisType, string aisUrl, string serverName, string serverPort)
        {
            var contract = new DistributorContractCore
            {
                AisType = aisType,
                AisUrl = aisUrl,
                Modul = Modul
            };
            if (!string.IsNullOrWhiteSpace(serverName))
                contract.ServerName = serverName;
            if (!string.IsNullOrWhiteSpace(serverPort))
                contract.ServerPort = serverPort;
            return contract;
        }
    }
}
