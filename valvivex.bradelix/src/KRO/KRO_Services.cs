/*
 * Two COM-visible classes for the KRO module. KRO_Services runs the eligibility check
 * (KRO_OPRAVNENI_OVERIT) and the health check synchronously through ServiceManager.StartService.
 * It returns that call's int and delivers the response into a caller stream or an out string.
 * KRO_ServicesAsync offers the same operations through StartServiceAsync and returns the
 * ToString() of its result. Every operation comes in an IStream flavour and a string flavour. The
 * synchronous class creates its Async instance with itself and disposes it in Dispose.
 */
using System;

#region Using statemenets: ComVisible(true)
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
#endregion
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRO
{
    #region KRO_Services: SYNC
    /// <summary>
    /// Rozhraní pro volání služby manuálně synchronně
    /// </summary>
    [Guid("9E4DC24F-5622-489B-B257-1299818238DC"), ComVisible(true)]
    public class KRO_Services:IDisposable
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
            // The flag is set before Async is disposed and is never cleared, so later calls do
            // nothing.
            if (Disposing) return;

            Disposing = true;

            // Async is publicly settable, so it must be non-null when Dispose runs.
            Async.Dispose();
        }

        [ComVisible(true)]
        public int OveritXml(IStream config, IStream pozadavek, IStream response)
        {
            // Config, request and response streams are passed straight through; the int returned
            // is whatever StartService reports.
            return ServiceManager.StartService(ModulesEnum.KRO, ServicesEnum.KRO_OPRAVNENI_OVERIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int OveritStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRO, ServicesEnum.KRO_OPRAVNENI_OVERIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int HealthCheckXml(IStream config, IStream response)
        {
            // The health check takes no request, so a null cast to IStream fills that slot and
            // selects the stream overload.
            return ServiceManager.StartService(ModulesEnum.KRO, ServicesEnum.KRO_HEALTH_CHECK, config, (IStream)null, response);
        }

        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRO, ServicesEnum.KRO_HEALTH_CHECK, config, (string)null, out response);
        }

        /// <summary>
        /// Async instance
        /// </summary>
        [ComVisible(true)]
        public KRO_ServicesAsync Async{get;set;} = new KRO_ServicesAsync();
    }
    #endregion

    #region KRO_ServicesAsync
    /// <summary>
    /// Služby asynchroní
    /// </summary>
    [Guid("8B8ADE13-6076-4061-B6E9-2CDF6321E565"), ComVisible(true)]
    public class KRO_ServicesAsync:IDisposable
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
            // A repeated call is ignored; the class owns nothing else to release.
            if (Disposing) return;

            Disposing = true;
        
        }

        /// <summary>
        /// The eligibility check is started without waiting for its response, and the caller gets
        /// the started result as text.
        /// </summary>
        [ComVisible(true)]
        public string OveritXml(IStream config, IStream pozadavek) 
                                            => ServiceManager.StartServiceAsync(ModulesEnum.KRO, ServicesEnum.KRO_OPRAVNENI_OVERIT, config, pozadavek).ToString();

        [ComVisible(true)]
        public string OveritStr(string config, string pozadavek) 
                                            => ServiceManager.StartServiceAsync(ModulesEnum.KRO, ServicesEnum.KRO_OPRAVNENI_OVERIT, config, pozadavek).ToString();


        /// <summary>
        /// The null cast selects the IStream overload because the health check sends no request
        /// body.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
                                            => ServiceManager.StartServiceAsync(ModulesEnum.KRO, ServicesEnum.KRO_HEALTH_CHECK, config, (IStream)null).ToString();

        [ComVisible(true)]
        public string HealthCheckStr(string config)
                                            => ServiceManager.StartServiceAsync(ModulesEnum.KRO, ServicesEnum.KRO_HEALTH_CHECK, config, (string)null).ToString();

    }
    #endregion
}
