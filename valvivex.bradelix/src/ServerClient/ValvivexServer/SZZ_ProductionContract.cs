/*
 * Server contract chosen for the SZZ module on server id 3. Schema and path come from the setters.
 * GetContract fills host and port from the shared ComStarterCore values and returns this same
 * instance. Because of that, AbsoluteUri only has a host and port after GetContract has been
 * called.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.interfaces;

namespace valvivex.bradelix.ServerClient.VALVIVEXServer
{
    [ComVisible(false)]
    public class SZZ_ProductionContract : IServerContract
    {
        public string AisType { get; set; }

        public string AisUrl { get; set; }

        public string ServerSchema { get; set; }

        public string ServerHost { get; set; }

        public string ServerPort { get; set; }

        public string ServerPath { get; set; }

        public string AbsoluteUri {
            // Concatenated without checks, so an empty port still leaves the colon and an empty
            // path leaves a trailing slash.
            get { return ServerSchema + @"://" + ServerHost + ":" + ServerPort + @"/" + ServerPath; }
        }

        /// <summary>
        /// Has no setter or initializer, so it stays null.
        /// </summary>
        public string X_VALVIVEX_INVOKE { get; }

        public X509Certificate2 SslCertificate { get; set; }

        public string Authorization { get; set; }

        public string JwtAuthServer { get; set; }

        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return (sluzba == ModulesEnum.SZZ && serverId == 3);
        }

        public IServerContract GetContract()
        {
            // This changes the instance itself, so every caller holding it sees the new host and
            // port.
            ServerPort = ComStarterCore.ValvivexServerPort;
            ServerHost = ComStarterCore.ValvivexServerName;
            return this;
        }

        public void Dispose()
        {
        }
    }
}
