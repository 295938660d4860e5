using valvivex.clickbox.logger;
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace valvivex.clickbox.dto
{
    /// <summary>
    /// Reachability report for the cloud services, filled from the XML reply. Every field keeps its
    /// default when the reply cannot be read.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Alive: IDisposable
    {
        #region Služby jsou dostupné
        /// <summary>
        /// VALVIVEX Live je dostupný
        /// </summary>
        public Boolean LifeServer { get; set; }
        /// <summary>
        /// Clickbox je dostupný
        /// </summary>
        public Boolean ClickboxServer { get; set; }
        /// <summary>
        /// VALVIVEX Life a Clickbox jsou dostupné
        /// </summary>
        public Boolean NccServer { get; set; }
        #endregion

        #region Timeouty jak rychle mám čekat na odpověď
        /// <summary>
        /// Maximální čas v milisekundách na odpověď z VALVIVEX Live
        /// </summary>
        public Int32 LifeTimeout { get; private set; } = -1;
        /// <summary>
        /// Maximální čas v milisekundách na odpověď z VALVIVEX Clickbox
        /// </summary>
        public Int32 ClickboxTimeout { get; private set; } = -1;
        /// <summary>
        /// Maximální čas v milisekudnach na odpoved z NCC
        /// </summary>
        public int NccTimeout { get; set; } = -1;
        #endregion

        #region Informativní sloupce
        /// <summary>
        /// Verze N-Clickbox sloužicí pro aktualizace u klienta
        /// </summary>
        public decimal WarVersion { get; set; } = -1m;
        /// <summary>
        /// Profil nasazení N-Clickbox
        /// </summary>
        public string Profile { get; set; } = string.Empty;
        /// <summary>
        /// Cesta k konfiguraci N-Clickbox (pro Sales pozice)
        /// </summary>
        public string ConfigServerPath { get; set; } = string.Empty;
        /// <summary>
        /// Datum a čas v jakém stavu je tato konfigurace
        /// </summary>
        public DateTime? Timestamp { get; set; }
        #endregion

        valvivex.clickbox.Tools.Xml inner;

        /// <summary>
        /// Konstruktor, spošteště se nic neděje
        /// </summary>
        public Alive() { }
        /// <summary>
        /// Konstruktor zpracuje XmlDoc z MSXml2.XMLHTTP
        /// </summary>
        /// <param name="xml">XmlDocmen</param>
        public Alive(XmlDocument xml) => Load(xml);

        /// <summary>
        /// Konstruktor zpracuje Textový typ z MSXml2.XMLHTTP
        /// </summary>
        /// <param name="doc">Typ string</param>
        public Alive(string doc) => Load(new Tools.Xml(doc));

        /// <summary>
        /// Konstruktor zpracuje typ ważný z MSXml2.XMLHTTP
        /// </summary>
        /// <param name="doc">Typ iStream</param>
        public Alive(System.Runtime.InteropServices.ComTypes.IStream doc) => Load(new Tools.Xml(doc));

        /// <summary>
        /// Odstraní DOM
        /// </summary>
        public void Dispose() => inner?.RemoveAll();

        /// <summary>
        /// A null document, or one that cannot be wrapped, leaves every property at its default.
        /// </summary>
        private void Load(XmlDocument xml)
        {
            if (xml == null)
                return;
            try
            {
                inner = new Tools.Xml(xml);
            }
            catch (Exception e)
            {
                if (xml.DocumentElement != null)
                {
                    // Retry by wrapping a fresh copy built from the document's markup.
                    inner = new Tools.Xml(xml.OuterXml);
                }
                else
                {
                    Logger.Exception(e);
                }
            }
            // Nothing is parsed until the wrapper exists, because every Try helper dereferences
            // inner.
            if (inner == null)
                return;

            LifeServer = TryBoolValue("result/life");
            LifeTimeout = TryIntValue("result/life-time", -1);
            ClickboxServer = TryBoolValue("result/clickbox");
            ClickboxTimeout = TryIntValue("result/clickbox-time", -1);
            NccServer = TryBoolValue("result/nevilcc");
            NccTimeout = TryIntValue("result/nevilcc-time", -1);
            Profile = TryValue("result/profile", "");
            ConfigServerPath = TryValue("result/config", "");
            // The initializer is -1, but a parsed reply with no version gives 0, so -1 means the
            // reply was never parsed.
            WarVersion = TryNumValue("result/version", 0m);
            Timestamp = TryDateTimeValue("result/timestamp");
        }

        /// <summary>
        /// Získá načtenou logickou hodnotu
        /// </summary>
        /// <param name="xpath">XPath součást návratové hodnoty</param>
        /// <param name="vychozi">Výchozí hodnota pokud neexistuje v návratové hodnotě</param>
        /// <returns></returns>
        private Boolean TryBoolValue(string xpath, Boolean vychozi = false)
        {
            // The text is lowercased before comparing, so "TRUE" and "True" are both accepted.
            var s = inner.SelectSingleNode(xpath)?.InnerText.ToLower();

            if (Tools.Helper.IsNullOrEmpty(s))
                return vychozi;

            // String.Contains matches a substring, so "t", "tr", "rue" and "1" all give true;
            // "yes" or "0" give false.
            return "true".Contains(s) || "1".Contains(s);
        }

        /// <summary>
        /// Získá načtenou textovou hodnotu
        /// </summary>
        /// <param name="xpath">XPath součást návratové hodnoty</param>
        /// <param name="vychozi">Výchozí hodnota pokud neexistuje v návratové hodnotě</param>
        /// <returns></returns>
        private String TryValue(string xpath, string vychozi = "")
            => inner.SelectSingleNode(xpath)?.InnerText??vychozi;

        /// <summary>
        /// Získá načtenou číselnou hodnotu
        /// </summary>
        /// <param name="xpath">XPath součást návratové hodnoty</param>
        /// <param name="vychozi">Výchozí hodnota pokud neexistuje v návratové hodnotě</param>
        /// <returns></returns>
        private Decimal TryNumValue(string xpath, decimal vychozi = 0m)
        {
            var text = inner.SelectSingleNode(xpath)?.InnerText;
            if (Tools.Helper.IsNullOrEmpty(text))
                return vychozi;

            // Parsed with the invariant culture, so the decimal separator is a dot whatever the
            // machine's locale.
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal r))
                return vychozi;

            return r;
        }

        private DateTime? TryDateTimeValue(string xpath)
        {
            var text = inner.SelectSingleNode(xpath)?.InnerText;
            if (Tools.Helper.IsNullOrEmpty(text))
                return null;
            // Parsed with the current culture and local time; text that does not parse gives null,
            // the same as a missing element.
            if(DateTime.TryParse(text, out var dn))
            {
                return dn;
            }
            return null;
        }

        /// <summary>
        /// Získá načtenou číselnou hodnotu
        /// </summary>
        /// <param name="xpath">XPath součást návratové hodnoty</param>
        /// <param name="vychozi">Výchozí hodnota pokud neexistuje v návratové hodnotě</param>
        /// <returns></returns>
        private int TryIntValue(string xpath, int vychozi = 0)
        {
            // TryValue falls back to "", so a missing element is handled by the same empty check
            // as an empty one.
            var s = TryValue(xpath);
            if (Tools.Helper.IsNullOrEmpty(s))
                return vychozi;

            if (int.TryParse(s, out var i))
                return i;

            return vychozi;
        }

        /// <summary>
        /// Zobrazí detail hodnoty v dialogu
        /// </summary>
        public void ShowDetail()
        {
            // The timeout is shown only for a reachable service, for example "\tje dostupný
            // (120)\n".
            string ServerStav(bool isAlive, int timeout) => ((isAlive ? "\tje dostupný" : "\tje nedostupný") + (isAlive ? $" ({timeout})" : "")) + "\n";

            StringBuilder sb = new StringBuilder();
            sb.Append("VALVIVEX Live: "       + ServerStav(LifeServer, LifeTimeout));
            sb.Append("VALVIVEX CLICKBOX: "   + ServerStav(ClickboxServer, ClickboxTimeout));
            // This line prints the Ncc state, although its label repeats the one used for Life.
            sb.Append("VALVIVEX Live: "       + ServerStav(NccServer, NccTimeout));

            MessageBox.Show(sb.ToString(), "Detail stavu server;");
        }
    }
}
