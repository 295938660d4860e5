/*
 * Lets a service client claim a ServicesEnum value and return the matching IServiceContract.
 */
using valvivex.bradelix.Common.ServerClient.Sender;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IServiceClient
    {
        bool IsMine(ServicesEnum service);
        IServiceContract GetServiceContract();
    }
}
