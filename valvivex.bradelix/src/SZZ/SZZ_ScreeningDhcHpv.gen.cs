/*
 * Exposes one screening record type to COM clients as six operations. Each operation comes in a
 * stream form and a string form, and both forward their arguments unchanged to
 * ServiceManager.StartService under the SZZ module, with one service value per operation. The
 * class keeps no state between calls; it only holds the Async companion object and a flag that
 * makes Dispose run once. Callers pick a form by transport, and the int they receive comes
 * straight from StartService.
 */
#pragma warning disable

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// The fixed Guid is the COM class identity, so changing it detaches any client registered
    /// against the current value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("90E5FCD6-F744-4D10-9282-78E92116F55D")]
    public class SZZ_ScreeningDhcHpv
    {
        /// <summary>
        /// Hidden from COM and settable only from this class or a subclass; in this class only
        /// Dispose reads it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Tears down the companion Async object at most once per instance.
        /// </summary>
        public void Dispose()
        {
            // A second call stops here, for example when both a COM client and managed code
            // release the object, so Async.Dispose runs only on the first call.
            if (Disposing) return;
            // The flag is set before Async.Dispose, so a re-entrant call that arrives while the
            // companion is being disposed also returns at the check above.
            Disposing = true;

            // Disposes whatever instance Async holds at this moment, which is the replacement if
            // the setter has been used since construction.
            Async.Dispose();
        }

        /// <summary>
        /// Stream form: config, pozadavek and response reach StartService as they are, and this
        /// method does no reading or writing of its own.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// String form of the same operation with the same service value as VyhledatXml; for
        /// VyhledatStr(c, p, out r), r is whatever StartService assigned and StartService's int is
        /// returned.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_VYHLEDAT, config, pozadavek, out response);
        /// <summary>
        /// Every operation keeps this pairing: its Xml and Str methods pass one shared ServicesEnum
        /// value, so a new operation needs both forms with matching values.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZALOZIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZALOZIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZMENIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZMENIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZNEPLATNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZNEPLATNIT, config, pozadavek, out response);
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT, config, pozadavek, out response);
        /// <summary>
        /// Stream and string forms of Obnovit follow the same forwarding pattern as the operations
        /// above, with the OBNOVIT service value.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_OBNOVIT, config, pozadavek, response);

        [System.Runtime.InteropServices.ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response) => valvivex.bradelix.Modules.ServiceManager.StartService(ModulesEnum.SZZ, valvivex.bradelix.Modules.ServicesEnum.SZZ_SCREENING_DHC_HPV_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// Created per instance, so each object owns its own companion, and Dispose calls Dispose
        /// on whatever this property holds.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public SZZ_ScreeningDhcHpvAsync Async { get; set; } = new SZZ_ScreeningDhcHpvAsync();
    }
}
