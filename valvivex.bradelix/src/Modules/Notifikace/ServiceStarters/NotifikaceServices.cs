/*
 * Exposes a COM-visible set of notification operations. Each one forwards to ServiceManager with
 * module SN and one ServicesEnum value, and adds no logic of its own. Every operation has an Xml
 * form, which takes and fills IStreams, and a Str form, which takes strings and hands back the
 * response through an out parameter. NotifikaceServices returns ServiceManager's int result
 * directly. Its Async property, a NotifikaceServicesAsync, starts the same services through
 * StartServiceAsync and returns the ToString text of the result. Disposing NotifikaceServices also
 * disposes that Async instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Modules.Notifikace.ServiceStarters
{
    /// <summary>
    /// COM clients find this class through the fixed Guid, so changing it breaks clients registered
    /// against the old value.
    /// </summary>
    [ComVisible(true)]
    [Guid("0111882F-7FC0-4A92-9B22-2B543985C172")]
    public class NotifikaceServices : IDisposable
    {
        /// <summary>
        /// Hidden from COM. It is set on the first Dispose so that later calls do nothing.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            // Async is disposed only once, because the flag above stops any repeat.
            Async.Dispose();
        }

        /// <summary>
        /// Stream form: config, request and response are all passed as IStreams, and the int from
        /// StartService is returned unchanged to the COM caller.
        /// </summary>
        [ComVisible(true)]
        public int PingXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PING,
                config,
                pozadavek,
                response
            );
        }

        /// <summary>
        /// String form of the same service: the request goes in as text, and the response comes
        /// back through the out parameter.
        /// </summary>
        [ComVisible(true)]
        public int PingStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PING,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// Same pattern for NOTIFIKACE_VYHLEDAT. The Xml and Str forms differ only in how the data
        /// is carried, so a change to one usually needs the same change in the other.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_VYHLEDAT,
                config,
                pozadavek,
                response
            );
        }

        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_VYHLEDAT,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// Sends through NOTIFIKACE_ODESLAT with stream input and output; the status comes straight
        /// from StartService.
        /// </summary>
        [ComVisible(true)]
        public int OdeslatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ODESLAT,
                config,
                pozadavek,
                response
            );
        }

        [ComVisible(true)]
        public int OdeslatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ODESLAT,
                config,
                pozadavek,
                out response
            );
        }
        /// <summary>
        /// The Str form of KanalyKatalog is not next to this method; it follows PZSPrijemStr
        /// further down.
        /// </summary>
        [ComVisible(true)]
        public int KanalyKatalogXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_KANALY_KATALOG,
                config,
                pozadavek,
                response
            );
        }

        /// <summary>
        /// The method name does not match the service it selects: this one runs
        /// NOTIFIKACE_PZS_PRIJEM_VZOR.
        /// </summary>
        [ComVisible(true)]
        public int PZSPrijemXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR,
                config,
                pozadavek,
                response
            );
        }

        [ComVisible(true)]
        public int PZSPrijemStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// String counterpart of KanalyKatalogXml, using the same NOTIFIKACE_KANALY_KATALOG
        /// service.
        /// </summary>
        [ComVisible(true)]
        public int KanalyKatalogStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_KANALY_KATALOG,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// Stream form for NOTIFIKACE_SABLONY_KATALOG.
        /// </summary>
        [ComVisible(true)]
        public int SablonyKatalogXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_SABLONY_KATALOG,
                config,
                pozadavek,
                response
            );
        }

        [ComVisible(true)]
        public int SablonyKatalogStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_SABLONY_KATALOG,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// Stream form for NOTIFIKACE_ZDROJE_KATALOG; the string form follows.
        /// </summary>
        [ComVisible(true)]
        public int ZdrojeKatalogXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG,
                config,
                pozadavek,
                response
            );
        }

        [ComVisible(true)]
        public int ZdrojeKatalogStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG,
                config,
                pozadavek,
                out response
            );
        }

        /// <summary>
        /// The health check takes no request. null is passed in the position where the other
        /// operations pass pozadavek, so only config and response appear in the signature.
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config,
                null,
                response
            );
        }

        /// <summary>
        /// String form of the health check; null again stands in for the request.
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config,
                null,
                out response
            );
        }


        /// <summary>
        /// Created together with the instance, so COM callers reach the asynchronous forms through
        /// this property without creating another object. The private setter keeps the same
        /// instance for the owner's lifetime.
        /// </summary>
        [ComVisible(true)]
        public NotifikaceServicesAsync Async { get; private set; } = new NotifikaceServicesAsync();
    }
    /// <summary>
    /// Asynchronous counterparts of the operations above. Each method calls StartServiceAsync with
    /// the same module and service and returns the ToString text of its result instead of an int
    /// status. None of them takes a response stream or an out parameter.
    /// </summary>
    [ComVisible(true)]
    [Guid("F72B1333-017F-4B22-A55A-2FD5AD074C02")]
    public class NotifikaceServicesAsync : IDisposable
    {
        /// <summary>
        /// This class's Dispose only sets this flag; it releases nothing else.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;            
        }

        /// <summary>
        /// There is no response argument: the caller receives only the string form of what
        /// StartServiceAsync returns.
        /// </summary>
        [ComVisible(true)]
        public string PingXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PING,
                config,
                pozadavek
            ).ToString();
        }

        /// <summary>
        /// Same as PingXml, but config and request are plain strings.
        /// </summary>
        [ComVisible(true)]
        public string PingStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PING,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_VYHLEDAT,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_VYHLEDAT,
                config,
                pozadavek
            ).ToString();
        }

        /// <summary>
        /// Starts NOTIFIKACE_ODESLAT through the async path; the returned text comes from the
        /// result's ToString.
        /// </summary>
        [ComVisible(true)]
        public string OdeslatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ODESLAT,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string OdeslatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ODESLAT,
                config,
                pozadavek
            ).ToString();
        }
        [ComVisible(true)]
        public string KanalyKatalogXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_KANALY_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        /// <summary>
        /// As in the synchronous class, PZSPrijem selects NOTIFIKACE_PZS_PRIJEM_VZOR.
        /// </summary>
        [ComVisible(true)]
        public string PZSPrijemXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string PZSPrijemStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string KanalyKatalogStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_KANALY_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string SablonyKatalogXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_SABLONY_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string SablonyKatalogStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_SABLONY_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string ZdrojeKatalogXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        [ComVisible(true)]
        public string ZdrojeKatalogStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG,
                config,
                pozadavek
            ).ToString();
        }

        /// <summary>
        /// The asynchronous health check also passes null in place of a request.
        /// </summary>
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config,
                null
            ).ToString();
        }

        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config,
                null
            ).ToString();
        }

    }
}
