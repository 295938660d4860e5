/*
 * Offers the same five KRP services as KRP_Ciselniky, but through
 * ServiceManager.StartServiceAsync. Each method takes only a config stream or string and passes
 * null as the fourth argument, so there is no response stream or out parameter. Instead of an int
 * status, each method returns to the COM caller the ToString() text of whatever StartServiceAsync
 * yields. The class keeps no state beyond its Disposing flag, and KRP_Ciselniky creates one
 * instance for its Async property.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRP
{
    [ComVisible(true)]
    public class KRP_CiselnikyAsync : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;
        /// <summary>
        /// Only checks Disposing and returns. The class holds nothing to release, so the call made
        /// from KRP_Ciselniky.Dispose changes nothing.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
        }

        #region "DRUH_DOKLADU_MAIN"
        /// <summary>
        /// The returned text depends entirely on the type StartServiceAsync returns, because plain
        /// ToString is applied to it. Changing that return type changes what COM callers receive.
        /// </summary>
        [ComVisible(true)]
        public string DruhDokladuXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU, config, null)
                .ToString();
        }

        /// <summary>
        /// Uses the string overload of StartServiceAsync with the same service value as the stream
        /// method above it.
        /// </summary>
        [ComVisible(true)]
        public string DruhDokladuStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU, config, null)
                .ToString();
        }
        #endregion

        #region "DRUH_DOKLADU_EU"
        /// <summary>
        /// Stream and string methods in this region select KRP_CISELNIK_DRUHDOKLADU_EU.
        /// </summary>
        [ComVisible(true)]
        public string DruhDokladuCountryXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU, config, null)
                .ToString();
        }

        [ComVisible(true)]
        public string DruhDokladuCountryStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU, config, null)
                .ToString();
        }
        #endregion

        #region "STAT"
        [ComVisible(true)]
        public string StatXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_STAT, config, null)
                .ToString();
        }

        [ComVisible(true)]
        public string StatStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_STAT, config, null)
                .ToString();
        }
        #endregion

        #region "POHLAVI"
        [ComVisible(true)]
        public string PohlaviXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_POHLAVI, config, null)
                .ToString();
        }

        [ComVisible(true)]
        public string PohlaviStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_POHLAVI, config, null)
                .ToString();
        }
        #endregion

        #region "ZDRAVOTNI_POJISTOVNA"
        /// <summary>
        /// Selects KRP_CISELNIK_ZP, as ZdravotniPojistovnaXml in KRP_Ciselniky does.
        /// </summary>
        [ComVisible(true)]
        public string ZdravotniPojistovnaXml(IStream config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_ZP, config, null)
                .ToString();
        }

        [ComVisible(true)]
        public string ZdravotniPojistovnaStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_ZP, config, null)
                .ToString();
        }
        #endregion
    }
}
