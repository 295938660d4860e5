/*
 * Reads one appSettings value, falling back to defaultValue when the key is absent and returning
 * null if reading the configuration throws.
 */
using System.Configuration;

namespace valvivex.clickbox.logger
{
    internal class ConfigHelper
    {
        public static string LoadString(string key, string defaultValue = null)
        {
            string value = null;

            try
            {
                value = ConfigurationManager.AppSettings[key] ?? defaultValue;
            }

            catch
            {
                value = null;
            }

            return value;
        }
    }
}
