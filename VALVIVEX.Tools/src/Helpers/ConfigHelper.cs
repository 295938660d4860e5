using System;
using System.Configuration;

namespace VALVIVEX.Tools.Helpers
{
    class ConfigHelper
    {
        /// <summary>
        /// Load a string from the App.config file. If not found, return the specified default value.
        /// </summary>
        /// <param name="fieldName">Setting field name</param>
        /// <param name="defaultValue">Default value if field is missing</param>
        public static string LoadString(string fieldName, string defaultValue)
        {
            return ConfigurationManager.AppSettings[fieldName] ?? defaultValue;
        }

        /// <summary>
        /// Load a boolean from the App.config file. If not found, return the specified default value.
        /// </summary>
        /// <param name="fieldName">Setting field name</param>
        /// <param name="defaultValue">Default value if field is missing</param>
        public static bool LoadBool(string fieldName, bool defaultValue)
        {
            var result = ConfigurationManager.AppSettings[fieldName];
            // Empty or missing values give the default. Contains is used, so "1", "t", "tr",
            // "true" and even "e" all count as true.
            if (!StringHelpers.IsNullOrEmpty(result))
                return ("1".Contains(result) || "true".Contains(result.ToLower()));
            else
                return defaultValue;
        }

        /// <summary>
        /// Load an integer from the App.config file. If not found or not valid, return the specified default value.
        /// </summary>
        /// <param name="fieldName">Setting field name</param>
        /// <param name="defaultValue">Default value if field is missing</param>
        public static int LoadInt(string fieldName, int defaultValue)
        {
            // Missing or non-numeric values fall back to the default.
            if (!Int32.TryParse(LoadString(fieldName, ""), out int result))
                return defaultValue;
            else
                return result;
        }
    }
}
