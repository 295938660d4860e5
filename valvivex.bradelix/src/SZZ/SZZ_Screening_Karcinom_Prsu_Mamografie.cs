/*
 * Exposes a second screening record type to COM in the same shape: six operations (Vyhledat,
 * Zalozit, Zmenit, Zneplatnit, Zpochybnit, Obnovit), each available with IStream arguments and
 * with string arguments. Each method hands its arguments to ServiceManager.StartService with
 * module SZZ and the matching SZZ_SCREENING_PRSU_MAMOGRAFIE_* value and returns the int it gets
 * back. A pair such as ZalozitXml and ZalozitStr reaches the same service and differs only in how
 * data crosses the COM boundary. Dispose runs its teardown of the Async companion only on the
 * first call.
 */
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM clients find this class through the fixed Guid, so it must stay unchanged for clients
    /// that are already registered.
    /// </summary>
    [ComVisible(true)]
    [Guid("C8F1D514-EF39-445C-BB95-6ACE19EC912E")]
    public class SZZ_Screening_Karcinom_Prsu_Mamografie
    {
        /// <summary>
        /// Not visible to COM. Dispose sets it to true and nothing in this class sets it back.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // This early return is what makes Dispose repeatable: after the first call, Async is
            // left alone.
            if (Disposing) { return; }

            Disposing = true;

            Async.Dispose();
        }

        /// <summary>
        /// Stream form: config, request and response are all COM IStreams provided by the caller.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            // The service value chosen here is the only thing that separates this operation from
            // the other five.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Text form: the response is handed back through the out parameter, while the method's int
        /// return carries StartService's result.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Companion object created with each instance. Dispose calls its Dispose, and COM clients
        /// can reach it through this property.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prsu_MamografieAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prsu_MamografieAsync();
    }
}
