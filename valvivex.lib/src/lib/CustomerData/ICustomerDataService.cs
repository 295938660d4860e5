using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace valvivex.lib.CustomerData
{
    /// <summary>
    /// Keeps the last data loaded from NCC together with the filter used to load it; CustomerData
    /// changes only when GetData runs.
    /// </summary>
    public interface ICustomerDataService : IDisposable
    {
        /// <summary>
        /// Uchovává informace o Licenci předané v rámci inicializace raldezo.SetLicence()
        /// </summary>
        [Description("Uchovává informace o Licenci předané v rámci inicializace raldezo.SetLicence()")]
        ILicenceInfo LicenceInfo { get; set; }

        /// <summary>
        /// Uchovává informaci o Server ID 
        /// </summary>
        [Description("Uchovává informaci o Server ID")]
        int ServerId { get; }

        /// <summary>
        /// Timestamp posledního stažení dat.
        /// </summary>
        [Description("Timestamp posledního stažení dat.")]
        DateTime? LastTimestamp { get; }

        /// <summary>
        /// Nastavení filtru na CustomerData ("SMS", "DEALER", "CLICKBOX", ...)
        /// </summary>
        [Description("Nastavení filtru na CustomerData (\"SMS\", \"DEALER\", \"CLICKBOX\", ...)")]
        List<string> Filters { get; }

        /// <summary>
        /// Vrácené CustomerData z NCC Serveru
        /// </summary>
        [Description("Vrácené CustomerData z NCC Serveru")]
        XmlDocument CustomerData { get; }

        /// <summary>
        /// Získá z NCC (Nevil Communication Centre) aktuální CustomerData.
        /// </summary>
        [Description("Získá z NCC (Nevil Communication Centre) aktuální CustomerData.")]
        void GetData();

        /// <summary>
        /// Získá z NCC (Nevil Communication Centre) aktuální CustomerData.
        /// </summary>
        [Description("Získá z NCC (Nevil Communication Centre) aktuální CustomerData.")]
        void GetData(string xmlInput);

        /// <summary>
        /// Získá z NCC (Nevil Communication Centre) aktuální CustomerData.
        /// </summary>
        [Description("Získá z NCC (Nevil Communication Centre) aktuální CustomerData.")]
        void GetData(XmlDocument xmlInput);

        /// <summary>
        /// Vymaže filtr pro CustomerData
        /// </summary>
        [Description("Vymaže filtr pro CustomerData")]
        void ClearFilter();

        /// <summary>
        /// Přidá do filtru na CustomerData další položku.
        /// </summary>
        [Description("Přidá do filtru na CustomerData další položku.")]
        void AddFilter(string filterName);
    }
}
