using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace {
    /// <summary>
    /// Uchovává čisa provedene OCKO
    /// </summary>
    class Provedl {
        public string Ico { get; set; }
        public string Nazev { get; set; }
        
        /// <summary>
        /// Vyprazdní data
        /// </summary>
        public void Clear() {
            // Resets to the empty state used when a parent Ockovani is cleared.
            Ico = null;
            Nazev = null;
        }
    }
}
