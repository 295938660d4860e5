namespace valvivex.bradelix.SZZ {
    using valvivex.bradelix.Modules;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Třída pro práci s nežádoucí událostí
    /// </summary>
    [Guid("1DAEA389-BE86-40B4-90AC-BCFB9EC6750E")]
    [ComVisible(true)]
    public class SZZ_NezadouciUdalost {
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
            // the first one changes state. The class does not implement IDisposable, so the COM
            // host must call Dispose explicitly.
            if (Disposing)
                return;
            // Only this object's own flag is set. The instance held in Async has its own Disposing
            // flag, and this method does not touch it or call its Dispose. The blocking methods
            // below do not check the flag, so they still reach ServiceManager after Dispose.
            Disposing = true;
        }

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <param name="response">Xml se seznamem odpovídající zadanému požadavku</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int VyhledatXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_VYHLEDAT, config, pozadavek, response);

        /// <summary>
        /// Vyhledá záznam podle zadaného klíče v požadavku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s klíčem vyhledávání</param>
        /// <param name="response">Xml se seznamem odpovídající zadanému požadavku</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_VYHLEDAT, config, pozadavek, out response);

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <param name="response">Odpověď uložení v xml</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZalozitXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZALOZIT, config, pozadavek, response);

        /// <summary>
        /// Uloží novou tabulku.
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem na základě kterého se založí tabulka</param>
        /// <param name="response">Odpověď uložení v xml</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZALOZIT, config, pozadavek, out response);

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <param name="response">Odpověď uložení v xml</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZmenitXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZMENIT, config, pozadavek, response);

        /// <summary>
        /// Změní hodnotu na uložené tabulce (nemění ID, pouze data).
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">Xml s požadavkem</param>
        /// <param name="response">Odpověď uložení v xml</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZMENIT, config, pozadavek, out response);

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZNEPLATNIT, config, pozadavek, response);

        /// <summary>
        /// Znepřístupní tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má znepřístupnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZNEPLATNIT, config, pozadavek, out response);

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZPOCHYBNIT, config, pozadavek, response);

        /// <summary>
        /// Změna stavu na Zpochybněno	
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpochybnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZPOCHYBNIT, config, pozadavek, out response);

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ObnovitXml(IStream config, IStream pozadavek, IStream response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_OBNOVIT, config, pozadavek, response);

        /// <summary>
        /// Zpřístupní zneplatněnou tabulku
        /// </summary>
        /// <param name="config">Konfigurace připojení</param>
        /// <param name="pozadavek">ID tabulky která se má zpřístupnit</param>
        /// <returns>Kód operace (0 = OK, -1 = Chyba, 999 = SYSTÉM ZAKÁZAN)</returns>
        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
            => ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_OBNOVIT, config, pozadavek, out response);

        /// <summary>
        /// Asynchronní funkce
        /// </summary>
        [ComVisible(true)]
        public SZZ_NezadouciUdalostAsync Async { get; set; } = new SZZ_NezadouciUdalostAsync();

    }
}
