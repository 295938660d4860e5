using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;
using ComStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace valvivex.bradelix.SN
{
    /// <summary>
    /// MetaModul NOTIFIKACE - Synchronni (COM) rozhrani sluzeb metamodulu
    /// </summary>
    /// <remarks>
    /// Návratové hodnoty: 
    /// - vrací pouze číslo. 0 znamená OK.
    /// </remarks>
    [ComVisible(true)]
    [Guid("0111882F-7FC0-4A92-9B22-2B543985C172")] //Editor GUID: VS/Nastroje/Vytvorit GUID/Guid formata Registry
    public class NotifikaceServices : IDisposable
    {
        /// <summary>
        /// Příznak provádění dispose. Zajišťuje, že dispose proběhne pouze jednou.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Uvolnění zdrojů. Pro komponenty běžící v COM se dispose nevolá, zůstane zachována kompatibilita. Pro komponenty 
        /// v .Net se dispose volá pro zajištění uvolnění zdrojů a jejich vhodné alokace.
        /// </summary>
        public void Dispose()
        {
            // Dispose can be called more than once; the flag makes every call after the first
            // return at once, so the nested async object is disposed only once.
            if (Disposing) return;
            Disposing = true;
            // The async facade is created together with this object and belongs to it, so
            // disposing this object also disposes the facade.
            Async.Dispose();
        }


        /// <summary>
        /// Service ping. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int PingXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The config, request and response streams go to ServiceManager as they are, and the
            // int it returns is passed back unchanged. Under the class contract 0 means OK and any
            // other value is an error code for the COM caller.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PING, config, pozadavek, response);
        }

        /// <summary>
        /// Service ping. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int PingStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the ping call. The response XML comes back through the
            // out parameter and the status code is the return value.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PING, config, pozadavek, out response);
        }

        /// <summary>
        /// Service vyhledat. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int VyhledatXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The search request is passed on as given, and this wrapper never looks at the XML.
            // Any parsing error shows up only in the code returned by ServiceManager.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Service vyhledat. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the search call, with the same service ID as the stream
            // form, so both forms run the same executor.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// Service odeslat. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int OdeslatXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // Send uses the NOTIFIKACE_ODESLAT service ID. The stream and string forms must keep
            // the same enum value, or they would reach different executors.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ODESLAT, config, pozadavek, response);
        }

        /// <summary>
        /// Service odeslat. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int OdeslatStr(string config, string pozadavek, out string response)
        {
            // This is the string form of send. The response is written to the out parameter, while
            // the status comes back as the return value.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ODESLAT, config, pozadavek, out response);
        }

        /// <summary>
        /// Service kanalyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int KanalyKatalogXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The channel catalog uses NOTIFIKACE_KANALY_KATALOG. In this file, only this entry
            // point and its string form reach that service.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_KANALY_KATALOG, config, pozadavek, response);
        }


        /// <summary>
        /// Service pzsPrijemVzor. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int PZSPrijemXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The COM method name says PZSPrijem, but it calls the NOTIFIKACE_PZS_PRIJEM_VZOR
            // service. Keep the method name unchanged, because COM clients bind to it.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR, config, pozadavek, response);
        }

        /// <summary>
        /// Service pzsPrijemVzor. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int PZSPrijemStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the provider receipt sample call. It maps to the same
            // service ID as the stream form.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR, config, pozadavek, out response);
        }

        /// <summary>
        /// Service kanalyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int KanalyKatalogStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the channel catalog call. It is placed below the receipt
            // methods, but it maps to the same service as KanalyKatalogXml.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_KANALY_KATALOG, config, pozadavek, out response);
        }

        /// <summary>
        /// Service sablonyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int SablonyKatalogXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The template catalog uses NOTIFIKACE_SABLONY_KATALOG. The request is passed through
            // unchanged.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_SABLONY_KATALOG, config, pozadavek, response);
        }

        /// <summary>
        /// Service sablonyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int SablonyKatalogStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the template catalog call, sharing its service ID with
            // the stream form.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_SABLONY_KATALOG, config, pozadavek, out response);
        }

        /// <summary>
        /// Service zdrojeKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int ZdrojeKatalogXml(ComStream config, ComStream pozadavek, ComStream response)
        {
            // The source catalog uses NOTIFIKACE_ZDROJE_KATALOG. The request is passed through
            // unchanged.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG, config, pozadavek, response);
        }

        /// <summary>
        /// Service zdrojeKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int ZdrojeKatalogStr(string config, string pozadavek, out string response)
        {
            // This is the string form of the source catalog call, sharing its service ID with the
            // stream form.
            return ServiceManager.StartService(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG, config, pozadavek, out response);
        }

        /// <summary>
        /// Service healthCheck. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="response">XML (IStream) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int HealthCheckXml(ComStream config, ComStream response)
        {
            // Health check takes no request, so null is passed in its place. Its executor ignores
            // the request XML and always reports success for parsing.
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config, null, response);
        }

        /// <summary>
        /// Service healthCheck. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="response">XML (String) - odpověď</param>
        /// <returns>int</returns> 
        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            // This is the string form of the health check. The request argument is null in this
            // case too, and only the config and response are used.
            return ServiceManager.StartService(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config, null, out response);
        }

        /// <summary>
        /// Připojení asynchronní třídy NotifikaceServicesAsync do třídy NotifikaceServices
        /// </summary>
        [ComVisible(true)]
        public NotifikaceServicesAsync Async { get; private set; } = new NotifikaceServicesAsync();
    }
    /// <summary>
    /// MetaModul NOTIFIKACE - Asynchronní (COM) rozhrani sluzeb metamodulu
    /// </summary>
    /// <remarks>
    /// Návratová hodnota: 
    /// - Vrací zadané ID požadavku.
    /// </remarks>
    [ComVisible(true)]
    [Guid("F72B1333-017F-4B22-A55A-2FD5AD074C02")] //Editor GUID: VS/Nastroje/Vytvorit GUID/Guid formata Registry
    public class NotifikaceServicesAsync : IDisposable
    {
        /// <summary>
        /// Příznak provádění dispose. Zajišťuje, že dispose proběhne pouze jednou.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Uvolnění zdrojů. Pro komponenty běžící v COM se dispose nevolá, zůstane zachována kompatibilita. Pro komponenty .Net 
        /// se dispose volá pro zajištění uvolnění zdrojů a jejich vhodné alokace.
        /// </summary>
        public void Dispose()
        {
            // This class has no resources of its own to release. The flag only makes repeated
            // Dispose calls harmless.
            if (Disposing) return;
            Disposing = true;
        }


        /// <summary>
        /// Service ping. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string PingXml(ComStream config, ComStream pozadavek)
        {
            // The background variant returns right away with the request ID from
            // StartServiceAsync, converted to a string for COM. The result has to be collected
            // later using that ID.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PING, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service ping. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string PingStr(string config, string pozadavek)
        {
            // This is the string form of the background ping. It returns a request ID, not a
            // status code.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PING, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service vyhledat. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string VyhledatXml(ComStream config, ComStream pozadavek)
        {
            // The background search is started here, and only its request ID is returned to the
            // caller.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service vyhledat. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            // This is the string form of the background search. Its service ID matches the
            // blocking variant.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service odeslat. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string OdeslatXml(ComStream config, ComStream pozadavek)
        {
            // The background send returns before the notification is delivered. Its outcome is
            // known only when the result for this ID is fetched.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ODESLAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service odeslat. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string OdeslatStr(string config, string pozadavek)
        {
            // This is the string form of the background send, which also returns only the request
            // ID.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ODESLAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service kanalyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string KanalyKatalogXml(ComStream config, ComStream pozadavek)
        {
            // The background channel catalog request returns the request ID as a string.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_KANALY_KATALOG, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service kanalyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string KanalyKatalogStr(string config, string pozadavek)
        {
            // This is the string form of the background channel catalog, with the same service ID
            // as the stream form.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_KANALY_KATALOG, config, pozadavek).ToString();
        }



        /// <summary>
        /// Service pzsPrijemVzor. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string PZSPrijemXml(ComStream config, ComStream pozadavek)
        {
            // The background provider receipt sample maps to NOTIFIKACE_PZS_PRIJEM_VZOR, like the
            // blocking variant.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service pzsPrijemVzor. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string PZSPrijemStr(string config, string pozadavek)
        {
            // This is the string form of the background provider receipt sample, and it returns
            // the request ID.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service sablonyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string SablonyKatalogXml(ComStream config, ComStream pozadavek)
        {
            // The background template catalog request returns the request ID as a string.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_SABLONY_KATALOG, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service sablonyKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string SablonyKatalogStr(string config, string pozadavek)
        {
            // This is the string form of the background template catalog, with the same service ID
            // as the stream form.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_SABLONY_KATALOG, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service zdrojeKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <param name="pozadavek">XML (IStream) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string ZdrojeKatalogXml(ComStream config, ComStream pozadavek)
        {
            // The background source catalog request returns the request ID as a string.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service zdrojeKatalog. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <param name="pozadavek">XML (String) - požadavek</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string ZdrojeKatalogStr(string config, string pozadavek)
        {
            // This is the string form of the background source catalog, with the same service ID
            // as the stream form.
            return ServiceManager.StartServiceAsync(ModulesEnum.SN, ServicesEnum.NOTIFIKACE_ZDROJE_KATALOG, config, pozadavek).ToString();
        }

        /// <summary>
        /// Service healthCheck. (COM)
        /// </summary>
        /// <param name="config">XML (IStream) - konfigurace</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string HealthCheckXml(ComStream config)
        {
            // The background health check passes null as the request, because the health service
            // has no request body.
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config, null).ToString();
        }

        /// <summary>
        /// Service healthCheck. (COM)
        /// </summary>
        /// <param name="config">XML (String) - konfigurace</param>
        /// <returns>ID požadavku</returns>
        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            // This is the string form of the background health check. The request is null here as
            // well.
            return ServiceManager.StartServiceAsync(
                ModulesEnum.SN,
                ServicesEnum.NOTIFIKACE_HEALTH_CHECK,
                config, null).ToString();
        }
    }
}
