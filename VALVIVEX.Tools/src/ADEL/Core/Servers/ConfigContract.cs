/*
 * Holds process-wide connection settings for the production ADEL server as static properties:
 * protocol, host, port, timeout and whether token authentication is allowed. ProductionContract
 * reads these values on every property access. DistributorFaktory.GetEnabled overwrites them from
 * a downloaded configuration file. Every setter except Protokol raises Updated when it stores a
 * value, and nothing here clears Updated.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.Helpers;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    [ComVisible(false)]
    static class ConfigContract
    {
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ConfigContract).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(ConfigContract)), "1");
        public static TransferProtokol Protokol { get; set; } = TransferProtokol.HTTPS;

        private static string serverName = "advert-server.example";
        public static string ServerName { get
            {
                return serverName ?? "advert-server.example";
            }
            set
            {
                // A value rejected by IsNotNullOrEmpty leaves the previous host and Updated
                // unchanged.
                if (value.IsNotNullOrEmpty())
                {
                    // A value without a scheme separator is stored as a bare host and keeps the
                    // current protocol and port. For example, "ads.local" replaces only the host.
                    if (value.IndexOf("://", StringComparison.Ordinal) < 0)
                    {
                        serverName = value;
                        Updated = true;
                        return;
                    }
                    try
                    {
                        var uri = new Uri(value);
                        serverName = uri.Host;
                        Protokol = uri.Scheme == "https" ? TransferProtokol.HTTPS : TransferProtokol.HTTP;
                        serverPort = uri.Port.ToString();
                        Updated = true;
                    }
                    catch (Exception ex)
                    {
                        // An unparsable URI is traced regardless of the switch, and it leaves
                        // every setting and Updated unchanged.
                        Trace.WriteLine(string.Format("[valvivex.tools.adel.{0}]|{1:o}|{2}|{3}", ssIntf.DisplayName, DateTime.Now, "ServerName.Set", ex));
                    }
                }
            }
        }

        private static string serverPort = "443";
        public static string ServerPort { get
            {
                return serverPort ?? "443";
            }
            set
            {
                if (value.IsNotNullOrEmpty())
                {
                    serverPort = value;
                    Updated = true;
                }
            }
        }
        private static int timeout = 5000;
        public static int Timeout { get
            {
                return timeout;
            }
            set
            {
                // The value is stored as given, with no range check; ProductionContract.Timeout
                // returns it.
                timeout = value;
                Updated = true;
            }
        }
        private static bool autentificationViaToken = true;
        public static bool AutentificationViaToken { get
            {
                return autentificationViaToken;
            }
            set
            {
                autentificationViaToken = value;
                Updated = true;
            }
        }

        private static bool updated = false;
        public static bool Updated { get { return updated; } set { updated = value; } }
    }
}
