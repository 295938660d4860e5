/*
 * Exposes the ELP code-list operations to COM in two shapes: Xml methods that take COM IStream
 * objects, and Str methods that take strings and return the reply as an out string. Every method
 * forwards to ServiceManager.StartService with module ELP and a fixed ServicesEnum value, and
 * returns its int unchanged. The Async property holds counterparts that call StartServiceAsync
 * instead and hand back a string.
 */
using System;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace valvivex.bradelix.ELP
{
    [ComVisible(true)]
    [Guid("9A8417C7-95CB-46BA-8C20-421DFD604327")]
    public class ELP_Ciselniky : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>
        /// Only sets the Disposing flag. Nothing is released, and repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!Disposing)
            {
                Disposing = true;
            }
        }

        [ComVisible(true)]
        public ELP_CiselnikyAsync Async { get; set; } = new ELP_CiselnikyAsync();

        /// <summary>
        /// Listing takes configuration only, so the request slot passed on is null.
        /// </summary>
        [ComVisible(true)]
        public int SeznamXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIKY_SEZNAM,
                config, null, response);

        }

        /// <summary>
        /// String counterpart of SeznamXml, again with a null request. StartService must assign
        /// response before returning.
        /// </summary>
        [ComVisible(true)]
        public int SeznamStr(
            string config,
            out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIKY_SEZNAM,
                config, null, out response);

        }

        /// <summary>
        /// Unlike the listing, this passes the caller's request in pozadavek on to the service as
        /// the request.
        /// </summary>
        [ComVisible(true)]
        public int ObsahXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIK_OBSAH,
                config, pozadavek, response);

        }

        /// <summary>
        /// String counterpart of ObsahXml, with the same service and the reply in the out
        /// parameter.
        /// </summary>
        [ComVisible(true)]
        public int ObsahStr(
            string config,
            string pozadavek,
            out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_CISELNIK_OBSAH,
                config, pozadavek, out response);

        }


    }
}
