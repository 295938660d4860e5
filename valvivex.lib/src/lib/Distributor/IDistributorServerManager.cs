/*
 * Declares a disposable, COM-hidden manager whose AllocationServer turns a JSON configuration into
 * an IDistributorContract.
 */
using valvivex.lib.cgmserver;
using valvivex.lib.Helpers;
using valvivex.lib.service;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.lib.Distributor
{
    [ComVisible(false)]
    public interface IDistributorServerManager : IDisposable
    {
        IDistributorContract AllocationServer(JObject config);
    }


}
