using valvivex.lib;

namespace ixberen
{
    /// <summary>
    /// Adds the superuser credentials on top of ValvivexServerConfig; folder and port lookups are
    /// passed through to an inner instance unchanged.
    /// </summary>
    public class ValvivexServerConfig2 : IValvivexServerConfig2, IValvivexServerConfig
    {
        private const string POSTGRES_SUPERUSER_NAME = "valvivex";
        private const string POSTGRES_SUPERUSER_PASSWORD = "<postgres-superuser-password>";

        ValvivexServerConfig inner = new ValvivexServerConfig();

        public ValvivexServerConfig2()
        {
        }

        /// <summary>
        /// Returns a compiled-in constant, so changing the database superuser means rebuilding.
        /// </summary>
        public string GetPostgresSuperUserName()
        {
            return POSTGRES_SUPERUSER_NAME;
        }

        public string GetPostgresSuperUserPassword()
        {
            return POSTGRES_SUPERUSER_PASSWORD;
        }

        public string ResolveValvivexServerRootDir()
        {
            return inner.ResolveValvivexServerRootDir();
        }

        /// <summary>
        /// The method name is misspelled as Postgress and must stay so to match the interface.
        /// </summary>
        public string ResolvePostgressPort()
        {
            return inner.ResolvePostgressPort();
        }
    }
}
