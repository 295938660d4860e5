using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using serverupdates;
using Xunit;
using static Updates.Tests.Packages;

namespace Updates.Tests
{
    /// <summary>Server package installs as the server core runs them (Auth.InstallServerUpdate, CleanInstallLogs, GetServerUpdates).</summary>
    public class ServerPackageTests
    {
        /// <summary>A server installed (for the msi.dll stand-in) in a new folder with its deploy.xml.</summary>
        internal static string InstallServer()
        {
            string root = TempDir();
            InstallProducts(CGMSERVER, root);
            File.WriteAllText(Path.Combine(root, "deploy.xml"), string.Format(
                "<deploy><product productCode=\"{0}\"><s td=\"\" ls=\"20200101120000\" rv=\"{{OLD}}\" pc=\"{0}\" hn=\"\" pv=\"1.2\" id=\"1.1.2020\" it=\"10:00:00\"><c/></s></product></deploy>", CGMSERVER));
            return root;
        }

        private static XmlElement Package(string revision)
        {
            var doc = new XmlDocument();
            doc.LoadXml(string.Format("<updateInfo><hotfixInfo productCode=\"{0}\" revision=\"{{{1}}}\" description=\"s\" location=\"https://srv:12343/package/s.valvivex.mxx\"/></updateInfo>", CGMSERVER, revision));
            return doc.DocumentElement;
        }

        [Fact]
        public void InstallRunsSetupOnceThenAnswersByItsLogAndReport()
        {
            string root = InstallServer();
            // setup.exe is the Windows installer: here a script that writes the log and report it is given.
            string setup = Path.Combine(root, "setup.exe");
            File.WriteAllText(setup, "#!/bin/sh\nwhile [ $# -gt 0 ]; do case \"$1\" in -l) log=\"$2\"; shift;; -z) rep=\"$2\"; shift;; -y) loc=\"$2\"; shift;; esac; shift; done\n" +
                "printf 'Installing %s\\r\\n=== Verbose logging stopped ===\\r\\n' \"$loc\" | iconv -f UTF-8 -t UTF-16LE > \"$log\"\nprintf '0\\r\\nOK\\r\\n' > \"$rep\"\n");
            Process.Start("chmod", "+x \"" + setup + "\"").WaitForExit();
            string logs = Path.Combine(root, "data", "web", "logs");

            XmlElement started = ServerPackageUpgrade.installServerUpdate(Package("NEW1"));

            Assert.Equal("CanRun", started.GetAttribute("installInfo"));
            Assert.EndsWith(":12343/logs/NEW1.log", started.GetAttribute("installLogUrl"));
            Assert.EndsWith(":12343/logs/reports/NEW1.txt", started.GetAttribute("reportFileUrl"));
            string report = Path.Combine(logs, "reports", "NEW1.txt");
            for (int i = 0; i < 50 && !File.Exists(report); i++) Thread.Sleep(100);
            Assert.Contains("https://srv:12343/package/s.valvivex.mxx", File.ReadAllText(Path.Combine(logs, "NEW1.log"), Encoding.Unicode));

            Assert.Equal("AlreadyInstalled", ServerPackageUpgrade.installServerUpdate(Package("NEW1")).GetAttribute("installInfo"));
            Assert.Equal("OtherInstallationPending", ServerPackageUpgrade.installServerUpdate(Package("NEW2")).GetAttribute("installInfo"));
            Assert.Equal("AlreadyInstalled", ServerPackageUpgrade.installServerUpdate(Package("OLD")).GetAttribute("installInfo"));

            ServerPackageUpgrade.Clean();

            Assert.Empty(Directory.GetFiles(logs, "*.log"));
            Assert.Empty(Directory.GetFiles(Path.Combine(logs, "reports")));
        }
    }
}
