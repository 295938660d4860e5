/*
 * Lets a server client claim a module and server ID pair and build the IServerContract for a
 * configuration.
 */
using valvivex.bradelix.Common.ServerClient.Sender;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;


namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IServerClient
    {
        IServerContract GetContract(IContractConfig config);
        bool IsMine(ModulesEnum sluzba, int serverId);
    }    
}
