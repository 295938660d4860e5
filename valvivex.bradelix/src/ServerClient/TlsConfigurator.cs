/*
 * Enables TLS versions for the process by reading four boolean settings and adding the matching
 * flags to the global ServicePointManager.SecurityProtocol. By default TLS 1.2 and 1.3 are on and
 * TLS 1.0 and 1.1 are off. The setting is shared by the whole process, so it applies to
 * connections opened after the call.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using System.Net;

namespace valvivex.bradelix.ServerClient
{
    internal static class TlsConfigurator
    {
        public static void NastavTLS()
        {
            try
            {
                // Each check only ORs a flag in and never clears one, so protocols enabled earlier
                // stay on even when their setting here is false.
                if (ConfigurationHelper.ReadBool("Tls10", false))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                }

                if (ConfigurationHelper.ReadBool("Tls11", false))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                }

                // The default is true, so TLS 1.2 is added unless the Tls12 setting is present and
                // false.
                if (ConfigurationHelper.ReadBool("Tls12", true))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                }

                // inline Tls13 hodnota = 12288 (viz dokumentace)
                if (ConfigurationHelper.ReadBool("Tls13", true))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
                }
            }
            catch (System.NotSupportedException ex)
            {
                // Flags added before the exception remain set; the method returns normally and the
                // TLS 1.3 flag is left out.
                Logger.Exception(ex, false);
            }
        }
    }
}
