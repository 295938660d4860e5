/*
 * Asynchronous screening search for COM clients. The Xml and Str forms start the same SZZ service
 * through ServiceManager.StartServiceAsync and return the ToString form of its result. This type
 * is used both as SZZ_Screening.Async and as SZZ_ServicesAsync.Screeningy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("5002346B-9688-4EA8-8F2A-9C9935201439")]
    public class SZZ_ScreeningyAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // Dispose releases nothing here, and the search methods do not check the flag.
            if (Disposing)
                return;

            Disposing = true;


        }

        #region API (Asynchronní funkce)

        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // The service value matches the one used by the synchronous search in SZZ_Screening.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENINGY_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENINGY_VYHLEDAT, config, pozadavek).ToString();
        }


        #endregion

    }
}
