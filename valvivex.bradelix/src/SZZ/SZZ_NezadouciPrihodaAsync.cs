namespace valvivex.bradelix.SZZ {
    using valvivex.bradelix.Modules;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Třída pro práci s nežádoucí příhodou
    /// </summary>
    [Guid("CE5A5283-1E49-4DA2-9B61-96E6A5CF364D")]
    [ComVisible(true)]
    public class SZZ_NezadouciPrihodaAsync {
        /// <summary>
        /// Logická proměnná určující zda probíhá likvidace objektu
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; } = false;

        /// <summary>
        /// Uvolní prostředky
        /// </summary>
        public void Dispose() {
            // A second call returns here, so Dispose may be called any number of times and only
            // the first one changes state. Dispose is a plain public method: the class declaration
            // does not list IDisposable, so a using block will not call it and the COM host must
            // call it explicitly.
            if (Disposing)
                return;
            // The flag is the only state this method changes, and it never resets to false. None
            // of the service methods in this class read it, so calls made after Dispose still go
            // on to ServiceManager. The setter is protected, so only this class or a subclass can
            // set it, and the property is hidden from COM.
            Disposing = true;
        }

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <returns>Xml se seznamem odpovídající zadanému požadavku</returns>
        [ComVisible(true)]
        public string VyhledatXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <returns>Xml se seznamem odpovídající zadanému požadavku</returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT, config, pozadavek)
            .ToString();

    }
}
