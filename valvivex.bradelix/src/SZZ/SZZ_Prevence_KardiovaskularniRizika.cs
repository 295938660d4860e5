/*
 * Gives COM clients six operations, Vyhledat, Zalozit, Zmenit, Zneplatnit, Zpochybnit and Obnovit,
 * each in two forms that forward to ServiceManager.StartService with ModulesEnum.SZZ and one
 * SZZ_PREVENCE_KV_RIZIKA_* service value. The Xml form passes three IStream objects and the Str
 * form two strings plus an out string, so a client chooses stream or string transport while the
 * service value alone selects the work. No method keeps state between calls, and each returns
 * StartService's int unchanged. Dispose works with the Async object and guards against running
 * twice.
 */
using valvivex.bradelix.Modules;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identifier, so changing it breaks existing
    /// registrations and client bindings.
    /// </summary>
    [ComVisible(true)]
    [Guid("B9A26119-3914-491C-A067-2D0E36730CED")]
    public class SZZ_Prevence_KardiovaskularniRizika
    {
        /// <summary>
        /// Generic implementation of the Dispose pattern.
        /// </summary>
        /// <remarks>
        /// ad IDisposable: http://msdn.microsoft.com/en-us/library/system.idisposable.aspx
        /// </remarks>
        [ComVisible(false)]
        public bool Disposing
        {
            get;
            // With a protected setter, only this class or a derived one can mark the instance as
            // disposing, so outside callers cannot reset the guard.
            protected set;
        }
        public void Dispose()
        {
            // Repeated calls stop here, so Async is not disposed a second time.
            if (Disposing) return;

            // The flag is set before Async.Dispose, so a call that reaches Dispose again during
            // that disposal returns at the guard instead of recursing.
            Disposing = true;
            Async.Dispose();
        }

        /// <summary>
        /// Each instance starts with its own SZZ_KardiovaskularniRizikaAsync. The public setter
        /// lets a client replace it, and whichever object is held when Dispose runs is the one that
        /// gets disposed.
        /// </summary>
        [ComVisible(true)]
        public SZZ_KardiovaskularniRizikaAsync Async { get; set; } = new SZZ_KardiovaskularniRizikaAsync();

        /// <summary>
        /// Stream form of Vyhledat: config, pozadavek and response go to StartService as given, and
        /// this method neither reads nor writes them itself.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String form of the same operation. response is assigned by StartService through the out
        /// parameter, and the int result is passed straight back.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Same pattern as VyhledatXml; only the service value SZZ_PREVENCE_KV_RIZIKA_ZALOZIT
        /// differs.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZALOZIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String counterpart of ZalozitXml. Both forms must name the same service value so the two
        /// transports reach the same operation.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZALOZIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// A new operation needs a pair like this one plus its own service value.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZMENIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// response holds whatever StartService assigns to the out parameter.
        /// </summary>
        [ComVisible(true)]
        public int ZmenitStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZMENIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper for the same ZNEPLATNIT service value as ZneplatnitXml.
        /// </summary>
        [ComVisible(true)]
        public int ZneplatnitStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT.
        /// </summary>
        [ComVisible(true)]
        public int ZpochybnitXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper sharing ZpochybnitXml's service value.
        /// </summary>
        [ComVisible(true)]
        public int ZpochybnitStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_KV_RIZIKA_OBNOVIT.
        /// </summary>
        [ComVisible(true)]
        public int ObnovitXml(
            IStream config,
            IStream pozadavek,
            IStream response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_OBNOVIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper for OBNOVIT; the result code comes from StartService unchanged.
        /// </summary>
        [ComVisible(true)]
        public int ObnovitStr(
            string config,
            string pozadavek,
            out string response
            )
        {
            return ServiceManager
                .StartService(
                    ModulesEnum.SZZ,
                    Modules.ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_OBNOVIT,
                    config,
                    pozadavek,
                    out response);
        }
    }
}
