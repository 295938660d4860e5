/*
 * Exposes one screening record type to COM clients as six operations (Vyhledat, Zalozit, Zmenit,
 * Zneplatnit, Zpochybnit, Obnovit), each in an IStream form and a string form. No method does any
 * work of its own: each forwards its arguments to ServiceManager.StartService with module SZZ and
 * the operation's SZZ_SCREENING_TOKS_* value, then returns that call's int result unchanged. The
 * Xml and Str methods of one operation pass the same service value, so they differ only in how
 * data crosses the COM boundary. Dispose releases the Async companion and is guarded so that
 * repeated calls do nothing.
 */
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identifier, so changing it breaks any client
    /// registered against the old value.
    /// </summary>
    [ComVisible(true)]
    [Guid("4C192E0E-C3B9-4D96-8468-90FA39658C60")]
    public class SZZ_Screening_Karcinom_Kolerektarni_Toks
    {
        /// <summary>
        /// Hidden from COM. It becomes true on the first Dispose call and is never reset in this
        /// class, so it marks the instance as torn down.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            // A second or later call returns here, so Async.Dispose is not invoked again through
            // this method.
            if (Disposing) { return; }

            Disposing = true;

            Async.Dispose();
        }

        /// <summary>
        /// The caller supplies all three streams, including the one for the response.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
        {
            // The int result is whatever StartService returns; this class neither checks it nor
            // translates it.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// This is the string form of the same call: config and request go in as text, and the
        /// result text comes back through the out parameter.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_VYHLEDAT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZALOZIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZALOZIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZMENIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZMENIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZNEPLATNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZNEPLATNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZPOCHYBNIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_ZPOCHYBNIT, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_OBNOVIT, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_TOKS_OBNOVIT, config, pozadavek, out response);
        }

        /// <summary>
        /// Companion object for the same record type. It is created together with the instance,
        /// exposed to COM as a property, and disposed by Dispose.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_KarcinomKolerektarni_ToksAsync Async { get; set; } = new SZZ_Screening_KarcinomKolerektarni_ToksAsync();
    }
}
