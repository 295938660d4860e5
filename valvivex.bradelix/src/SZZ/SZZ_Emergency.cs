using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using cf = valvivex.bradelix.Modules.Common;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Root COM object for the emergency record; it holds one instance of each sub-module, and its
    /// Guid must stay fixed for registered clients.
    /// </summary>
    [ComVisible( true ), Guid( "D4E2C207-41A2-486B-B480-572CDDDD4A59" )
    ]
    public class SZZ_Emergency
    {
        /// <summary>
        /// Hidden from COM; the setter is protected so only this class or a subclass can raise the
        /// flag.
        /// </summary>
        [ComVisible( false )]
        public bool Disposing { get; protected set; }
        /// <summary>
        /// A repeated call returns before touching any sub-module, so Alergie is disposed at most
        /// once through this path.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            // Only Alergie is disposed here, and the other sub-modules keep their own flags.
            // Alergie is disposed before this flag is set, so an exception from it leaves this
            // object not yet marked.
            Alergie.Dispose();
            Disposing = true;
        }

        /// <summary>
        /// Nacteni kartoteky (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int NacistXml( IStream config, IStream pozadavek, IStream response )
        {
            // Loads the whole record. The XML variant fills the caller's response stream, and the
            // status is passed back unchanged.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST, config, pozadavek, response );
        }

        /// <summary>
        /// Nacteni kartoteky (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int NacistStr( string config, string pozadavek, out string response )
        {
            // String twin of NacistXml with the same service id.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST, config, pozadavek, out response );
        }

        /// <summary>
        /// Stazeni pohotovostni kartoty do PDF (XML in/XML out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int StahnoutPdfXml( IStream config, IStream pozadavek, IStream response )
        {
            // PDF download uses its own service id, separate from loading the record.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST_PDF, config, pozadavek, response );
        }

        /// <summary>
        /// Stazeni pohotovostni kartoty do PDF (string in/string out)
        /// </summary>
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Vstupni data</param>
        /// <param name="response">Vystupni data</param>
        /// <returns></returns>
        [ComVisible( true )]
        public int StahnoutPdfStr( string config, string pozadavek, out string response )
        {
            // String twin of StahnoutPdfXml; the result comes back through the out parameter.
            return ServiceManager.StartService( ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NACIST_PDF, config, pozadavek, out response );
        }

        /// <summary>
        /// Asynchronni operabilita
        /// </summary>
        [ComVisible( true )]
        public SZZ_EmergencyAsync Async { get; set; } = new SZZ_EmergencyAsync();

        /// <summary>
        /// Modul ALERGIE
        /// </summary>
        [ComVisible( true )]
        public SZZ_Alergie Alergie { get; set; } = new SZZ_Alergie();

        /// <summary>
        /// Modul KREVNISKUPINA
        /// </summary>
        [ComVisible( true )]
        public SZZ_KrevniSkupina KrevniSkupina { get; set; } = new SZZ_KrevniSkupina();

        /// <summary>
        /// Modul NEZADOUCIPRIHODA
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciPrihoda NezadouciPrihoda { get; set; } = new SZZ_NezadouciPrihoda();

        /// <summary>
        /// Modul NEZADOUCIREAKCE
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciReakce NezadouciReakce { get; set; } = new SZZ_NezadouciReakce();

        /// <summary>
        /// Modul NEZADOUCIUCINEK
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciUcinek NezadouciUcinek { get; set; } = new SZZ_NezadouciUcinek();

        /// <summary>
        /// Modul NEZADOUCIUDALOST
        /// </summary>
        [ComVisible( true )]
        public SZZ_NezadouciUdalost NezadouciUdalost { get; set; } = new SZZ_NezadouciUdalost();
    }
}
