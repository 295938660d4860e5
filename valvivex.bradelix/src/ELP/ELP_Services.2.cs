/*
 * Top-level COM object for ELP. It owns one ELP_DriverServices, one ELP_Ciselniky and one
 * ELP_ServicesAsync, all created with it, and offers a health check in stream and string form. The
 * health check, like the child methods, is a single ServiceManager.StartService call whose int
 * result is returned unchanged.
 */
using System;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace valvivex.bradelix.ELP
{
    /// <summary>
    /// COM interface to hide all sensitive services from ELP internal interface
    /// </summary>
    [ComVisible(true)]
    [Guid("56187525-7DAB-4B98-9CB3-302BCF59F1C9")]
    public class ELP_Services : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>
        /// The flag makes this body run once. Children are disposed in the order Ridic, Ciselnik,
        /// Async, and the Dispose methods of Ridic and Ciselnik only set their own flags.
        /// </summary>
        public void Dispose()
        {
            if (!Disposing)
            {
                Disposing = true;
                Ridic.Dispose();
                Ciselnik.Dispose();
                Async.Dispose();
            }
        }

        [ComVisible(true)]
        public ELP_ServicesAsync Async { get; set; } 
            = new ELP_ServicesAsync();

        [ComVisible(true)]
        public ELP_Ciselniky Ciselnik { get; set; } 
            = new ELP_Ciselniky();

        [ComVisible(true)]
        public ELP_DriverServices Ridic { get; set; } 
            = new ELP_DriverServices();

        /// <summary>
        /// The health check needs configuration only, so null goes in the request slot.
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_HEALTH_CHECK,
                config, null, response);

        }

        [ComVisible(true)]
        public int HealthCheckStr(
            string config,
            out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_HEALTH_CHECK,
                config, null, out response);

        }

    }
}
