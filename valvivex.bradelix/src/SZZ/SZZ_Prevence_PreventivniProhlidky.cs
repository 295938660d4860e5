using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Služba pro vyhledání parametrů preventivních prohlídek jednoho pojištěnce
    /// </summary>
    [Guid("E5083E09-BC20-4F9B-8F15-A3721BBDC785")]
    [ComVisible(true)]
    public class SZZ_Prevence_PreventivniProhlidky : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Disposes the three examination kinds in a fixed order after setting the flag. Because
        /// the property setters are public, whatever object is assigned at that moment is the one
        /// released.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
            Odb001.Dispose();
            Odb002.Dispose();
            Odb603.Dispose();
        }

        /// <summary>
        /// Provádí operace nad parametry dospělého pacienta
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_PreventivniProhlidky_Odb001 Odb001 { get; set; } = new SZZ_Prevence_PreventivniProhlidky_Odb001();

        /// <summary>
        /// Provádí operace nad parametry pacienta léčeného dlouhodobě
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_PreventivniProhlidky_Odb002 Odb002 { get; set; } = new SZZ_Prevence_PreventivniProhlidky_Odb002();

        /// <summary>
        /// Provádí operace nad parametry gynekologicko-porodnického preventivní prohlídky
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_PreventivniProhlidky_Odb603 Odb603 { get; set; } = new SZZ_Prevence_PreventivniProhlidky_Odb603();
    }

    /// <summary>
    /// Služba pro vyhledání parametrů preventivních prohlídek jednoho pojištěnce - asynchronní volání webové služby
    /// </summary>
    [Guid("DEDE363F-563C-40D5-9D29-757DD8DD50AD")]
    [ComVisible(true)]
    public class SZZ_PreventivniProhlidky_001Async
    {
        /// <summary>
        /// Asynchronous operations for the adult patient examination record. All six operations use
        /// the SZZ_PREVENCE_PP_* service identifiers, and each one has a stream overload and a
        /// string overload.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // This is a repeat-safe no-op apart from the flag, because the class owns no children.
            if (Disposing)
                return;
            Disposing = true;
        }

        /// <summary>
        /// Vyhledá nejnovější záznam prohlížky u pojištěnce
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Returns the request handle as a string. The search result itself must be fetched
            // later through that handle.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vyhledá nejnovější záznam prohlížky u pojištěnce
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Odešle záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // Create maps to SZZ_PREVENCE_PP_ZALOZIT. The Xml and Str overloads must keep the same
            // identifier so that COM clients get identical behaviour whichever form they use.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Odešle záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změní záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            // Change, invalidate, dispute and restore each have their own identifier. A mismatched
            // enum here would silently perform a different operation on the record.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změní záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatní záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            // Invalidate marks the examination record as not valid. A later call to ObnovitXml or
            // ObnovitStr restores its validity.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatní záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybňuje záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            // Dispute starts SZZ_PREVENCE_PP_ZPOCHYBNIT, with the same argument shape as the other
            // operations.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybňuje záznam preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnoví platnost záznamu preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // Restore starts SZZ_PREVENCE_PP_OBNOVIT, and the handle string is returned
            // immediately.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_OBNOVIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnoví platnost záznamu preventivní prohlídky
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
