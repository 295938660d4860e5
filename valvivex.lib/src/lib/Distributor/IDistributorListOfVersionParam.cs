using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.lib.Distributor
{
    /// <summary>
    /// Základní interface pro seznam parametrů pro nastavení seznamu verzí z Distributora.
    /// </summary>
    [Description("Základní interface pro seznam parametrů pro nastavení seznamu verzí z Distributora.")]
    public interface IDistributorListOfVersionParam : IDisposable
    {
        /// <summary>
        /// Each parameter turns itself into JSON, so new kinds of filter can be added without
        /// changing ListOfVersion.
        /// </summary>
        JObject ToJsonToken();
    }

    /// <summary>
    /// Seznam parametrů pro nastavení seznamu verzí z Distributora.
    /// </summary>
    [Description("Seznam parametrů pro nastavení seznamu verzí z Distributora.")]
    public interface IDistributorListOfVersionParam_v1 : IDistributorListOfVersionParam, IDisposable
    {
        /// <summary>
        /// Kód číselníku
        /// </summary>
        [Description("Kód číselníku")]
        string Code { get; }

        /// <summary>
        /// Pokud je hodnota zadaná, tak vrací verze vyšší než je hodnota.
        /// </summary>
        [Description("Pokud je hodnota zadaná, tak vrací verze vyšší než je hodnota.")]
        string FromVersion { get; }

        /// <summary>
        /// Vrací pouze nejnovější verzi nebo všechny verze.
        /// </summary>
        [Description("Vrací pouze nejnovější verzi nebo všechny verze.")]
        bool? History { get; }

        /// <summary>
        /// Zatím nic, nastavení jestli bude vracet celý číselník nebo rozdílový.
        /// </summary>
        [Description("Zatím nic, nastavení jestli bude vracet celý číselník nebo rozdílový.")]
        bool? Diff { get; }
    }
}
