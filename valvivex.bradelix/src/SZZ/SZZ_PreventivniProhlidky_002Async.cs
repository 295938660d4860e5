using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Asynchronous operations for the long-term treated patient examination record. They use the
    /// SZZ_PREVENCE_PP_PLDD_* identifiers, and each operation has a stream overload and a string
    /// overload.
    /// </summary>
    [Guid("C347B1F5-49F0-4ADF-A284-F90DFF8A545D")]
    [ComVisible(true)]
    public class SZZ_PreventivniProhlidky_002Async
    {
        /// <summary>
        /// Hidden from COM. It is only ever switched to true, which makes a repeated Dispose call a
        /// no-op.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }

        /// <summary>
        /// Vyhledá záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // Returns the request handle's string form immediately, not the found record.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vyhledá záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Odešle záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // Create maps to SZZ_PREVENCE_PP_PLDD_ZALOZIT. Both overloads must keep this
            // identifier in sync.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Odešle záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změní záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            // Change, invalidate, dispute and restore each bind a distinct PLDD identifier.
            // Copying a method without updating the enum would call the wrong operation.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Změní záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatní záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            // Invalidate pairs with ObnovitXml and ObnovitStr, which restore the record's validity
            // later.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zneplatní záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybňuje záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Zpochybňuje záznam prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnoví platnost záznamu prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // Restore starts SZZ_PREVENCE_PP_PLDD_OBNOVIT and returns the handle string without
            // waiting.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_OBNOVIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Obnoví platnost záznamu prohlídky dlouhodobě léčeného pacienta
        /// </summary>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_PLDD_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
