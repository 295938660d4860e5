using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace valvivex.lib.Distributor
{
    /// <summary>
    /// Základní interface pro jednu položku v seznamu verzí.
    /// </summary>
    [Description("Základní interface pro jednu položku v seznamu verzí.")]
    [ComVisible(false)]
    public interface IDistributorItem
    {
        /// <summary>
        /// Jednoznačný identifikátor záznamu.
        /// </summary>
        [Description("Jednoznačný identifikátor záznamu.")]
        Guid Id { get; set; }

        /// <summary>
        /// Kód zdroje v Distributoru.
        /// </summary>
        [Description("Kód zdroje v Distributoru.")]
        string Code { get; set; }

        /// <summary>
        /// Název zdroje v Distributoru.
        /// </summary>
        [Description("Název zdroje v Distributoru.")]
        string Name { get; set; }

        /// <summary>
        /// Typ zdroje v Distributoru.
        /// </summary>
        [Description("Typ zdroje v Distributoru.")]
        string Type { get; set; }

        /// <summary>
        /// Kategorie zdroje v Distributoru.
        /// </summary>
        [Description("Kategorie zdroje v Distributoru.")]
        string Category { get; set; }

        /// <summary>
        /// Externí verze v Distributoru (identifikátor verze).
        /// </summary>
        [Description("Externí verze v Distributoru (identifikátor verze).")]
        string Version { get; set; }

        /// <summary>
        /// Platnost od zdroje v Distributoru.
        /// </summary>
        [Description("Platnost od zdroje v Distributoru.")]
        DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Platnost zdroje do v Distributoru.
        /// </summary>
        [Description("Platnost zdroje do v Distributoru.")]
        DateTime? ValidTo { get; set; }

        /// <summary>
        /// Privátní resource v Distributoru.
        /// </summary>
        [Description("Privátní resource v Distributoru.")]
        bool PrivateResource { get; set; }
    }
}
