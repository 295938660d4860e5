/*
 * The Obsolete attribute points callers to the separate Prevence and Screeningy modules. The type
 * still exposes six asynchronous COM operations over the SZZ_ZDRAVOTNI_ZAZNAM services: Vyhledat,
 * Zalozit, Zmenit, Zneplatnit, Zpochybnit and Obnovit. Each has a stream form and a string form
 * that pass module SZZ, its service value, config and request to ServiceManager.StartServiceAsync,
 * and both return the ToString form of the result. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;



namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("D8CE0652-B31C-4CFD-98E9-D302A24765A5")]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class SZZ_ZdravotniZaznamAsync:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// There is nothing to release here. Later calls return early, and the API methods never
        /// check the flag.
        /// </summary>
        public new void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;


        }
        #region API

        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // The string and stream forms share one service value per operation. Changing one
            // member of a pair without the other makes the two forms start different services.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // These methods mirror SZZ_Screening_KarcinomKolerektarni_ToksAsync operation for
            // operation and differ only in the ServicesEnum values they pass.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // As in the other async classes, the return is a string built from StartServiceAsync's
            // result. SZZ_Screening.VyhledatStr instead returns an int status and an out argument.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
    }
}
