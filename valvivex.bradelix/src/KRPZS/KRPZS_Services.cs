/*
 * Exposes the KRPZS operations to COM callers as blocking calls, each in two forms. The Xml
 * variant takes config, request and response IStreams, and the Str variant takes strings and hands
 * the response back through an out parameter. Every method forwards to ServiceManager.StartService
 * with module KRPZS and one ServicesEnum value, and returns its integer result unchanged. The
 * instance also owns an asynchronous counterpart and a notification object, which Dispose releases
 * in turn.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRPZS
{
    [ComVisible(true)]
    [Guid("B2B2A1A2-6B7A-4B8B-9A2B-1A2B3C4D5E6F")]
    public class KRPZS_Services
    {
        /// <summary>
        /// This is a public field rather than a property, and it gives COM clients the non-blocking
        /// variants of the same operations through this object.
        /// </summary>
        [ComVisible(true)]
        public KRPZS_ServicesAsync Async = new KRPZS_ServicesAsync();

        [ComVisible(true)]
        public KRPZS_Notifikace Notifikace { get; set; } = new KRPZS_Notifikace();

        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        
        /// <summary>
        /// Returns early when Disposing is true; otherwise it disposes the async part before the
        /// notification part.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            
            this.Async.Dispose();
            this.Notifikace.Dispose();
        }

        /// <summary>
        /// The Xml variant writes its result into the caller-supplied response stream, while the
        /// Str variant below returns it as a string; both pass the same module and service values,
        /// so only the transport differs.
        /// </summary>
        [ComVisible(true)]
        public int HledatIcoXml(IStream config
                , IStream pozadavek
                , IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_ICO, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int HledatIcoStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_ICO, config,  pozadavek, out response);
        }

        [ComVisible(true)]
        public int HledatMistoXml(IStream config
                , IStream pozadavek
                , IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_MISTO, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int HledatMistoStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_MISTO, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int HledatNazevXml(IStream config
                , IStream pozadavek
                , IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_NAZEV, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int HledatNazevStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HLEDAT_NAZEV, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ReklamujUdajXml(IStream config
                , IStream pozadavek
                , IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_REKLAMUJ_UDAJ, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ReklamujUdajStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_REKLAMUJ_UDAJ, config, pozadavek, out response);
        }


        [ComVisible(true)]
        public int NastavitUrlNotifikaceXml(IStream config
                , IStream pozadavek
                , IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NASTAVIT_URLPRONOTIFIKACE, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int NastavitUrlNotifikaceStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NASTAVIT_URLPRONOTIFIKACE, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int HealthCheckXml(IStream config
                , IStream response)
        {
            // The health check sends no request, so null stands in for the request stream; the
            // cast keeps the argument typed as IStream to match the stream overload.
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HEALTH, config, (IStream)null, response);
        }

        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            // The string form works the same way: the request is a null string and the result
            // comes back through response.
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_HEALTH, config, (string)null, out response);
        }

        
    }
}
