namespace valvivex.bradelix.SZZ {
    using valvivex.bradelix.Modules;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Třída pro práci s nežádoucím účinkem
    /// </summary>
    [Guid("23DA414E-7DC9-4ABE-8BDF-9969333B9471")]
    [ComVisible(true)]
    public class SZZ_NezadouciUcinekAsync {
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
            // the first one changes state. The class does not implement IDisposable, so nothing
            // calls this automatically.
            if (Disposing)
                return;
            // The flag is the only thing this method changes. It is separate from the flag on the
            // blocking SZZ_NezadouciUcinek, so disposing that wrapper does not mark this instance
            // as disposing. The service methods below never check the flag.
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
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <returns>Xml se seznamem odpovídající zadanému požadavku</returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_OBNOVIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_OBNOVIT, config, pozadavek)
            .ToString();

    }
}
