using valvivex.lib;
using valvivex.lib.Distributor;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Distributor.Servers
{
    /// <summary>
    /// Interface pro identifikace tříd, které definují připojení k serverům VALVIVEX DISTRIBUTOR.
    /// </summary>
    [Description("Interface pro identifikace tříd, které definují připojení k serverům VALVIVEX DISTRIBUTOR.")]
    [ComVisible(false)]
    public interface IDistributorContractClient
    {
        /// <summary>
        /// Tells whether this client serves the given distributor server id.
        /// </summary>
        bool IsMine(int serverID);

        /// <summary>
        /// Unlike the ADEL client, this takes no token.
        /// </summary>
        valvivex.lib.Distributor.IDistributorContract GetContract(string aisType, string aisUrl, string serverName, string serverPort);
    }
}
