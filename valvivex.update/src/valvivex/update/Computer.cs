/*
 * Decides from Windows registry entries for one COM class registration and its AppID whether this
 * machine hosts the server, which machine name serves updates and which UNC share holds a
 * product's public directory, and compares two computer names by text or resolved IP addresses. A
 * network type string selects the strategy: "0" is the local machine, "1" takes the host from a
 * www path, and "2" reads the COM registration. The DCOM name lookup and the share path lookup
 * check the same registration in the same order: first the local LocalServer32 key, then the AppID
 * RemoteServerName value.
 */
using System;
using System.Diagnostics;
using System.Net;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;

namespace valvivex.update
{
  public class Computer
  {
    #region Diagnostics
    /// <summary>
    /// Trace switch named by the lowercased class name; its default "0" keeps the Trace.WriteLineIf
    /// calls below silent unless configuration enables it.
    /// </summary>
    private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(Computer).Name.ToLowerInvariant(),
     "Protokoluje rozhranni " + typeof(Computer).ToString(),
     "0");
    #endregion

    /// <summary>
    /// True exactly when the class registration's LocalServer32 subkey exists under
    /// HKEY_CLASSES_ROOT, which marks a COM server hosted on this machine; no value inside the key
    /// is read.
    /// </summary>
    public static bool amIServer()
    {
      bool retVal = false;
      if (Registry.ClassesRoot.OpenSubKey(@"CLSID\{C6F764F2-B3B9-11D3-A549-444553540000}\LocalServer32") == null)
      {
        retVal = false;
      }
      else
      {
        retVal = true;
      }
      return retVal;
    }

