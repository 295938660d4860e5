using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using cf = valvivex.bradelix.Modules.Common;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM class identity for this wrapper; clients bind to this Guid, so changing it breaks
    /// existing registrations.
    /// </summary>
    [ComVisible( true ), Guid( "4692E27B-3316-4CE1-BF6D-5BAD715D4823" )
        ]
    public class SZZ_NezadouciReakce
    {
        /// <summary>
        /// Hidden from COM so scripting clients see only the service methods; the setter is
        /// protected so only this class or a subclass can raise the flag.
        /// </summary>
        [ComVisible( false )]
        public bool Disposing { get; protected set; }
        /// <summary>
        /// Only marks the instance as disposed and releases nothing; a second call returns at once,
        /// so calling it repeatedly is harmless.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }

        /// <summary>
        /// Vyhledani zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int VyhledatXml( IStream config, IStream pozadavek, IStream response )
        {
            // Searches adverse reactions. The XML variant writes its result into the caller's
            // response stream, and the int from ServiceManager is passed back unchanged.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_VYHLEDAT, config, pozadavek, response );
        }

        /// <summary>
        /// Vyhledani zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int VyhledatStr( string config, string pozadavek, out string response )
        {
            // Uses the same service id as VyhledatXml, so both return the same result and differ
            // only in carrying strings instead of streams.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_VYHLEDAT, config, pozadavek, out response );
        }

        /// <summary>
        /// Zalozeni zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZalozitXml( IStream config, IStream pozadavek, IStream response )
        {
            // Creates an adverse reaction entry; the int status comes straight from
            // ServiceManager.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZALOZIT, config, pozadavek, response );
        }

        /// <summary>
        /// Zalozeni zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZalozitStr( string config, string pozadavek, out string response )
        {
            // String twin of ZalozitXml, sharing its service id; response is filled through the
            // out parameter.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZALOZIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Zmena zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZmenitXml( IStream config, IStream pozadavek, IStream response )
        {
            // Changes an existing adverse reaction entry; which entry is changed is carried in
            // pozadavek, not in this method.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZMENIT, config, pozadavek, response );
        }

        /// <summary>
        /// Zmena zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZmenitStr( string config, string pozadavek, out string response )
        {
            // String twin of ZmenitXml with the same service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZMENIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Zneplatneni zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZneplatnitXml( IStream config, IStream pozadavek, IStream response )
        {
            // Invalidates an entry; the service id differs from the dispute and restore calls, so
            // these must not be swapped.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZNEPLATNIT, config, pozadavek, response );
        }

        /// <summary>
        /// Zneplatneni zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZneplatnitStr( string config, string pozadavek, out string response )
        {
            // String twin of ZneplatnitXml with the same service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZNEPLATNIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Zpochybneni zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZpochybnitXml( IStream config, IStream pozadavek, IStream response )
        {
            // Disputes an entry, a separate service from invalidation.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZPOCHYBNIT, config, pozadavek, response );
        }

        /// <summary>
        /// Zpochybneni zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ZpochybnitStr( string config, string pozadavek, out string response )
        {
            // String twin of ZpochybnitXml with the same service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZPOCHYBNIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Obnoveni zaznamu (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ObnovitXml( IStream config, IStream pozadavek, IStream response )
        {
            // Restores an entry through its own service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_OBNOVIT, config, pozadavek, response );
        }

        /// <summary>
        /// Obnoveni zaznamu (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int ObnovitStr( string config, string pozadavek, out string response )
        {
            // String twin of ObnovitXml with the same service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_OBNOVIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Asynchronni operabilita
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciReakceAsync Async { get; set; } = new SZZ_NezadouciReakceAsync();
    }
}
