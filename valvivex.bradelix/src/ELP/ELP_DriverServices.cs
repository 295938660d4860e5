/*
 * Exposes the ELP driver operations to COM, each as a pair. The Xml method exchanges config,
 * request and reply through caller-supplied IStream objects, and the Str method takes strings and
 * returns the reply through an out parameter. Every method is a single call to
 * ServiceManager.StartService with module ELP and one ServicesEnum value, and returns that call's
 * int without inspecting it. Both members of a pair route to the same service, so they differ only
 * in transport. The Async property offers the same operations through StartServiceAsync.
 */
using System;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace valvivex.bradelix.ELP
{

    /// <summary>
    /// COM interface to comunicate with ELP internal interfaces
    /// </summary>
    [ComVisible(true)]
    [Guid("D25FE8F7-E758-4AFD-BA16-8CF48BB2E603")]
    public class ELP_DriverServices : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>
        /// Hidden from COM, unlike Dispose on ELP_Ciselniky. It only sets the flag.
        /// </summary>
        [ComVisible(false)]
        public void Dispose()
        {
            if (!Disposing)
            {
                Disposing = true;
            }
        }

        /// <summary>
        /// Created with the object, so COM clients can reach the asynchronous calls without
        /// constructing them.
        /// </summary>
        [ComVisible(true)]
        public ELP_DriverServicesAsync Async { get; set; } 
            = new ELP_DriverServicesAsync();

        /// <summary>
        /// Routes to ELP_RO_ZALOZIT, passing all three streams through untouched.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZALOZIT, 
                config, pozadavek, response);

        }

        /// <summary>
        /// String form of ELP_RO_ZALOZIT. StartService must assign response before the int comes
        /// back.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZALOZIT, 
                config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_ZNEPLATNIT with the config and request streams and the stream for the
        /// reply.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZNEPLATNIT, 
                config, pozadavek, response);

        }

        /// <summary>
        /// Sends ELP_RO_ZNEPLATNIT again, this time with request and reply as strings.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZNEPLATNIT, 
                config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_NACIST. Like every method here, it adds no checks of its own, so null
        /// or empty inputs reach the service as given.
        /// </summary>
        [ComVisible(true)]
        public int NacistXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_NACIST,
                config, pozadavek, response);

        }

        /// <summary>
        /// String variant for ELP_RO_NACIST.
        /// </summary>
        [ComVisible(true)]
        public int NacistStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_NACIST, config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_VYHLEDAT, and the request stream goes to the service unread.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_VYHLEDAT,
                config, pozadavek, response);

        }

        /// <summary>
        /// String variant for ELP_RO_VYHLEDAT.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP, 
                Modules.ServicesEnum.ELP_RO_VYHLEDAT,
                config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_PDF, with the caller's response stream handed over like the others.
        /// </summary>
        [ComVisible(true)]
        public int StahnoutPdfXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_PDF,
                config, pozadavek, response);

        }

        /// <summary>
        /// String variant for ELP_RO_PDF, so the reply comes back as text in response.
        /// </summary>
        [ComVisible(true)]
        public int StahnoutPdfStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP, 
                Modules.ServicesEnum.ELP_RO_PDF,
                config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_HISTORIE using the three caller streams.
        /// </summary>
        [ComVisible(true)]
        public int HistorieXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_HISTORIE,
                config, pozadavek, response);

        }

        /// <summary>
        /// String variant for ELP_RO_HISTORIE.
        /// </summary>
        [ComVisible(true)]
        public int HistorieStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_HISTORIE, 
                config, pozadavek, out response);

        }

        /// <summary>
        /// Routes to ELP_RO_OPRAVNENI using the three caller streams.
        /// </summary>
        [ComVisible(true)]
        public int OpravneniXml(
           System.Runtime.InteropServices.ComTypes.IStream config,
           System.Runtime.InteropServices.ComTypes.IStream pozadavek,
           System.Runtime.InteropServices.ComTypes.IStream response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_OPRAVNENI,
                config, pozadavek, response);

        }

        /// <summary>
        /// String variant for ELP_RO_OPRAVNENI. The out parameter is assigned whenever StartService
        /// returns normally.
        /// </summary>
        [ComVisible(true)]
        public int OpravneniStr(
           string config,
           string pozadavek,
           out string response)
        {
            return Modules.ServiceManager.StartService(
                ModulesEnum.ELP, 
                Modules.ServicesEnum.ELP_RO_OPRAVNENI,
                config, pozadavek, out response);

        }

    }

}
