/*
 * Reads typed values from the application's appSettings section and returns the caller's default
 * when a key is absent or, for integers, cannot be parsed.
 */
namespace valvivex.isin.Tools
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [Guid("39884A98-CB4D-4D0F-BC96-21227429EF00")]
    internal static class ConfigurationHelper
    {
        public static string LoadString(string fieldName, string defaultValue)
        {
            return ConfigurationManager.AppSettings[fieldName] ?? defaultValue;
        }

        public static bool LoadBool(string fieldName, bool defaultValue)
        {
            var value = ConfigurationManager.AppSettings[fieldName];
            if (!value.IsNullOrEmpty())
            {
                // Each check asks whether the fixed string contains the setting, so "1", "t",
                // "TRUE" or "ru" give true, and any other non-empty value gives false rather than
                // the default.
                return "1".Contains(value) || "true".Contains(value.ToLower());
            }
            else
            {
                return defaultValue;
            }
        }

        internal static int? LoadInt(string fieldName, int? defaultValue)
        {
            // A missing key becomes "", which TryParse rejects, so the default is returned; that
            // default may itself be null.
            if (int.TryParse(ConfigurationManager.AppSettings[fieldName] ?? "", out var num))
            {
                return num;
            }
            else
            {
                return defaultValue;
            }
        }
    }
}
