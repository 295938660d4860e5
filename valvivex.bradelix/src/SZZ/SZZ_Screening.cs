/*
 * Exposes the screening search to COM clients, plus three child objects (Async, Karcinom,
 * Aneurysma) that are created with the instance. Both search calls hand the module, service value,
 * config and request to ServiceManager.StartService. Dispose tears the children down once.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("515C827E-AE30-45B8-817C-7EE746F1F0FA")]
    public class SZZ_Screening
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // The flag is set before the children are disposed, so a repeated call returns here
            // and never disposes them twice.
            if (Disposing)
                return;

            Disposing = true;

            Karcinom.Dispose();
            Aneurysma.Dispose();
            Async.Dispose();
        }
        #region API
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            // The stream form writes its output into the caller's response stream, and the string
            // form fills the out argument; the int is whatever StartService returns.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENINGY_VYHLEDAT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENINGY_VYHLEDAT, config, pozadavek, out response);
        }

 
        #endregion


        /// <summary>
        /// This property uses the same SZZ_ScreeningyAsync type that SZZ_ServicesAsync exposes as
        /// Screeningy, but it holds its own instance.
        /// </summary>
        [ComVisible(true)]
        public SZZ_ScreeningyAsync Async { get; set; } = new SZZ_ScreeningyAsync();


        [ComVisible(true)]
        public SZZ_Screening_Karcinom Karcinom { get; set; } = new SZZ_Screening_Karcinom();

        [ComVisible(true)]
        public SZZ_Screening_Aneurysma Aneurysma { get; set; } = new SZZ_Screening_Aneurysma();


    }
}
