// Stand-in of the national eHealth REST API and of an NTP server for 012 bradelix (see EHealthApiServer).
// Start: mono EHealthApi.exe [httpPort] [ntpPort] [ntpOffsetSeconds] (positional; 12391, 12392 and 0 when left out)
using System;
using System.IO;
using System.Threading;

namespace EHealthApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12391;
            int ntpPort = args.Length > 1 ? int.Parse(args[1]) : 12392;
            double offset = args.Length > 2 ? double.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture) : 0;
            string codeLists = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "codelists.json");
            using (var api = new EHealthApiServer(port, codeLists))
            using (new NtpStandIn(ntpPort, offset))
            {
                api.Start();
                Console.WriteLine($"eHealth API stand-in on http://127.0.0.1:{port}/, NTP on udp 127.0.0.1:{ntpPort}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
