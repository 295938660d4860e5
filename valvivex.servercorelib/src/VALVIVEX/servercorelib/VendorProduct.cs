using System.Configuration;

namespace valvivex.servercorelib
{
    /// <summary>
    /// The vendor product installed beside the server.
    /// </summary>
    public static class VendorProduct
    {
        /// <summary>
        /// The product's configuration file, from the appSetting VendorProductConfigFile; without
        /// the setting no file is taken to exist.
        /// </summary>
        public static readonly string CONFIGFILE_PATH = ConfigurationManager.AppSettings["VendorProductConfigFile"];
    }
}
