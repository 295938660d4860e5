/*
 * COM-visible facade for the EZCA2 certificate management services. Each method forwards its
 * arguments to ServiceManager.StartService with the EZCA2_SPRAVA module and a fixed service, and
 * returns the integer result. Every service comes in two forms: Str takes string config and data
 * and gives the reply in an out string, while Xml takes IStream arguments plus a response stream
 * to write into. The Async property exposes the same services through EZCA2_SPRAVA_ServicesAsync,
 * and Dispose releases that object and the internal workflow.
 */
using valvivex.bradelix.Modules.EZCA2.ComplexServices;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Xml.XPath;

namespace valvivex.bradelix.Modules.EZCA2.ServicesStarters
{
    /// <summary>
    /// Služby disponující certifikáty.
    /// </summary>
    [ComVisible(true),
    Guid("101CCDF2-3CE8-4884-AF47-46D73D56CA14")]
    public class EZCA2_SPRAVA_Services : IDisposable
    {
        #region Public
        /// <summary>
        /// Created with each instance but replaceable by the caller; Dispose disposes whichever
        /// object is assigned at that moment.
        /// </summary>
        [ComVisible(true)]
        public EZCA2_SPRAVA_ServicesAsync Async { get; set; } = new EZCA2_SPRAVA_ServicesAsync();

        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Guarded by Disposing, so a second call does not dispose Async or workflow again.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            Async.Dispose();
            workflow.Dispose();
        }

        #region Správa certifikátů
        /// <summary>
        /// Calls EZCA2_SPRAVA_SEZNAM and returns ServiceManager's result code, while response
        /// receives the reply text.
        /// </summary>
        [ComVisible(true)]
        public int SeznamStr(string config, string data, out string response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_SEZNAM,
                    config,
                    data,
                    out response);
        }

        /// <summary>
        /// Same service through COM streams: the reply is written into the response stream the
        /// caller supplies, not returned.
        /// </summary>
        [ComVisible(true)]
        public int SeznamXml(IStream config, IStream data, IStream response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_SEZNAM,
                    config,
                    data,
                    response);
        }

        /// <summary>
        /// EZCA2_SPRAVA_CRL_LIST in string form; ZneplatneneXml below is the stream form of the
        /// same service.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatneneStr(string config, string data, out string response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_CRL_LIST,
                    config,
                    data,
                    out response);
        }
        [ComVisible(true)]
        public int ZneplatneneXml(IStream config, IStream data, IStream response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_CRL_LIST,
                    config,
                    data,
                    response);
        }

        /// <summary>
        /// EZCA2_SPRAVA_REVOKOVAT; the request content is passed through unchanged in data.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitStr(string config, string data, out string response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_REVOKOVAT,
                    config,
                    data,
                    out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream data, IStream response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_REVOKOVAT,
                    config,
                    data,
                    response);
        }

        /// <summary>
        /// EZCA2_SPRAVA_PREREGISTROVAT, with the same string and stream pair as the services above.
        /// </summary>
        [ComVisible(true)]
        public int PreregistrovatStr(string config, string data, out string response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_PREREGISTROVAT,
                    config,
                    data,
                    out response);
        }

        [ComVisible(true)]
        public int PreregistrovatXml(IStream config, IStream data, IStream response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_PREREGISTROVAT,
                    config,
                    data,
                    response);
        }
        #endregion
        #region Kontroly
        /// <summary>
        /// The health check sends no data; the null is cast to string so that the string overload
        /// of StartService is chosen.
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_HEALTH_CHECK,
                    config,
                    (string)null,
                    out response);
        }

        /// <summary>
        /// Cast to IStream for the same reason, which selects the stream overload.
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckXml(IStream config, IStream response)
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_HEALTH_CHECK,
                    config,
                    (IStream)null,
                    response);
        }
        #endregion
        #endregion
        #region Internal
        /// <summary>
        /// Created with each instance and disposed together with it in Dispose.
        /// </summary>
        [ComVisible(false)]
        internal EZCA2_CertifikatWorkflow workflow { get; set; } = new EZCA2_CertifikatWorkflow();
        #endregion
    }
}
