/*
 * Exposes the AAA screening participation operations to COM clients as synchronous calls, each a
 * thin forwarder to ServiceManager.StartService. Every operation comes in two forms that name the
 * same ServicesEnum member under module SZZ. The Xml form passes config, request and response as
 * COM IStream objects. The Str form passes strings and returns the response through an out
 * parameter. The int from StartService is handed back unchanged, and a companion object for the
 * asynchronous forms is created with each instance, held in Async and disposed along with it.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Screening aneurysma (AAA) – účast v programu
    /// </summary>
    [ComVisible(true)]
    [Guid("297993E8-9201-4EA1-89E9-815D655D422D")]
    public class SZZ_Screening_Aneurysma_AbdominaliAorty_Ucast
    {
        /// <summary>
        /// Set once Dispose starts; protected set keeps it writable only from this class and
        /// subclasses, and ComVisible(false) hides it from COM clients.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Only the first call does work; later calls return at the guard, so the companion in
        /// Async is disposed at most once from here.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            // Raising the flag before touching Async means a repeated call stops at the guard
            // instead of disposing the companion twice.
            this.Disposing = true;

            // Async is a public settable property, so this disposes whichever object it holds at
            // the time, not necessarily the one created with this instance.
            this.Async.Dispose();
        }

        /// <summary>
        /// Vyhledat záznamy screeningu aneurysma abdominalní aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_Vyhledat</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The caller's response stream goes to StartService together with the request; this
            // method itself returns only the int.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_VYHLEDAT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            // Uses the same service id as VyhledatXml; only the transport differs, with the
            // response coming back through the out string.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// Založit záznam screeningu aneurysma abdominalní aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_Zalozit</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Each pair shares one ServicesEnum member, so a changed id has to be changed in both
            // the Xml and the Str method to keep them doing the same operation.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZALOZIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Změnit záznam screeningu aneurysma abdominalní aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_Zmenit</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // This forwarder reads nothing from the streams; it passes them on as given with the
            // ZMENIT id.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZMENIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Zneplatnit účast ve screeningu aneurysma abdominalní aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_ZmenaStavu</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Zneplatnit, Zpochybnit and Obnovit are the same forwarder with a different service
            // id, so a new state change is added by copying a pair and changing only the
            // ServicesEnum member.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Zpochybnit účast ve screeningu aneurysma abdominalní aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_ZmenaStavu</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            // Nothing here checks Disposing, so calls made after Dispose still reach
            // ServiceManager.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Obnovit záznam o účasti ve screeningu aneurysma abdominální aorty
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek">DTO_SZZ_ScreeningAneurysmaAbdominaliAorty_Ucast_ZmenaStavu</param>
        /// <param name="response"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Initialized per instance, so every object has its own async companion, which starts the
        /// same ServicesEnum ids through StartServiceAsync instead of StartService.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Aneurysma_AbdominaliAorty_UcastAsync Async { get; set; } = new SZZ_Screening_Aneurysma_AbdominaliAorty_UcastAsync();
    }
}
