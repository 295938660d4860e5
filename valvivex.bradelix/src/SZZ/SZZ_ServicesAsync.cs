/*
 * Entry point for asynchronous SZZ calls: a health check in stream and string form, plus two child
 * nodes, Prevence and Screeningy, that are created with the instance. Dispose passes disposal to
 * both children and then sets its own flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;


namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("C9AA1371-121C-45A3-9A54-8E1CD1BDAB99")]
    public class SZZ_ServicesAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing)
                return;

            Prevence.Dispose();
            Screeningy.Dispose();
            // Because the flag is set last, an exception from either child leaves it false, so a
            // later call retries both children.
            Disposing = true;
        }
        [ComVisible(true)]
        public string HealthCheckXml(IStream config)
        {
            // The health check sends only config; null goes to StartServiceAsync in the request
            // slot.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_HEALTH_CHECK, config, null).ToString();
        }

        [ComVisible(true)]
        public string HealthCheckStr(string config)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_HEALTH_CHECK, config, null).ToString();
        }

        #region API
        [ComVisible(true)]
        public SZZ_PrevenceAsync Prevence { get; set; } = new SZZ_PrevenceAsync();

        [ComVisible(true)]
        public SZZ_ScreeningyAsync Screeningy { get; set; } = new SZZ_ScreeningyAsync();
        #endregion

    }
}
