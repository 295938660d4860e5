/*
 * Reads typed values from the application's appSettings, falling back to a default when a key
 * gives nothing usable.
 */
using valvivex.clickbox.Tools;
using System.Configuration;

namespace valvivex.clickbox.Helpers
{
    class ConfigHelper
    {
        public static string LoadString(string fieldName, string defaultValue)
        {
            // An empty value is returned as is; only a missing key gives the default.
            return ConfigurationManager.AppSettings[fieldName] ?? defaultValue;
        }
        public static bool LoadBool(string fieldName, bool defaultValue)
        {
            var val = ConfigurationManager.AppSettings[fieldName];
            if (val.IsNullOrEmpty()) return defaultValue;
            // val is non-empty here, so only exactly "1" is true; "true" or "yes" give false.
            return "1".Contains(val);
        }
    }
}
