/*
 * Lets COM clients work with one screening record type through six operations, each reachable by
 * streams or by strings. Each method makes one call to ServiceManager.StartService, passing the
 * SZZ module and the operation's service value, and returns its int as is. The enum members carry
 * the SZZ_SCREENING_PRSU_BIOPSIE prefix, which omits the KARCINOM segment of the class name. Apart
 * from the Async companion and a once-only Dispose flag, the object holds nothing between calls.
 */
#pragma warning disable

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// COM binds to the class through this Guid, so altering it breaks the link for clients already
    /// registered with the current value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8075899A-8A8C-4DAD-ADAD-E0AB35662ABC")]
    public class SZZ_Screening_Karcinom_Prsu_Biopsie
    {
        /// <summary>
        /// Not visible over COM; only this class or a subclass can assign it, and here only Dispose
        /// consults it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Disposes the Async companion one time only; further calls return at once.
        /// </summary>
        public void Dispose()
        {
            // A repeated call, for instance from two separate owners of the object, stops here
            // with nothing further done.
            if (Disposing) return;
            // Because the flag is set first, a re-entrant call triggered while Async is being
            // disposed exits at the guard instead of disposing again.
            Disposing = true;

            // Disposes whichever object is in Async at this point, so a companion replaced through
            // the setter is the one released.
            Async.Dispose();
        }

        /// <summary>
        /// Config, pozadavek and response go to StartService exactly as received, which handles all
        /// stream reading and writing.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// Shares PRSU_BIOPSIE_VYHLEDAT with the stream form; for VyhledatStr(c, p, out r), r
        /// carries StartService's output and its int is returned unchanged.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT, config, pozadavek, out response);
        /// <summary>
        /// Every operation pairs an Xml and a Str method on one service value, so the two must be
        /// kept in step when operations change.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT, config, pozadavek, out response);
        /// <summary>
        /// Zpochybnit and Obnovit close the set with the same two-form forwarding and their own
        /// BIOPSIE service values.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// Built new for each instance; Dispose calls Dispose on whatever this property currently
        /// holds.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public SZZ_Screening_Karcinom_Prsu_BiopsieAsync Async { get; set; } = new SZZ_Screening_Karcinom_Prsu_BiopsieAsync();
    }
}
