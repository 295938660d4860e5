/*
 * Creates an IServiceContract from a server contract, configuration and request data given as a
 * COM IStream or a string. IsMain checks a required service, and LastException exposes an
 * Exception.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    internal interface IServiceExecutor
    {
        Exception LastException { get; }
        bool IsMain(ServicesEnum requiredService);
        IServiceContract GetContract(IServerContract serverCore, System.Runtime.InteropServices.ComTypes.IStream data, IContractConfig config);
        IServiceContract GetContract(IServerContract serverCore, string data, IContractConfig config);
    }
}
