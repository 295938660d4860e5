/*
 * Gives COM callers non-blocking versions of the KRPZS operations. Each method starts the matching
 * service through ServiceManager.StartServiceAsync with module KRPZS. It returns the ToString()
 * text of the result, so the caller receives a string instead of the object StartServiceAsync
 * produces. These methods take only config and request, with no response argument or out
 * parameter; Xml variants take IStreams and Str variants take strings. KRPZS_Services creates and
 * holds an instance as its Async field.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRPZS
{
    [ComVisible(true)]
    [Guid("74AD1B7A-870E-4BCC-80FE-F69970F11C6C")]
    public class KRPZS_ServicesAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        
        public void Dispose()
        {
            var _ = Disposing;
        }

       
        /// <summary>
        /// Returns as soon as the service is started; what the returned string means depends on
        /// StartServiceAsync's result type.
        /// </summary>
        [ComVisible(true)]
        public string HledatIcoXml(IStream config
                , IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_ICO, config, pozadavek).ToString();
        }

        /// <summary>
        /// Takes config and request as strings and sends the same service value as the stream
        /// variant above, so both forms start the same KRPZS service.
        /// </summary>
        [ComVisible(true)]
        public string HledatIcoStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_ICO, config,  pozadavek).ToString();
        }

        [ComVisible(true)]
        public string HledatMistoXml(IStream config
                , IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_MISTO, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string HledatMistoStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_MISTO, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string HledatNazevXml(IStream config
                , IStream  pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_NAZEV, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string HledatNazevStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_NAZEV, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ReklamujUdajXml(IStream config
                , IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_REKLAMUJ_UDAJ, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ReklamujUdajStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_REKLAMUJ_UDAJ, config, pozadavek).ToString();
        }


        [ComVisible(true)]
        public string NastavitUrlNotifikaceXml(IStream config
                , IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NASTAVIT_URLPRONOTIFIKACE, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string NastavitUrlNotifikaceStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NASTAVIT_URLPRONOTIFIKACE, config, pozadavek).ToString();
        }

        /// <summary>
        /// There is no request to send, so null is passed typed as IStream and only config reaches
        /// the service.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HEALTH, config, (IStream)null).ToString();
        }

        /// <summary>
        /// The string form passes a null string for the request in the same way.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HEALTH, config, (string)null).ToString();
        }
    }
}
