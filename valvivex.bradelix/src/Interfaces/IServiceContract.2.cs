/*
 * Disposable service contract that exposes its contract resolver. SendRequest takes a
 * configuration and a contract and returns an int, and GetResponse returns text along with an int
 * code through an out parameter.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using System;
using System.Security.Principal;
using static valvivex.bradelix.Common.DummyDataContractResolver;
using valvivex.bradelix.HttpSender;
using Newtonsoft.Json;
using valvivex.lib;
using System.Runtime.InteropServices;


namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IServiceContract : IDisposable
    {
        IServiceDataContractResolver ContractResolver { get; }

        int SendRequest(IContractConfig config, IServiceContract contract );
        string GetResponse(out int responseCode);
    }
}
