using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace {
    /// <summary>
    /// Výpis následného vyhodnocení
    /// </summary>
    class VakcinaceDavkaVysledek {

        /// <summary>
        /// Vrací a nastavuje výsledek vysledku  vakcinace
        /// </summary>
        public string Vysledek { get; protected set; }

        /// <summary>
        /// Vrací a nastavuje zprávu k výsledku
        /// </summary>
        public string VysledekZprava { get; protected set; }

        /// <summary>
        /// Vrací a nastavuje vakcinaci
        /// </summary>
        public VakcinaceDavkaW Vakcinace { get; protected set; } = new VakcinaceDavkaW();
    }
}
