/*
 * Asynchronous COM counterparts of the driver operations. Each method calls
 * ServiceManager.StartServiceAsync with module ELP, one ServicesEnum value, config and request,
 * and returns that call's result converted to a string. No reply comes back from these methods, so
 * the returned string is all the caller has to refer to the started request. The Xml and Str
 * variants of a pair hit the same service and differ only in whether inputs arrive as IStream
 * objects or strings. None of these methods logs, unlike ELP_CiselnikyAsync.ObsahStr.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.ELP
{
    [ComVisible(true)]
    [Guid("C52528D9-B9F4-47E4-AC24-8FA38DA01670")]
    public class ELP_DriverServicesAsync : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>
        /// Sets the flag, and a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (!Disposing)
            {
                Disposing = true;
            }
        }

        /// <summary>
        /// Starts ELP_RO_ZALOZIT from the two streams and returns the string form of the start
        /// result.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZALOZIT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Same service as ZalozitXml, with config and request as strings.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZALOZIT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_ZNEPLATNIT. The request stream is passed on without being read here.
        /// </summary>
        [ComVisible(true)]
        public string ZneplatnitXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZNEPLATNIT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_ZNEPLATNIT.
        /// </summary>
        [ComVisible(true)]
        public string ZneplatnitStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_ZNEPLATNIT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_NACIST, forwarding the inputs as given with no null or empty checks here.
        /// </summary>
        [ComVisible(true)]
        public string NacistXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_NACIST,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_NACIST.
        /// </summary>
        [ComVisible(true)]
        public string NacistStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_NACIST,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_VYHLEDAT, forwarding both streams unchanged.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatXml(
            System.Runtime.InteropServices.ComTypes.IStream config,
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_VYHLEDAT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_VYHLEDAT.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_VYHLEDAT,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_PDF. Whatever it produces is not returned here, only the string of the
        /// start result.
        /// </summary>
        [ComVisible(true)]
        public string StahnoutPdfXml(
            System.Runtime.InteropServices.ComTypes.IStream config,
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_PDF,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_PDF. COM clients call it by the name StahoutPdfStr, which
        /// differs from the synchronous StahnoutPdfStr.
        /// </summary>
        [ComVisible(true)]
        public string StahoutPdfStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_PDF,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_HISTORIE from the two streams.
        /// </summary>
        [ComVisible(true)]
        public string HistorieXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_HISTORIE,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_HISTORIE.
        /// </summary>
        [ComVisible(true)]
        public string HistorieStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_HISTORIE,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// Starts ELP_RO_OPRAVNENI from the two streams.
        /// </summary>
        [ComVisible(true)]
        public string OpravneniXml(
            System.Runtime.InteropServices.ComTypes.IStream config, 
            System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_OPRAVNENI,
                config, pozadavek).ToString();
        }

        /// <summary>
        /// String inputs for ELP_RO_OPRAVNENI.
        /// </summary>
        [ComVisible(true)]
        public string OpravneniStr(
            string config,
            string pozadavek)
        {
            return Modules.ServiceManager.StartServiceAsync(
                ModulesEnum.ELP,
                Modules.ServicesEnum.ELP_RO_OPRAVNENI,
                config, pozadavek).ToString();
        }


    }
}
