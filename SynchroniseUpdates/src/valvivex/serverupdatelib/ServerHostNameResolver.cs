using System;
using System.Configuration;

namespace valvivex.serverupdatelib
{
    /// <summary>
    /// Trida urcuje jmeno pocitace serveru
    /// </summary>
	public class ServerHostNameResolver
	{
        /// <summary>
        /// vraci jmeno serveru v lokalni siti, defaultne hostname
        /// </summary>
        /// <returns></returns>
		public static string GetServerHostName()
        {
            string hostName;
            // A non-blank HostName app setting overrides the machine name. A null, empty or
            // whitespace-only value falls back to Environment.MachineName.
            string appsettingHostname = ConfigurationManager.AppSettings["HostName"];
			if (String.IsNullOrWhiteSpace(appsettingHostname))
			{
				hostName = Environment.MachineName;
			}
			else
			{
				hostName = appsettingHostname;
			}
			return hostName;
		}

	}
}
