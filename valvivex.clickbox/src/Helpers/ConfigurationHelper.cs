/*
 * Reads keys from the application's AppSettings and falls back to the caller's default when a key
 * is absent. The bool and int readers also fall back when the value is empty or cannot be parsed.
 */
using valvivex.clickbox.Tools;
using System;
using System.Configuration;

namespace valvivex.clickbox.Helpers
{
    class ConfigurationHelper
    {

        public static string LoadString(string fieldName, string defaultValue)
        {
            return ConfigurationManager.AppSettings[fieldName] ?? defaultValue;
        }

        public static bool LoadBool(string fieldName, bool defaultValue)
        {
            string init = ConfigurationManager.AppSettings[fieldName];
            if (Helper.IsNullOrEmpty(init)) return defaultValue;

            // A non-empty value counts as true when it occurs within "1" or within "true" after
            // lowercasing, so "1" and "TRUE" give true. Other values such as "0" or "yes" give
            // false rather than the default.
            return ("1".Contains(init) || "true".Contains(init.ToLower()));
        }

        internal static int? LoadInt(string fieldName, int? defaultValue)
        {
            int result;
            // A missing key becomes "", so TryParse fails and the default is returned. Values
            // outside the Int32 range, such as "3000000000", also return the default.
            if (!Int32.TryParse(ConfigurationManager.AppSettings[fieldName] ?? "", out result)) return defaultValue;
            return result;
        }
    }
}
