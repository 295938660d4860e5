using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Asynchronous entry points for HPV vaccination records. Each method starts the request and
    /// returns at once, handing COM callers a string form of the request handle instead of the
    /// service response.
    /// </summary>
    [Guid("6CCD766E-7E84-4C22-9F19-2DD68BA3CBAE")]
    [ComVisible(true)]
    public class SZZ_Prevence_Ockovani_HpvAsync
    {
        /// <summary>
        /// Hidden from COM so that clients see only the service methods. It is set once and never
        /// cleared, so Dispose does its work at most once.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Dispose can be called repeatedly. The first call only sets the flag, because this class
        /// holds no child objects to release.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }

        /// <summary>
        /// Vyhledá záznam Hpv očkování za příslušné období
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // The Xml and Str variants of an operation always map to the same service identifier
            // and differ only in how config and request are passed, as COM streams or as strings.
            // The returned value is the handle converted with ToString, not the search result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT, config, pozadavek).ToString();
        }
        /// <summary>
        ///  Vyhledá záznam Hpv očkování za příslušné období
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            // String overload of the search. It starts the same SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT
            // service as VyhledatXml.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Odešle záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // Create starts SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT. Only the handle comes back here, so
            // the caller learns whether the record was accepted through that handle, not from this
            // return value.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Odešle záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        ///  Změní záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Změní záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        ///  Zneplatní záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            // Invalidate, dispute and restore each start their own service identifier. Swapping
            // the enum values between these methods would run a different operation on the record
            // with no compile error.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Zneplatní záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybňuje záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Zpochybňuje záznam Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        ///  Obnoví platnost záznamu Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // Restore pairs with invalidate. Both take the same config and request shape as the
            // other operations in this class.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT, config, pozadavek).ToString();
        }
        /// <summary>
        /// Obnoví platnost záznamu Hpv očkování
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
