/*
 * Exposes the KRZP code-list and notification-subscription operations to COM clients. Each method
 * hands its inputs to ServiceManager together with a fixed module and service value. KRZP_Ciselnik
 * runs the document-type code list synchronously in two forms: one with COM streams, and one with
 * a BSTR in and an out string back. Its Async property holds a KRZP_CiselnikAsync created with the
 * object. The methods of that class and of KRZP_NotifikaceAsync start services through
 * StartServiceAsync and return the result as a string.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.KRZP
{
    /// <summary>Provider operaci: Číselník</summary>
    [Guid("e2e2e1b2-7b7a-4e2a-8b2e-1b2e2e1b2e2e"), ComVisible(true)]
    public class KRZP_Ciselnik
    {
        /// <summary>Prevence vícenásobného volání dispose a tedy i destruktoru</summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>ASync operace modulu</summary>
        [ComVisible(true)]
        public KRZP_CiselnikAsync Async { get; set; } = new KRZP_CiselnikAsync();

        /// <summary>Uvolní paměť</summary>
        [ComVisible(false)]
        public void Dispose()
        {
            // Guard against running cleanup twice; once Disposing is set, Dispose returns at once.
            if (Disposing) { return; }
            // Cleanup is delegated to the Async instance. Because Async has a public setter,
            // setting it to null before Dispose makes this line throw.
            Async.Dispose();
        }

        /// <summary>
        /// KRZP_Ciselnik.DruhDokladu
        /// Vrací seznam druhů dokladů v DTO XML těla zprávy
        /// </summary>
        /// <param name="config">KRZP_Ciselnik_DruhDokladuEU</param>
        /// <param name="response">DTO_KRZP_Ciselnik_DruhDokladuEU</param>
        /// <returns>HttpStatus</returns>
        [ComVisible(true)]
        public int DruhDokladuCountryXml([MarshalAs(UnmanagedType.Interface)] IStream config, [MarshalAs(UnmanagedType.Interface)] IStream response)
        {
            // The code list takes no request payload, so null fills the slot where notification
            // calls pass pozadavek. The response stream is passed along for the result.
            return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, null, response);
        }
        /// <summary>
        /// KRZP_Ciselnik.DruhDokladu
        /// Vráti zoznam druhov dokladov v DTO XML tela správy
        /// </summary>
        /// <param name="config">KRZP_Ciselnik_DruhDokladuEU</param>
        /// <param name="response">DTO_KRZP_Ciselnik_DruhDokladuEU</param>
        /// <returns>HttpStatus</returns>
        [ComVisible(true)]
        public int DruhDokladuCountryStr([MarshalAs(UnmanagedType.BStr)] string config, [MarshalAs(UnmanagedType.BStr)] out string response)
        {
            // Same service as the stream form. The language requires StartService to assign the
            // out response before it returns.
            return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, null, out response);
        }

      
    }

    /// <summary>Provider operaci: Číselník</summary>
    [ComVisible(true), Guid("4E8EB42D-DA52-4DF2-B00E-2E11249AE3EB")]
    public class KRZP_CiselnikAsync
    {

        /// <summary>
        /// Same guard flag as on KRZP_Ciselnik; it can only be set from inside this class.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        [ComVisible(false)]
        public void Dispose()
        {
            // Only the guard runs here; this class releases nothing else.
            if (Disposing) { return; }
        }

        [ComVisible(true)]
        public string DruhDokladuCountryXml([MarshalAs(UnmanagedType.Interface)] IStream config)
        {
            // The null is cast to IStream to match the type of config, so the call uses the stream
            // signature. The returned value reaches COM in its string form.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, (IStream)null).ToString();
        }

        [ComVisible(true)]
        public string DruhDokladuCountryStr([MarshalAs(UnmanagedType.BStr)] string config)
        {
            // Here the null is typed as string to match config; the result is again returned
            // through ToString.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, (string)null).ToString();
        }


    }
    /// <summary>Provider operaci: Notifikace</summary>
    [ComVisible(true), Guid("CE92A921-30A0-4563-B1C2-A1B6016890CB")]
    public class KRZP_NotifikaceAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        [ComVisible(false)]
        public void Dispose()
        {
            if (Disposing) { return; }
        }

        [ComVisible(true)]
        public string ZalozitOdberXml([MarshalAs(UnmanagedType.Interface)] IStream config, [MarshalAs(UnmanagedType.Interface)] IStream pozadavek)
        {
            // config and pozadavek pass straight through. Only the service value tells the create,
            // cancel and search calls apart.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZalozitOdberStr([MarshalAs(UnmanagedType.BStr)] string config, [MarshalAs(UnmanagedType.BStr)] string pozadavek)
        {
            // String variant of the create call, with the same service value as the stream form.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZrusitOdberXml([MarshalAs(UnmanagedType.Interface)] IStream config, [MarshalAs(UnmanagedType.Interface)] IStream pozadavek)
        {
            // Cancelling a subscription differs from creating one only in the service value
            // passed.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string ZrusitOdberStr([MarshalAs(UnmanagedType.BStr)] string config, [MarshalAs(UnmanagedType.BStr)] string pozadavek)
        {
            // String variant of the cancel call.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatOdberXml([MarshalAs(UnmanagedType.Interface)] IStream config, [MarshalAs(UnmanagedType.Interface)] IStream pozadavek)
        {
            // Search uses its own service value; the request shape is otherwise identical.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
        }

        [ComVisible(true)]
        public string VyhledatOdberStr([MarshalAs(UnmanagedType.BStr)] string config, [MarshalAs(UnmanagedType.BStr)] string pozadavek)
        {
            // String variant of the search call; like every async method here, it returns the
            // started call's value as text.
            return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.KRZP_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
        }

    }
}
