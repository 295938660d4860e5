/*
 * COM counterparts of the code-list calls. They go through ServiceManager.StartServiceAsync and
 * hand back the ToString of its return value instead of a reply. ObsahStr names that string guid,
 * and it is the only method in this class that logs.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.ELP
{
    [ComVisible(true)]
    [Guid("3F09500A-9330-4CC0-B474-D76ADAA89F3A")]
    public class ELP_CiselnikyAsync : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>
        /// Sets the flag only, since no resources are held.
        /// </summary>
        public void Dispose()
        {
            if (!Disposing)
            {
                Disposing = true;
            }
        }

        [ComVisible(true)]
        public string SeznamXml(
            System.Runtime.InteropServices.ComTypes.IStream config)
        {
            // Same service and null request as the synchronous SeznamXml. The caller gets only the
            // string form of what StartServiceAsync returns.
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIKY_SEZNAM,
                config, null).ToString();
        }

        [ComVisible(true)]
        public string SeznamStr(
            string config)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIKY_SEZNAM,
                config, null).ToString();
        }

        [ComVisible(true)]
        public string ObsahXml(
            System.Runtime.InteropServices.ComTypes.IStream config,
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Content lookup started from streams; the request stream is forwarded without being
            // read here.
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIK_OBSAH,
                config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ObsahStr(
            string config,
            string pozadavek)
        {
            string guid = Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIK_OBSAH,
                config, pozadavek).ToString();
            // Records the returned guid together with the raw request text through Logger.Result,
            // using PickupController.ssIntf as the first argument.
            Logger.Result(PickupController.ssIntf,
                new LoggerParams("guid", guid), new LoggerParams("pozadavek", pozadavek));
            return guid;
        }
    }
}
