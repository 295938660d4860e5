// Example of the host program's part for the clickbox library: the practice software on the desk
// creates ComStarter, hands it the core and token services it has, initialises it with its
// initialise document and calls the jobs, here printing what comes back. The server is the
// vendor-server stand-in (stubs/VendorServer) at server:port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using valvivex.clickbox;

namespace ClickboxExample
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var settings = args.Where(a => a.Contains('=')).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a[1]);
            var jobs = args.Where(a => !a.Contains('=')).ToList();
            string server = settings.TryGetValue("server", out var s) ? s : "127.0.0.1";
            string port = settings.TryGetValue("port", out var p) ? p : "12343";
            if (jobs.Count == 0)
            {
                Console.WriteLine("usage: ClickboxExample.exe [server=127.0.0.1] [port=12343] [ico=…] [email=…] job…");
                Console.WriteLine("jobs: " + string.Join(" ", Host.JobNames));
                return 2;
            }
            using (var host = new Host(server, port, settings))
            {
                int failed = 0;
                foreach (string job in jobs)
                {
                    Console.WriteLine("== " + job);
                    try
                    {
                        Console.WriteLine(host.Run(job));
                    }
                    catch (Exception e)
                    {
                        failed++;
                        Console.WriteLine("failed: " + e);
                    }
                }
                return failed;
            }
        }
    }
}
