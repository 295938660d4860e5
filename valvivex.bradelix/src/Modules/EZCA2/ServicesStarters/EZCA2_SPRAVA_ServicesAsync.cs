/*
 * COM-visible asynchronous variants of the EZCA2 certificate management services. Each method
 * calls ServiceManager.StartServiceAsync with the EZCA2_SPRAVA module, a fixed service and the
 * caller's config and data, then returns the result of ToString() on whatever that call returns.
 * Every service has both an IStream form and a string form, and neither form takes a response
 * argument.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;
using System;
namespace valvivex.bradelix.Modules.EZCA2.ServicesStarters
{
    /// <summary>
    /// Asynchronní služby pro správu certifikátů.
    /// </summary>
    [ComVisible(true),
    Guid("A37E6520-A271-4470-91DF-BC794DD04D6B")]
    public class EZCA2_SPRAVA_ServicesAsync : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Only sets the Disposing flag; repeated calls return at once, and nothing else is
        /// released.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
        }

        /// <summary>
        /// The health check has no request body; the null is cast to IStream to select the stream
        /// overload of StartServiceAsync.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_HEALTH_CHECK, config, (IStream)null)
                .ToString();
        }
        /// <summary>
        /// String counterpart, with the null cast to string to select the string overload.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_HEALTH_CHECK, config, (string)null)
                .ToString();
        }

        /// <summary>
        /// EZCA2_SPRAVA_SEZNAM with stream arguments. Unlike the synchronous Xml form there is no
        /// response stream, so the returned string is the only outcome.
        /// </summary>
        [ComVisible(true)]
        public string SeznamXml(IStream config, IStream data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_SEZNAM, config, data)
                .ToString();
        }

        [ComVisible(true)]
        public string SeznamStr(string config, string data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_SEZNAM, config, data)
                .ToString();
        }

        /// <summary>
        /// EZCA2_SPRAVA_CRL_LIST here, then REVOKOVAT and PREREGISTROVAT below, follow the same
        /// pattern in both stream and string forms.
        /// </summary>
        [ComVisible(true)]
        public string ZneplatneneXml(IStream config, IStream data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_CRL_LIST, config, data)
                .ToString();
        }
        [ComVisible(true)]
        public string ZneplatneneStr(string config, string data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_CRL_LIST, config, data)
                .ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_REVOKOVAT, config, data)
                .ToString();
        }
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_REVOKOVAT, config, data)
                .ToString();
        }

        [ComVisible(true)]
        public string PreregistrovatXml(IStream config, IStream data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_PREREGISTROVAT, config, data)
                .ToString();
        }
        [ComVisible(true)]
        public string PreregistrovatStr(string config, string data)
        {
            return ServiceManager
                .StartServiceAsync(ModulesEnum.EZCA2_SPRAVA, ServicesEnum.EZCA2_SPRAVA_PREREGISTROVAT, config, data)
                .ToString();
        }
    }
}
