/*
 * Gives COM callers synchronous entry points to five KRP services: KRP_CISELNIK_DRUHDOKLADU,
 * KRP_CISELNIK_DRUHDOKLADU_EU, KRP_CISELNIK_STAT, KRP_CISELNIK_POHLAVI and KRP_CISELNIK_ZP. For
 * each service there is a pair of methods. One takes COM streams and the other takes strings, and
 * both hand the same ServicesEnum value to ServiceManager.StartService, always with
 * ModulesEnum.KRP and null as the fourth argument. Each method returns that call's int unchanged.
 * The only state is the Async helper, which reaches the same services through StartServiceAsync
 * and is disposed with this object.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRP
{
    [Guid("1CEC6C3E-7DF9-470D-82E3-87EDA6D58580")]
    [ComVisible(true)]
    public class KRP_Ciselniky : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;
        [ComVisible(true)]
        public KRP_CiselnikyAsync Async { get; set; } = new KRP_CiselnikyAsync();
        /// <summary>
        /// Returns at once when Disposing is set. Otherwise it disposes whatever object Async holds
        /// at that moment, including one assigned through the public setter.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;

            Async.Dispose();
        }

        #region "DRUH_DOKLADU_MAIN"
        [ComVisible(true)]
        public int DruhDokladuXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU, config, null, response);
        }

        [ComVisible(true)]
        public int DruhDokladuStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU, config, null, out response);
        }
        #endregion

        #region "DRUH_DOKLADU_EU"
        /// <summary>
        /// Same as the pair above but selects KRP_CISELNIK_DRUHDOKLADU_EU.
        /// </summary>
        [ComVisible(true)]
        public int DruhDokladuCountryXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU, config, null, response);
        }

        [ComVisible(true)]
        public int DruhDokladuCountryStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU, config, null, out response);
        }
        #endregion

        #region "STAT"
        /// <summary>
        /// The stream variant for KRP_CISELNIK_STAT.
        /// </summary>
        [ComVisible(true)]
        public int StatXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_STAT, config, null, response);
        }

        [ComVisible(true)]
        public int StatStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_STAT, config, null, out response);
        }
        #endregion

        #region "POHLAVI"
        /// <summary>
        /// The stream variant for KRP_CISELNIK_POHLAVI.
        /// </summary>
        [ComVisible(true)]
        public int PohlaviXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_POHLAVI, config, null, response);
        }

        [ComVisible(true)]
        public int PohlaviStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_POHLAVI, config, null, out response);
        }
        #endregion

        #region "ZDRAVOTNI_POJISTOVNA"
        /// <summary>
        /// The stream variant for KRP_CISELNIK_ZP, the service value that
        /// Service_ZdravotniPojistovny is assigned to.
        /// </summary>
        [ComVisible(true)]
        public int ZdravotniPojistovnaXml(IStream config, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_ZP, config, null, response);
        }

        [ComVisible(true)]
        public int ZdravotniPojistovnaStr(string config, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRP, ServicesEnum.KRP_CISELNIK_ZP, config, null, out response);
        }
        #endregion
    }
}
