/*
 * Builds one entry of the version list from a JSON token: a GUID id, five text fields, two
 * optional dates and a private-resource flag. Parsing errors are traced and swallowed rather than
 * thrown, so a bad record still yields an object, and a record whose id cannot be read keeps
 * Guid.Empty. The list builder relies on that empty id to leave such records out.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using valvivex.lib.Distributor;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Distributor
{
    /// <summary>
    /// Třída pro jednu položku seznamu dostupných verzí na Distributoru.
    /// </summary>
    [ComVisible(false)]
    [System.ComponentModel.Description("Třída pro jednu položku seznamu dostupných verzí na Distributoru.")]
    internal class DistributorItem : IDistributorItem
    {
        // typ + nazev + uroven detailu
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(), $"Protokoluje rozhrani {typeof(DistributorController)}", "0");

        /// <summary>
        /// Kód zdroje.
        /// </summary>
        [System.ComponentModel.Description("Kód zdroje v Distributoru.")]
        public string Code { get; set; }

        /// <summary>
        /// Název zdroje.
        /// </summary>
        [System.ComponentModel.Description("Název zdroje v Distributoru.")]
        public string Name { get; set; }

        /// <summary>
        /// Typ zdroje.
        /// </summary>
        [System.ComponentModel.Description("Typ zdroje v Distributoru.")]
        public string Type { get; set; }

        /// <summary>
        /// Kategorie zdroje.
        /// </summary>
        [System.ComponentModel.Description("Kategorie zdroje v Distributoru.")]
        public string Category { get; set; }

        /// <summary>
        /// Externí verze soubor souboru používaná pri konzumaci souboru.
        /// </summary>
        [System.ComponentModel.Description("Externí verze v Distributoru (identifikátor verze).")]
        public string Version { get; set; }

        /// <summary>
        /// Platnost zdroje od.
        /// </summary>
        [System.ComponentModel.Description("Platnost od zdroje v Distributoru.")]
        public DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Platnost zdroje do.
        /// </summary>
        [System.ComponentModel.Description("Platnost zdroje do v Distributoru.")]
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Jednoznačný identifikátor zdroje.
        /// </summary>
        [System.ComponentModel.Description("Jednoznačný identifikátor záznamu.")]
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// Jedná se o privátní repozitory?
        /// </summary>
        [System.ComponentModel.Description("Privátní resource v Distributoru.")]
        public bool PrivateResource { get; set; }

        public DistributorItem(JToken jToken)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DistributorItem|{DateTime.Now:o}");

            try
            {
                // The id is read first and is required: a missing "id" key makes ToString run on
                // null and a non-GUID text makes Guid.Parse throw, and either way the catch below
                // skips every later assignment, so the item keeps Guid.Empty and null or false for
                // all other fields.
                Id = Guid.Parse(jToken["id"].ToString());
                // The null-conditional read turns a missing key into a null property instead of an
                // exception.
                Code = jToken["code"]?.ToString();
                Name = jToken["name"]?.ToString();
                Type = jToken["type"]?.ToString();
                Category = jToken["category"]?.ToString();
                Version = jToken["version"]?.ToString();
                // Both dates must match yyyy-MM-dd exactly under the invariant culture; a value
                // with a time part, another separator or another field order becomes null, not an
                // error.
                ValidFrom = ToDateTime(jToken["validFrom"], "yyyy-MM-dd");
                ValidTo = ToDateTime(jToken["validTo"], "yyyy-MM-dd");
                // A missing flag falls back to false through ToBool's default.
                PrivateResource = ToBool(jToken["privateResource"]);
            }
            catch (Exception exc)
            {
                // Parsing failures are traced even when the switch is off, since this line does
                // not check ssIntf.Enabled.
                Trace.WriteLine($"[{ssIntf.DisplayName}]|*VALVIVEX.Tools.Distributor.DistributorItem|{DateTime.Now:o}|{exc.Message}|{exc.InnerException?.Message ?? ""}");
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorItem|{DateTime.Now:o}");
        }

        /// <summary>
        /// Returns null for a missing token, a JSON null or any text that DateTime.ParseExact
        /// rejects, so callers never see a parse exception from a date.
        /// </summary>
        private DateTime? ToDateTime(Newtonsoft.Json.Linq.JToken token, string formatString = "yyyy-MM-dd")
        {
            if (token == null || token.Type == JTokenType.Null)
                return null;
            try
            {
                return DateTime.ParseExact(token.ToString(), formatString, CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Treats the flag as true when its text contains the character 1 anywhere or equals "true"
        /// in any letter case; "1" and "True" give true, while "0", "false" and "" give false.
        /// Because Contains is used, a text such as "10" also counts as true. Only a missing token
        /// returns defaultValue.
        /// </summary>
        private bool ToBool(Newtonsoft.Json.Linq.JToken token, bool defaultValue = false)
        {
            if (token == null)
                return defaultValue;
            try
            {
                string sToken = token.ToString();
                return sToken.Contains("1") || sToken.Equals("true", StringComparison.InvariantCultureIgnoreCase);
            }
            catch
            {
                return defaultValue;
            }

        }
    }
}
