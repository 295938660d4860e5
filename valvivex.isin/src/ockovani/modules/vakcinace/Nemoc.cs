using System.Windows.Forms;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace {
    /// <summary>
    /// Uchovávací třída pro uložení nemoci
    /// z pacientova očkování
    /// </summary>
    class Nemoc {
        /// <summary>
        /// Vrati a nastavuje kod nemoci
        /// </summary>
        public string Kod { get; set; }

        /// <summary>
        /// Vrati a nastavuje Nazev nemoci
        /// </summary>
        public string Nazev { get; set; }
    }
}
