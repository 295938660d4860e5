using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using cf = valvivex.bradelix.Modules.Common;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM class identity for this wrapper; clients bind to this Guid, so it must stay fixed.
    /// </summary>
    [ComVisible( true ), Guid( "7D6F5C68-313F-49BF-9F71-2EBB8C63D395" )
        ]
    public class SZZ_NezadouciPrihoda
    {
        /// <summary>
        /// Hidden from COM; the setter is protected so only this class or a subclass can raise the
        /// flag.
        /// </summary>
        [ComVisible( false )]
        public bool Disposing { get; protected set; }
        /// <summary>
        /// Only sets the flag and releases nothing; repeated calls return early and are harmless.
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
            // Searches adverse incidents. The XML variant fills the caller's response stream, and
            // the int from ServiceManager is returned unchanged.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT, config, pozadavek, response );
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
            // Shares its service id with VyhledatXml; only the transport differs, strings instead
            // of streams.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT, config, pozadavek, out response );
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
            // Creates an adverse incident entry; the status comes straight from ServiceManager.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZALOZIT, config, pozadavek, response );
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
            // String twin of ZalozitXml; the result arrives through the out parameter.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZALOZIT, config, pozadavek, out response );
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
            // Changes an entry; the target record is named inside pozadavek.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZMENIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZMENIT, config, pozadavek, out response );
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
            // Invalidates an entry, a separate service id from dispute and restore.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT, config, pozadavek, out response );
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
            // Disputes an entry.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZPOCHYBNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZPOCHYBNIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Asynchronni operabilita
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciPrihodaAsync Async { get; set; } = new SZZ_NezadouciPrihodaAsync();
    }
}
