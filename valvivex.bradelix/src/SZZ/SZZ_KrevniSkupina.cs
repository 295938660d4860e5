using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using cf = valvivex.bradelix.Modules.Common;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM class identity for the blood group wrapper; registered clients depend on this Guid
    /// staying unchanged.
    /// </summary>
    [ComVisible( true ), Guid( "8022ED1D-95DE-4E24-9300-E9CB5F02D727" )
        ]
    public class SZZ_KrevniSkupina
    {
        /// <summary>
        /// Hidden from COM; the setter is protected so only this class or a subclass can raise the
        /// flag.
        /// </summary>
        [ComVisible( false )]
        public bool Disposing { get; protected set; }
        /// <summary>
        /// Only sets the flag; a second call returns early, so calling it repeatedly is harmless.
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
            // Searches blood group entries. The XML variant writes into the caller's response
            // stream, and the int status is passed through unchanged.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT, config, pozadavek, response );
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
            // Same service id as VyhledatXml, so behaviour matches; only strings replace streams.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT, config, pozadavek, out response );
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
            // Creates a blood group entry; the status comes straight from ServiceManager.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZALOZIT, config, pozadavek, response );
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
            // String twin of ZalozitXml; the result is returned through the out parameter.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZALOZIT, config, pozadavek, out response );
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
            // Changes a blood group entry; the target record is carried in pozadavek.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZMENIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZMENIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZNEPLATNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZNEPLATNIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Asynchronni operabilita
        /// </summary>
        [ComVisible( true )]
        public SZZ_KrevniSkupinaAsync Async { get; set; } = new SZZ_KrevniSkupinaAsync();
    }
}