    /// <summary>
    /// Zjišťuje, je-li možné spustit aplikaci.
    /// </summary>
    /// <param name="nettype">Druh sítě.</param>
    /// <param name="dialogup">Výstup z webové služby dialogup</param>
    /// <returns></returns>
    public static bool CanIApplyServerUpdate(string nettype, string dialogup)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+CanIApplyServerUpdate|{1}|{2}|{3}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        nettype,
        dialogup));

      // Network type "2" needs this machine to be the server, "1" accepts any non-null dialogup
      // answer (an empty string passes), and "0" always allows; null or any other value leaves
      // false.
      bool retVal = false;
      if (nettype == "2")
      {
        retVal = amIServer();
      }
      else if (nettype == "1")
      {
        if (dialogup != null)
        {
          retVal = true;
        }
        else
        {
          retVal = false;
        }
      }
      else if (nettype == "0")
      {
        retVal = true;
      }

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+CanIApplyServerUpdate|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        retVal));

      return retVal;
    }

    /// <summary>
    /// Two names mean the same computer when they match case-insensitively (e.g. "Srv" and "SRV",
    /// with no lookup) or when their address lists share at least one IPAddress; null on either
    /// side, or any exception such as a failed DNS lookup, yields false.
    /// </summary>
    public static bool EqualComputers(string computer1, string computer2)
    {
      bool retVal;
      try
      {
        retVal = (computer1 != null && computer2 != null);
        if (retVal)
        {
          retVal = (String.Compare(computer1, computer2, true) == 0);
          if (!retVal)
          {
            // compare items of IP strings
            IPAddress[] IP1;
            // A literal IP address is used as it is, and only text that does not parse as an
            // address is resolved through DNS.
            try
            {
              IP1 = new IPAddress[] { IPAddress.Parse(computer1) };
            }
            catch (FormatException)
            {
              IP1 = Dns.Resolve(computer1).AddressList;
            }
            IPAddress[] IP2;
            try
            {
              IP2 = new IPAddress[] { IPAddress.Parse(computer2) };
            }
            catch (FormatException)
            {
              IP2 = Dns.Resolve(computer2).AddressList;
            }

            retVal = (IP1 != null && IP2 != null);
            if (retVal)
            {
              retVal = false;
              foreach (IPAddress ip1 in IP1)
              {
                foreach (IPAddress ip2 in IP2)
                {
                  if (ip1.Equals(ip2))
                  {
                    retVal = true;
                  }
                }
              }
            }
          }
        }
      }
      catch
      {
        retVal = false;
      }

      return retVal;
    }

    /// <summary>
    /// Returns server name.
    /// </summary>
    /// <param name="nettype">Type of network.</param>
    /// <param name="wwwNodeValue">node 'www'.</param>
    /// <returns>Returns server name.</returns>
    public static string GetServerName(string nettype, string wwwNodeValue)
    {
      string serverName = null;

      // A nettype other than "0", "1" or "2", including null, returns null; "1" can throw on an
      // empty or malformed www value, and "2" throws when neither registry key exists.
      switch (nettype)
      {
        case "1":
          serverName = GetServerNameCache(wwwNodeValue);
          break;

        case "2":
          serverName = GetServerNameDcom();
          break;

        case "0":
          serverName = Environment.MachineName;
          break;
      }

      return serverName;
    }

    /// <summary>
    /// Vrací cestu k dialogupu
    /// </summary>
    /// <param name="productcode">ProductCode dialogup/nisup produktu pro strukturu \{GUID}</param>
    /// <returns>Vrací cestu k dialogupu.</returns>
    public static string readPublicDirectoryFromRegistry(string productcode)
    {
      string sConnection = null;
      // Only the two product codes known to getShareName have a share, so any other code fails
      // before the registry is read.
      string sharename = getShareName(productcode);
      if (sharename == null)
      {
        throw new ArgumentException(string.Format("K productcodu {0} není definována sdílená složka.", productcode));
      }

      const string localServerRegKey = @"SOFTWARE\Classes\CLSID\{C6F764F2-B3B9-11D3-A549-444553540000}\LocalServer32";
      const string citadelRegKey = @"SOFTWARE\Classes\Appid\{C6F764F2-B3B9-11D3-A549-444553540000}";

      // Try and see if the server is running on the current machine - if so, it will show up in the HKEY_LOCAL_MACHINE\LocalServer32 registry key
      // if this is not the server then it will show up in the HKEY_LOCAL_MACHINE\Appid registry key
      // if neither of those succeeds, then throw an exception.

      using (RegistryKey keyLocalServer32 = Registry.LocalMachine.OpenSubKey(localServerRegKey))
      {
        // A local registration takes precedence: on machine PC1 with share "nisup" the result is
        // \\PC1\nisup\ including the trailing backslash.
        if (keyLocalServer32 != null)
        {
          // on the local machine
          sConnection = String.Format(@"\\{0}\{1}\", Environment.MachineName, sharename);
          return sConnection;
        }

      }
      using (RegistryKey keyRemote = Registry.LocalMachine.OpenSubKey(citadelRegKey))
      {
        if (keyRemote != null)
        {
          // On a client, the AppID's RemoteServerName names the hosting machine; if the key exists
          // but the value does not, null is returned instead of an exception.
          string serverName = (string)keyRemote.GetValue("RemoteServerName");
          if (serverName != null)
          {
            sConnection = String.Format(@"\\{0}\{1}\", serverName, sharename);
          }
          return sConnection;
        }
        else
        {
          throw new InvalidOperationException("Selhalo otevření registru: " + localServerRegKey);
        }
      }
    }

    private static string GetServerNameCache(string wwwNode)
    {
      if (string.IsNullOrEmpty(wwwNode))
      {
        throw new ArgumentException("wwwNode");
      }

      // Trailing backslashes are trimmed so the final separator is not taken as the last one:
      // "\\srv\www\" becomes "\\srv\www", the last backslash is at index 5, and Substring(2, 3)
      // returns "srv".
      wwwNode = wwwNode.TrimEnd(new char[] { '\\' });

      int posOfLastBackslash = wwwNode.LastIndexOf('\\');
      int offsetOfHostname = 2;
      // A value with no backslash after the host, such as "\\srv", gives a negative length and
      // Substring throws ArgumentOutOfRangeException.
      return wwwNode.Substring(offsetOfHostname, posOfLastBackslash - offsetOfHostname);
    }

    /// <summary>
    /// Vraci servername pri pouziti techniky server - DCOM.
    /// </summary>
    /// <returns>servername</returns>
    private static string GetServerNameDcom()
    {
      const string localServerRegKey = @"SOFTWARE\Classes\CLSID\{C6F764F2-B3B9-11D3-A549-444553540000}\LocalServer32";
      const string citadelRegKey = @"SOFTWARE\Classes\Appid\{C6F764F2-B3B9-11D3-A549-444553540000}";

      // Returns only the machine name: the local name when LocalServer32 is registered, otherwise
      // the AppID's RemoteServerName, which may be null.
      string returnString = null;
      using (RegistryKey keyLocalServer32 = Registry.LocalMachine.OpenSubKey(localServerRegKey))
      {
        if (keyLocalServer32 != null)
        {
          returnString = string.Format("{0}", Environment.MachineName);
          return returnString;
        }
      }

      using (RegistryKey keyRemote = Registry.LocalMachine.OpenSubKey(citadelRegKey))
      {
        if (keyRemote != null)
        {
          string serverName = (string)keyRemote.GetValue("RemoteServerName");
          if (serverName != null)
          {
            returnString = string.Format("{0}", serverName);
          }
          return returnString;
        }
        else
        {
          throw new InvalidOperationException("Selhalo otevření registru: " + localServerRegKey);
        }
      }
    }

    /// <summary>
    /// Maps a product code to its share name by exact, case-sensitive comparison that includes the
    /// braces; any other value returns null.
    /// </summary>
    private static string getShareName(string productcode)
    {
      string retval = null;
      if (productcode == "{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}")
      {
        retval = "dialogup";
      }
      else if (productcode == "{DAE0BCBC-03F9-4D57-B35D-3EB401D9C551}")
      {
        retval = "nisup";
      }
      return retval;
    }
  }
}
