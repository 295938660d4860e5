/*
 * Exposes six operations on one record kind to COM clients, each in a stream-based Xml form and a
 * string-based Str form. Every method passes module SZZ and one SZZ_PREVENCE_PP_GYNEK_ service
 * value to ServiceManager.StartServiceAsync and returns that result's ToString. The class holds no
 * state besides the Disposing flag.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The fixed Guid is the COM class identity, so changing it breaks clients registered against
    /// the current value.
    /// </summary>
    [Guid("2BD0B8F1-F07A-450F-A8E5-D97B5AD4CCB3")]
    [ComVisible(true)]
    public class SZZ_PreventivniProhlidky_603Async
    {
        /// <summary>
        /// Hidden from COM; Dispose only sets it, with nothing else to release.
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
        /// The Xml and Str methods of one pair share a service value; keep them in step when
        /// changing one, or the two forms would run different operations.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Str form: config and request are plain strings handed to the string overload of
        /// StartServiceAsync.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// The ZALOZIT pair has the same call shape as the search pair and differs only in service
        /// value.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZALOZIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// The ZMENIT, ZNEPLATNIT and ZPOCHYBNIT pairs below follow the same pattern with their own
        /// service values.
        /// </summary>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZMENIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZNEPLATNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// The OBNOVIT pair closes the class; a new operation would follow the same pattern with
        /// its own ServicesEnum value.
        /// </summary>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_OBNOVIT, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_PREVENCE_PP_GYNEK_OBNOVIT, config, pozadavek).ToString();
        }
    }
}
