/*
 * Makes one screening record type callable over COM through six operations, each available as a
 * stream variant and a string variant. Every method is a single call to
 * ServiceManager.StartService that supplies the SZZ module and an operation-specific service value
 * and returns that call's int untouched. The service values use the SZZ_SCREENING_PROSTATY_MRI
 * prefix, which lacks the KARCINOM segment found in the class name. Disposal goes through a
 * once-only flag to the Async companion.
 */
#pragma warning disable

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM resolves the class by this Guid, so it must stay stable for clients already registered
    /// against it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("4A1187FC-C0FB-4AEB-A56E-4703732B41DF")]
    public class SZZ_Screening_Karcinom_Prostaty_Mri
    {
        /// <summary>
        /// Excluded from COM; only code in this class or a subclass can set it, and only Dispose
        /// reads it here.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Disposes the Async companion the first time it is called and does nothing afterwards.
        /// </summary>
        public void Dispose()
        {
            // On a repeated call the flag is already true, so execution ends here and
            // Async.Dispose is not reached again.
            if (Disposing) return;
            // Marking before disposing means a call that re-enters Dispose from inside
            // Async.Dispose exits at the check above.
            Disposing = true;

            // Targets the object currently held in Async, including one swapped in after
            // construction.
            Async.Dispose();
        }

        /// <summary>
        /// The streams are forwarded untouched, and this method leaves all reading of config and
        /// pozadavek and all writing of response to StartService.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// Uses the same VYHLEDAT value as the stream method; for VyhledatStr(c, p, out r), r ends
        /// up as StartService set it and the int comes back as returned.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT, config, pozadavek, out response);
        /// <summary>
        /// The remaining operations follow the same pattern, where the Xml and Str methods for one
        /// operation share a single ServicesEnum member and only the transport of arguments
        /// differs.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZALOZIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZALOZIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZMENIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZMENIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT, config, pozadavek, out response);
        /// <summary>
        /// Zpochybnit and Obnovit follow the same forwarding, each with its own PROSTATY_MRI
        /// service value.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_OBNOVIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// A new companion is built with each object; Dispose calls Dispose on this property's
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_MriAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_MriAsync();
    }
}
