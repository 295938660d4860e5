using System.Configuration;

namespace valvivex.nia.logger
{
    internal class ConfigHelper
    {
        /// <summary>
        /// Nacitava config file z AppSettings element z configuracneho suboru na pozadanie
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue">Pokial radek konfigu neexistuje, vrati hodnotau defaultValue</param>
        /// <returns></returns>
        public static string LoadString(string key, string defaultValue = null)
        {
            // A missing key returns defaultValue, but a configuration read error returns null even
            // when a default was given.
            string buffer = null;
            try
            {
                buffer = ConfigurationManager.AppSettings[key] ?? defaultValue;
            }
            catch
            {
                buffer = null;
            }
            return buffer;
        }
    }
}
