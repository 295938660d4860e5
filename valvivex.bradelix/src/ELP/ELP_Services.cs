/*
 * COM-visible synchronous entry point for the ELP health check, offered in an IStream form and a
 * string form. Both forwards go to ServiceManager.StartService with module ELP and service
 * ELP_HEALTH_CHECK, pass null as the request, and return that call's int. The Async property holds
 * an ELP_ServicesAsync created together with this object, which Dispose also disposes.
 * ClassInterfaceType.None means COM generates no class interface for this type.
 */
using System;

#region Using statemenets: ComVisible(true)
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
#endregion
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.ELP
{
    #region ELP_Services: SYNC
    /// <summary>
    /// Rozhraní pro volání služby manuálně synchronně
    /// </summary>
    [Guid("9EEDB4CF-D47D-404B-9046-BBA06B423409"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class ELP_Services:IDisposable
    {
        /// <summary>
        /// Zamezuje opakovanému volání Dispose - true je informace že právě provádím dispose
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The flag is set before Async is disposed and is never reset, so a second call
            // returns at once.
            if (Disposing) return;

            Disposing = true;

            // Async has a public setter, so it must be non-null here or this call throws.
            Async.Dispose();
        }

        [ComVisible(true)]
        public int HealthCheckXml(IStream config, IStream response)
        {
            // The (IStream)null cast picks the stream overload of StartService and supplies no
            // request body; the response is written into the caller's stream.
            return ServiceManager.StartService(ModulesEnum.ELP, ServicesEnum.ELP_HEALTH_CHECK, config, (IStream)null, response);
        }

        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            // The (string)null cast picks the string overload; the response text is returned
            // through the out parameter alongside the int result.
            return ServiceManager.StartService(ModulesEnum.ELP, ServicesEnum.ELP_HEALTH_CHECK, config, (string)null, out response);
        }

        /// <summary>
        /// Async instance
        /// </summary>
        [ComVisible(true)]
        public ELP_ServicesAsync Async{get;set;} = new ELP_ServicesAsync();
    }
    #endregion
}
