/*
 * Publishes one screening record type to COM as six operations, each available in two forms. The
 * Xml form takes three COM streams, and the Str form takes two strings and returns the response
 * through an out parameter. Both forms hand their arguments to ServiceManager.StartService with
 * the SZZ module and a service value fixed per operation, and they pass back its int unchanged.
 * Besides these forwarders, the object carries an Async companion and a one-shot disposal flag.
 */
#pragma warning disable

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// This Guid identifies the class to COM registration, so existing clients locate it by this
    /// exact value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("E9646609-CF11-48F5-AE96-57B2CA4754DF")]
    public class SZZ_ScreeningDhcKolposkopie
    {
        /// <summary>
        /// Not exported to COM; the protected setter lets subclasses change it, and Dispose is the
        /// only reader in this class.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Releases the Async companion, guarded so repeated calls do no further work.
        /// </summary>
        public void Dispose()
        {
            // Once the flag is true, for example on the second of two Dispose calls, the method
            // returns before touching Async.
            if (Disposing) return;
            // Setting the flag first means a nested call made during Async.Dispose sees true and
            // exits, so the companion is not disposed twice.
            Disposing = true;

            // Acts on the current Async value, so an instance assigned through the setter is the
            // one disposed.
            Async.Dispose();
        }

        /// <summary>
        /// Passes the three streams straight through, and StartService alone decides what is read
        /// from config and pozadavek and what is written to response.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// Shares the VYHLEDAT service value with the stream form; the out response receives what
        /// StartService sets, and the returned int is its result.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT, config, pozadavek, out response);
        /// <summary>
        /// Each remaining operation repeats the same Xml/Str pairing with its own KOLPOSKOPIE
        /// service value, so both forms of one operation must stay on the same enum member.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT, config, pozadavek, out response);
        /// <summary>
        /// Zpochybnit and Obnovit below differ from the others only in the service value passed to
        /// StartService.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// Initialised with a fresh companion for each object; Dispose calls Dispose on whatever
        /// value this property holds.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public SZZ_ScreeningDhcKolposkopieAsync Async { get; set; } = new SZZ_ScreeningDhcKolposkopieAsync();
    }
}
