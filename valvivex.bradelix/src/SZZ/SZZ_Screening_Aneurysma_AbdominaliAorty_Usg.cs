/*
 * Provides a COM-visible connector for the SZZ_SCREENING_AAA_USG operations. Each method is a
 * single call to ServiceManager.StartService with the SZZ module, one fixed ServicesEnum member
 * and the caller's arguments. Operations come in pairs that reach the same service. One passes
 * config, request and response as COM IStream objects owned by the caller, and the other passes
 * strings and returns the response through an out string. The integer result of StartService is
 * handed back unchanged. Dispose runs once and disposes the Async companion created with the
 * connector.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// <para>Providing access to ultrasound screening data of Abdominal Aorta Aneurysm.</para>
    /// <para>Poskytuje zabezpečujícím lékařům přístup k datům prohlídky.</para>
    /// </summary>
    [ComVisible(true)]
    [Guid("7AB7F422-8A54-4D48-9A64-0E3413A8BED9")]
    public class SZZ_Screening_Aneurysma_AbdominaliAorty_Usg
    {
        /// <summary>
        /// Not visible to COM, and only this class or a subclass can change it. Dispose is the only
        /// member shown that reads or sets it.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // Once disposal has started, further calls return without touching Async again.
            if (Disposing) return;

            // Setting the flag before the call means a throwing Async.Dispose still leaves the
            // connector marked, so no second attempt happens.
            Disposing = true;

            // Async is used without a null check and must be non-null here. The instance disposed
            // is the one currently held, including any replacement assigned through the setter.
            Async.Dispose();
        }

        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_VYHLEDAT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZALOZIT, config, pozadavek, out response);
        }

        /// <summary>
        /// ZmenitXml and ZmenitStr both carry SZZ_SCREENING_AAA_USG_ZMENIT. The stream form writes
        /// its result through the caller's response stream, and the string form returns it in an
        /// out string.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZMENIT, config, pozadavek, response);
        }

        /// <summary>
        /// The out parameter is passed straight on as out, so the language ensures StartService
        /// assigns it on every normal return.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_USG_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Instantiated with the connector, so Async is available immediately. Reassigning it
        /// through the setter changes which object Dispose releases.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Aneurysma_AbdominaliAorty_UsgAsync Async { get; set; } = new SZZ_Screening_Aneurysma_AbdominaliAorty_UsgAsync();
    }
}
