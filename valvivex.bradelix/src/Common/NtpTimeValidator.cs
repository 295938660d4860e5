/*
 * Checks whether the local clock agrees with an NTP server within ToleranceSec seconds and reports
 * the outcome as an XML string. Check is the entry point: it creates an instance whose
 * IsSystemDateTimeCurrent asks GetNetworkDateTime for the server time and compares it with
 * DateTime.Now, then stores the outcome in static properties shared by all callers in the process.
 * A later call returns early while IsChecked and IsCurrent are both true. A result outside the
 * tolerance replaces the XML with the message from DateTimeOutOfRangeMessage.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Common
{
  [ComVisible(false)]
  internal class NtpTimeValidator : IDisposable
  {
    // used domain name server
    private static readonly string[] ntpServer = new[]
      {
        "europe.pool.ntp.org",
        "0.europe.pool.ntp.org",
        "1.europe.pool.ntp.org",
        "2.europe.pool.ntp.org",
        "3.europe.pool.ntp.org",
        "pool.ntp.org",
        "0.pool.ntp.org",
        "1.pool.ntp.org",
        "2.pool.ntp.org",
        "3.pool.ntp.org"
      };

    /// <summary>
    /// Template with {0} for the difference and {1} for the tolerance; filled with plain seconds
    /// for the log warning and with TimeSpan values in DateTimeOutOfRangeMessage.
    /// </summary>
    private const string DateTimeOutofRangeException = "Požadavek není možné zpracovat, protože nastavení systémového data a času není aktuální.\nRozdíl je {0}, což překračuje povolenou toleranci {1}.";

    /// <summary>
    ///   Povolená doba odchylky času od hodiny na serveru v sekundách.
    /// </summary>
    public const double ToleranceSec = 300.0d;

    /// <summary>
    ///   Byl již čas ověřen nebo nebyl
    /// </summary>
    public static bool IsChecked { get; private set; } = false;

    /// <summary>
    /// Backing field of IsCurrent; null until Check has run once.
    /// </summary>
    private static bool? bd = null;

    public static bool? IsCurrent
    {
      get { return bd; }
      private set { bd = value; }
    }

    /// <summary>
    /// Network time minus local time in seconds from the last comparison, so a positive value means
    /// the local clock is behind; set to 0 when the network query is skipped.
    /// </summary>
    public static double RozdilSekund { get; private set; } = 0.0d;

    /// <summary>
    /// Counts Check calls whose comparison ended without a server answer.
    /// </summary>
    private static int Attempts = 0;
    public static TimeSpan DiffTime => 
                   TimeSpan.FromSeconds(RozdilSekund);
    public void Dispose()
    {
    }

    public static bool Check(ContractConfig contractConfig, out string odpoved)
    {
      if (IsChecked && IsCurrent == true)
      {
        odpoved = new XDocument(
          new XElement("response",
            new XElement("status", "valid"),
            new XElement("message", $"Datum a čas již byly ověřeny a jsou v toleranci {ToleranceSec} sekund."))).Root.ToString();
        return true;
      }

      if(Attempts > 3)
      {
        odpoved = new XDocument(
          new XElement("response",
            new XElement("status", "valid"),
            new XElement("message", $"Servery NTP jsou nedostupné."))).Root.ToString();
        return true;
      }

      Logger.Method(ComStarter.ssDebugLogOn);
      using (var ntpTimeValidator = new NtpTimeValidator())
      {
        var vysledek = ntpTimeValidator.IsSystemDateTimeCurrent(contractConfig, out odpoved);
        if (vysledek == null)
          ++Attempts;
        // A missing server answer (null) is treated as a current clock, so being offline does not
        // block the caller; only a measured difference above the tolerance or an exception during
        // the comparison makes IsCurrent false.
        IsCurrent = vysledek ?? true;
        IsChecked = IsCurrent != null;

        //musím oznámit odchylku zavoláním konstruktoru pro hlášení chyb, pokud je chyba
        if (!IsCurrent == true && IsChecked)
        {
          //zapsání chyby do logu
          Logger.Warning($"{DateTimeOutofRangeException.Format(Math.Abs(RozdilSekund), ToleranceSec)}");
          // The detailed comparison XML is replaced by the exception-style message, while the log
          // line keeps the numeric difference.
          odpoved = NtpTimeValidator.DateTimeOutOfRangeMessage();
        }
      }

      //zapsání do logu
      Logger.Result(ComStarter.ssDebugLogOn, $"IsCurrent".AsParam(IsCurrent));

      return IsCurrent ?? true;
    }

    private DateTime? GetNetworkDateTime(ContractConfig contractConfig, DateTime defaultDateTime, out string selectedServer)
    {
      // NTP message size (RFC 2030)
      var ntpData = new byte[48];

      //Setting the Leap Indicator, Version Number and Mode values
      ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

      // A configured NtpServer wins; otherwise one pool host is picked at random on each call, so
      // repeated calls may reach different hosts.
      selectedServer = Helpers.ConfigurationHelper.ReadString("NtpServer", null) ?? ntpServer[new Random().Next(ntpServer.Length)];

      try
      {
        // For ServerID -3 or 3 no packet is sent: the local time itself is returned, giving a
        // difference of 0 and therefore a current result.
        if (contractConfig.ConfigServer.ServerID == -3 || contractConfig.ConfigServer.ServerID == 3)
        {
          selectedServer = null;
          RozdilSekund = 0;
          return defaultDateTime;
        }

        using (var udpClient = new UdpClient())
        {
          Thread.Sleep(100);
          Logger.Info("Připojuji se k NTP serveru: " + selectedServer);
          // The port comes from configuration, 123 by default; UDP Connect only fixes the remote
          // endpoint, so an unresolvable host name surfaces here as a SocketException.
          udpClient.Connect(selectedServer, Helpers.ConfigurationHelper.ReadInt("NtpPort", 123));

          //receive timeout is 2 seconds
          udpClient.Client.ReceiveTimeout = 2000;

          Thread.Sleep(100);
          udpClient.Send(ntpData, ntpData.Length);

          IPEndPoint remoteEndPoint = null;
          // If no reply arrives within the 2000 ms receive timeout, Receive throws a
          // SocketException, which is caught below and turns into an offline (null) result.
          ntpData = udpClient.Receive(ref remoteEndPoint);
        }
      }
      catch (WebException wex)
      {
        Logger.Exception(wex);
        return null;
      }
      catch (SocketException sex)
      {
        Logger.Exception(sex);
        return null;
      }

      // The transmit timestamp starts at byte 40 of the reply: four big-endian bytes of whole
      // seconds since 1900-01-01 UTC, then four bytes of binary fraction.
      const byte serverReplyTime = 40;

      ulong intPart = (ulong)ntpData[serverReplyTime] << 24 | (ulong)ntpData[serverReplyTime + 1] << 16 |
                      (ulong)ntpData[serverReplyTime + 2] << 8 | ntpData[serverReplyTime + 3];
      ulong fractPart = (ulong)ntpData[serverReplyTime + 4] << 24 | (ulong)ntpData[serverReplyTime + 5] << 16 |
                        (ulong)ntpData[serverReplyTime + 6] << 8 | ntpData[serverReplyTime + 7];

      // The fraction is scaled by 1000/2^32, e.g. intPart 10 and fractPart 0x80000000 give 10,000
      // + 500 = 10,500 ms.
      var milliseconds = intPart * 1000 + fractPart * 1000 / 0x100000000L;

      // Converted to local time because IsSystemDateTimeCurrent compares it with DateTime.Now.
      return (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds).ToLocalTime();
    }


    /// <summary>
    /// Zapisuje a vrací zda jsou lokální data podle konfigurace v rozsahu 'toleranceSecond'
    /// </summary>
    /// <param name="contractConfig"></param>
    /// <param name="outputStream">Informace o zkoumaném validačním stavu</param>
    /// <returns>True, pokud jsou lokální data an lokálním počítači v požadovaném rozsahu</returns>
    [ComVisible(false)]
    private bool? IsSystemDateTimeCurrent(ContractConfig contractConfig, out string outputStream)
    {
      Logger.Method(ComStarter.ssDebugLogOn);

      var systemDateTime = DateTime.Now;
      bool isCurrentDateTime;
      string exceptionMessage = null;

      DateTime? networkDateTime = null;
      string selectedServer = null;

      try
      {
        // Other exceptions from the query, such as a reply too short to index, reach the catch
        // below and produce an invalid result with the exception message in the XML.
        networkDateTime = GetNetworkDateTime(contractConfig, systemDateTime, out selectedServer);
        if (!networkDateTime.HasValue)
        {
          outputStream = new XDocument(
            new XElement("response",
              new XElement("status", "offline"),
              new XElement("NtpServer", selectedServer)
            )).Root.ToString();
          Logger.Result(ComStarter.ssDebugLogOn, "IsCurrent".AsParam((object)null), $"xml".AsParam(outputStream));
          return null;
        }
        var timeSpan = systemDateTime - networkDateTime.Value;
        // Example: local 12:00:00 and network 12:06:00 give a span of -360 s, RozdilSekund 360,
        // and 360 > 300 makes the clock not current.
        RozdilSekund = -timeSpan.TotalSeconds;
        isCurrentDateTime = Math.Abs(RozdilSekund) <= ToleranceSec;
      }
      catch(Exception ex) {
        Logger.Exception(ex);
        isCurrentDateTime = false;
        exceptionMessage = ex.Message;
      }

      outputStream = new XDocument(
                        new XElement("response",
                            new XElement("status", isCurrentDateTime ? "valid" : "invalid"),
                            new XElement("localDateTime", systemDateTime.ToString("O")),
                            new XElement("networkDateTime", networkDateTime == null || networkDateTime == DateTime.MinValue ? "nedostupný" : networkDateTime.Value.ToString("O")),
                            new XElement("rozdilSekund", Math.Abs(RozdilSekund)),
                            new XElement("toleranceSekund", ToleranceSec),
                             new XElement("ntpServer", selectedServer),
                             (exceptionMessage != null ? new XElement("exception", exceptionMessage) : null)
                          )).Root.ToString();

      Logger.Result(ComStarter.ssDebugLogOn, "IsCurrent".AsParam(isCurrentDateTime), $"xml".AsParam(outputStream));
      return isCurrentDateTime;
    }

    /// <summary>
    /// Builds the response from the shared static DiffTime, so it reflects the most recent
    /// comparison made by Check.
    /// </summary>
    public static string DateTimeOutOfRangeMessage()
      => new XDocument( new XElement("response", new XElement("exception", "DateTimeSynchronizationException"),
                      new XElement("message", 
                        DateTimeOutofRangeException
                            .Format(new DateTimeDifferenceFormater(), DiffTime, TimeSpan.FromSeconds(ToleranceSec)))
                    )).Root.ToString();
  }
}
