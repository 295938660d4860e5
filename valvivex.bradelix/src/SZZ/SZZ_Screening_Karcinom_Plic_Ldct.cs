/*
 * Wraps the lung LDCT screening services for COM clients as blocking calls. Each method hands a
 * config, a request and a response target to ServiceManager.StartService under the SZZ module and
 * returns its int result. Xml variants write into a caller-supplied response IStream, and Str
 * variants return the response through an out string. A companion Async instance is exposed as a
 * property and is disposed together with this object.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("9901FECC-F361-46AF-9472-1B9EA150FF2D")]
    public class SZZ_Screening_Karcinom_Plic_Ldct
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }
        /// <summary>
        /// Disposes this object once: the Disposing guard returns before Async.Dispose, so repeated
        /// calls reach the companion object at most one time.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return; Disposing = true;
            // Async has a public setter, so this disposes whichever instance is assigned at the
            // time; it must not be null here, or this line throws.
            Async.Dispose();
        }

        #region Public methods

        /// <summary>
        /// The int is StartService's result passed back unchanged; the response stream is supplied
        /// by the caller and filled through ServiceManager, so the caller reads it afterwards.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Same service value as VyhledatXml; the out parameter takes the place of the response
        /// stream, so COM callers get the text directly.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_LDCT_OBNOVIT, config, pozadavek, out response);
        }
        /// <summary>
        /// Created with the object through the property initializer, so Async is ready without any
        /// call order and gives COM clients the SZZ_Screening_Karcinom_Plic_LdctAsync instance from
        /// the same object.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic_LdctAsync Async { get; set; } = new SZZ_Screening_Karcinom_Plic_LdctAsync();
    }
    #endregion
}
