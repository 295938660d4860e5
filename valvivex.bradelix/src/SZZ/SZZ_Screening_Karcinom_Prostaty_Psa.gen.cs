/*
 * Offers one screening record type to COM clients as six operations, each in an IStream form and a
 * string form. Both forms delegate in one step to ServiceManager.StartService with the SZZ module
 * and a fixed service value per operation, and return the int it produces. The enum members are
 * named SZZ_SCREENING_PROSTATY_PSA, without the KARCINOM part of the class name. The only state is
 * the Async companion and a flag that limits Dispose to a single run.
 */
#pragma warning disable

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// This Guid is the registered COM identity of the class, and clients created against it depend
    /// on the value remaining unchanged.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("DFA11C3F-CBD0-4930-8B95-9E4AAD4ACB6B")]
    public class SZZ_Screening_Karcinom_Prostaty_Psa
    {
        /// <summary>
        /// Kept out of COM; writable only from this class or a derived one, and read only by
        /// Dispose in this class.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Runs the companion's disposal once and ignores later calls.
        /// </summary>
        public void Dispose()
        {
            // A call after the first finds the flag set and leaves here, so the companion's
            // Dispose does not run twice.
            if (Disposing) return;
            // The flag goes up before Async.Dispose so that any call back into this method during
            // that disposal also exits at the check.
            Disposing = true;

            // Disposes the value Async holds now, which is a replacement object if one was
            // assigned.
            Async.Dispose();
        }

        /// <summary>
        /// All three streams are given to StartService unchanged; this wrapper adds no parsing,
        /// buffering or writing.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// Same PSA_VYHLEDAT value as the stream variant; the out response is filled by
        /// StartService and its return code passes through.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT, config, pozadavek, out response);
        /// <summary>
        /// The Xml and Str methods of each operation below pass one shared enum member, so renaming
        /// or adding an operation means updating both together.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZALOZIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZALOZIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZMENIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZMENIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT, config, pozadavek, out response);
        /// <summary>
        /// The last two operations, Zpochybnit and Obnovit, differ only in their PSA service value.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_OBNOVIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// Each instance starts with its own companion object; Dispose calls Dispose on this
        /// property's value.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_PsaAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prostaty_PsaAsync();
    }
}
