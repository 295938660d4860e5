/*
 * Exposes six asynchronous operations on Toks records to COM clients: Vyhledat, Zalozit, Zmenit,
 * Zneplatnit, Zpochybnit and Obnovit. Each has a stream form and a string form, and both start the
 * same SZZ service through ServiceManager.StartServiceAsync. Every method returns the ToString
 * form of what that call returns, so the caller gets a string back rather than output written into
 * a response argument. No state is shared between calls, and Dispose only sets the flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("B6031735-98F6-4DF4-B3DE-B3B2A1DDB96B")]
    public class SZZ_Screening_KarcinomKolerektarni_ToksAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// There are no children to release here. Dispose only records that it ran, and none of the
        /// API methods check the flag, so they can still be called afterwards.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;
        }

        #region API (Asynchronní funkce)

        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            // The Xml and Str variants differ only in argument type. Both pass module SZZ and the
            // same service value, so the two must be kept in step whenever a service value
            // changes.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_VYHLEDAT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            // Each operation maps to its own ServicesEnum value. If a method name and its enum
            // value drift apart, the method runs a different service with the same inputs.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            // Unlike the synchronous search in SZZ_Screening, there is no out or response argument
            // here; the result comes only from ToString on the returned value.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion

    }
}
