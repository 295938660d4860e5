using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using cf = valvivex.bradelix.Modules.Common;

namespace valvivex.bradelix.SZZ
{
    [ComVisible( true ), Guid( "5B7FF047-A696-4BBB-8159-9571BAFED08C" )
        ]
    public class SZZ_Alergie
    {
        [ComVisible( false )]
        public bool Disposing { get; protected set; }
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_VYHLEDAT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_VYHLEDAT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZALOZIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZALOZIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZMENIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZMENIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT, config, pozadavek, out response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_OBNOVIT, config, pozadavek, response );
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
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_OBNOVIT, config, pozadavek, out response );
        }

        /// <summary>
        /// Asynchronni operabilita
        /// </summary>
        [ComVisible( true )]
        public SZZ_AlergieAsync Async { get; set; } = new SZZ_AlergieAsync();
    }
}
