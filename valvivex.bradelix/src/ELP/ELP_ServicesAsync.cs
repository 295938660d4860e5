/*
 * Asynchronous COM counterpart of ELP_Services for the health check. Each method calls
 * ServiceManager.StartServiceAsync with module ELP and service ELP_HEALTH_CHECK and a null
 * request. It then hands the caller the ToString() of that result, so COM clients receive plain
 * text instead of the returned object. Dispose only sets a flag, because the class holds no other
 * state.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    #region ELP_ServicesAsync
    /// <summary>
    /// Služy asynchroní
    /// </summary>
    [System.Runtime.InteropServices.Guid("8D8F0408-6D7A-449D-9E7C-B7EDA1CE6845"), System.Runtime.InteropServices.ComVisible(true)]
    public class ELP_ServicesAsync:IDisposable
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
            // A repeated call is ignored; there is nothing else to release.
            if (Disposing) return;

            Disposing = true;
        
        }

        /// <summary>
        /// The null cast chooses the IStream overload; no response stream is passed, since the
        /// result arrives as the returned string.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
                                            => ServiceManager.StartServiceAsync(ModulesEnum.ELP, ServicesEnum.ELP_HEALTH_CHECK, config, (IStream)null).ToString();

        [ComVisible(true)]
        public string HealthCheckStr(string config)
                                            => ServiceManager.StartServiceAsync(ModulesEnum.ELP, ServicesEnum.ELP_HEALTH_CHECK, config, (string)null).ToString();

    }
    #endregion
}
