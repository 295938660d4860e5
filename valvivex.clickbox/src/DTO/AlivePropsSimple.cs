/*
 * Internal data classes form a tree: a Tenant holds a SapId and a list of LifeInstitution entries,
 * and each entry has a UID and one ClickBoxTarif. The CA1812 suppressions silence the analyzer
 * warning for internal classes in which it sees no instantiation.
 */
using System.Diagnostics.CodeAnalysis;

namespace valvivex.clickbox.dto
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class ClickBoxTarif
    {
        /// <summary>
        /// Identifikátor tarifu v VALVIVEX Life
        /// </summary>
        public int TarifId { get; set; }

        /// <summary>
        /// Vytvareno na Jake okamžiky
        /// </summary>
        public System.DateTime InitializedAt { get; set; } = System.DateTime.MinValue;

        /// <summary>
        /// Datum a čas poslední modifikace služby
        /// </summary>
        public System.Nullable<System.DateTime> LastModifiedAt { get; set; }
    }

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class LifeInstitution
    {
        public string UID { get; set; }
        public ClickBoxTarif Tarif { get; set; }
    }

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class Tenant
    {
        public string SapId { get; set; }
        /// <summary>
        /// Starts as an empty list, so entries can be added without a null check.
        /// </summary>
        public System.Collections.Generic.List<LifeInstitution> LifeInstitutions { get; set; } = new System.Collections.Generic.List<LifeInstitution>();
    }
}
