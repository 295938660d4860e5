/*
 * Offers the same six AAA participation operations as the synchronous class, but starts each
 * through ServiceManager.StartServiceAsync instead of StartService. Each operation again has an
 * IStream form and a string form that pass the same ServicesEnum member under module SZZ. No
 * response argument is taken; each method returns only the string from calling ToString on the
 * value StartServiceAsync returns. An instance is created by the Async property of the synchronous
 * class, whose Dispose calls this one's.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Screening aneurysma (AAA) – účast v programu (asynchronní)
    /// </summary>
    [ComVisible(true)]
    [Guid("B868EE72-7161-4576-8693-21659BD3D48F")]
    public class SZZ_Screening_Aneurysma_AbdominaliAorty_UcastAsync
    {
        /// <summary>
        /// Raised by the first Dispose call and read only by Dispose itself.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Releases nothing; it only marks the object, so the owning class can call it again
        /// without effect after the first time.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            this.Disposing = true;
        }

        /// <summary>
        /// Vyhledat záznamy screeningu aneurysma abdominalní aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // ToString is applied directly to the StartServiceAsync result, so the text returned
            // to COM is whatever that type's ToString produces.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            // The string form passes config and request as text; apart from that it starts exactly
            // the same service id as VyhledatXml.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Založit záznam screeningu aneurysma abdominalní aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            // Unlike ZalozitStr in the synchronous class there is no out parameter: the caller
            // gets back only the converted result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změnit záznam screeningu aneurysma abdominalní aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            // Both classes name SZZ_SCREENING_AAA_UCAST_ZMENIT here, so the synchronous and
            // asynchronous Zmenit reach one service id.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatnit účast ve screeningu aneurysma abdominalní aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybnit účast ve screeningu aneurysma abdominalní aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Calls are not gated on Disposing, so they still start the service after Dispose.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnovit záznam o účasti ve screeningu aneurysma abdominální aorty (asynchronní)
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            // Obnovit closes the six pairs, each of which mirrors one pair of the synchronous
            // class.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_AAA_UCAST_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
