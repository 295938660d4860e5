/*
 * Turns on TLS protocol versions in the process-wide ServicePointManager according to
 * configuration flags. TLS 1.0 and 1.1 default to off, and TLS 1.2 and 1.3 default to on.
 */
using System;
using System.Net;
using valvivex.bradelix.logger;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false)]
    internal static class TLS
    {
        public static void NastavTLS()
        {
            try
            {
                if (valvivex.bradelix.Helpers.ConfigurationHelper.ReadBool("Tls10", false))
                {
                    // Flags are only ORed in and never removed, so a version that is already
                    // enabled stays on even when its setting is false.
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                }
                if (valvivex.bradelix.Helpers.ConfigurationHelper.ReadBool("Tls11", false))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                }
                if (valvivex.bradelix.Helpers.ConfigurationHelper.ReadBool("Tls12", true))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                }
                if (ConfigurationHelper.ReadBool("Tls13", true))
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
                }
            }
            catch (NotSupportedException e)
            {
                Logger.Exception(e);
            }
        }
    }
}
