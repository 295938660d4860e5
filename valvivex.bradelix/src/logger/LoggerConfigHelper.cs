using System;
using System.Configuration; // AppSettings
using System.Runtime.InteropServices;

namespace valvivex.bradelix.logger
{
    /// <summary>
    /// Utility pro načítání hodnot z app.config a jejich převod na
    /// správné typy – omezuje redundantní try/catch bloky v LoggerSettings.
    /// </summary>
    [ComVisible(false)]
    static class LoggerConfigHelper
    {
        /// <summary>
        /// Načte řetězcovou hodnotu z AppSettings kterou chceme ze souboru config atributu.
        /// </summary>
        public static string ReadString(string key, string defaultValue)
        {
            try
            {
                // A missing key yields the default; an empty value is returned as is, not replaced
                // by the default.
                return ConfigurationManager.AppSettings[key] ?? defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Načte celočíselnou hodnotu z AppSettings převede ji na Int32.
        /// </summary>
        public static int LoadInt(string key, int defaultValue)
        {
            try
            {
                var str = ReadString(key, null);
                // Any text that does not parse as Int32, including empty, missing or out-of-range
                // values, falls back to the default.
                return int.TryParse(str, out var val) ? val : defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Načte boolean z AppSettings ("1"/"0"/"true"/"false")
        /// </summary>
        public static bool LoadBool(string key, bool defaultValue)
        {
            try
            {
                var str = ReadString(key, null);
                // Only a missing key gives the default; any other value that is not "1" or "true"
                // (any case) reads as false, so "yes" or "0" both mean false.
                if (str == null) return defaultValue;
                return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
