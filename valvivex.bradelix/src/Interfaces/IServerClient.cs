using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IServerClient
    {
        /// <summary>
        /// Builds the server contract that matches the given configuration.
        /// </summary>
        IServerContract GetContract(IContractConfig config);

        /// <summary>
        /// Omezení hromadné kontroly připojení pouze na jednu službu a server
        /// </summary>
        bool IsMine(ModulesEnum sluzba, int serverId);
    }
}
