namespace valvivex.bradelix.SZZ {
    using valvivex.bradelix.Modules;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Třída pro práci s nežádoucí reakcí
    /// </summary>
    [Guid("EFFFF930-F45E-4D90-99BD-49D12F81E068")]
    [ComVisible(true)]
    public class SZZ_NezadouciReakceAsync {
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
            // the first one changes state. Dispose is a plain public method, not
            // IDisposable.Dispose, so the host has to call it itself.
            if (Disposing)
                return;
            // Once set, the flag stays true for the life of the object. The search, create,
            // change, invalidate, dispute and restore methods below do not check it, so setting it
            // does not block them.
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
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <returns>Xml se seznamem odpovídající zadanému požadavku</returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_VYHLEDAT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZALOZIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <returns>Odpověď uložení v xml</returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZMENIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZNEPLATNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZPOCHYBNIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitXml(IStream config, IStream pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_OBNOVIT, config, pozadavek)
            .ToString();

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
            => ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_REAKCE_OBNOVIT, config, pozadavek)
            .ToString();

    }
}
