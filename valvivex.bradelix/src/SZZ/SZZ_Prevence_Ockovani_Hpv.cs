/*
 * Exposes six operations to COM clients, Vyhledat, Zalozit, Zmenit, Zneplatnit, Zpochybnit and
 * Obnovit, each as a stream method and a string method. Both forward to
 * ServiceManager.StartService with ModulesEnum.SZZ and the matching SZZ_PREVENCE_OCKOVANI_HPV_*
 * value. The stream method passes three IStream objects through untouched, and the string method
 * receives its response through StartService's out parameter. No state is kept between calls apart
 * from the Disposing flag and the Async object that Dispose releases, and each method returns
 * StartService's int as is.
 */
using valvivex.bradelix.Modules;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The Guid fixes the COM class identifier that clients register and bind to, so it must stay
    /// the same for existing clients to keep working.
    /// </summary>
    [ComVisible(true)]
    [Guid("4BF68715-F2B5-4D84-A742-7FC19D9BAA59")]
    public class SZZ_Prevence_Ockovani_Hpv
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
            // Only this class or a subclass can change the flag, which keeps the Dispose guard
            // from being reset from outside.
            protected set;
        }
        public void Dispose()
        {
            // Once the flag is set, later calls leave immediately and Async is not disposed again.
            if (Disposing) return;

            // The flag is raised before Async.Dispose, so a nested call back into Dispose during
            // that disposal hits the guard.
            Disposing = true;
            Async.Dispose();
        }

        /// <summary>
        /// Each instance is created with its own SZZ_Prevence_Ockovani_HpvAsync. Because the setter
        /// is public, Dispose acts on whatever object was assigned last.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_Ockovani_HpvAsync Async { get; set; } = new SZZ_Prevence_Ockovani_HpvAsync();

        /// <summary>
        /// config, pozadavek and response are handed to StartService exactly as received. This
        /// wrapper does no reading, writing or checking of its own.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// The string variant yields the same result code, with response filled by StartService
        /// through the out parameter.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Matches VyhledatXml except for the service value SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// Uses the same service value as ZalozitXml, so both transports reach one operation.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Each added operation follows this pattern: a stream method, a string method and one
        /// service value.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// Whatever StartService assigns to response is returned to the client.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper with the same ZNEPLATNIT value as ZneplatnitXml.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper that shares ZpochybnitXml's service value.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT,
                    config,
                    pozadavek,
                    out response);
        }

        /// <summary>
        /// Stream wrapper routed by SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT,
                    config,
                    pozadavek,
                    response);
        }
        /// <summary>
        /// String wrapper for OBNOVIT; the result code passes through unchanged.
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
                    Modules.ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT,
                    config,
                    pozadavek,
                    out response);
        }
    }
}
