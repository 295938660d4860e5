/*
 * Describes a client that reports whether it serves a required service and builds an
 * IServiceContract from a server contract, a configuration and request data. The data can be given
 * as a COM IStream or as a string. A LastException property is exposed alongside.
 */
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.HttpSender;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.logger;
using static valvivex.bradelix.Common.DummyDataContractResolver;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IContractClient
    {
        bool IsMain(ServicesEnum requiredService);
        IServiceContract GetContract(IServerContract serverCore, IStream data, IContractConfig config);
        IServiceContract GetContract(IServerContract serverCore, string data, IContractConfig config);
        Exception LastException { get; }
    }
}
