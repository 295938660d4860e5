using System;
using System.Configuration;
using System.IO;
using System.Net;
using valvivex.isin;
using Xunit;

namespace Isin.Tests
{
    /// <summary>
    /// The registry stand-in on the isinUrl port and one ComStarter initialised and logged in as the
    /// host does it, shared by the tests of the collection.
    /// </summary>
    public sealed class IsinFixture : IDisposable
    {
        public const string User =
            "<user><serverid>1</serverid><pcz>000</pcz><pracovnikNrzpCislo>123456789</pracovnikNrzpCislo>" +
            "<pracovnikJmeno>Jana</pracovnikJmeno><pracovnikPrijmeni>Dvořáková</pracovnikPrijmeni><timeout>20</timeout></user>";

        public IsinApi.Registry Registry { get; }
        public ComStarter Starter { get; }
        readonly HttpListener _server;
        readonly HttpListener _vendorServer;

        public IsinFixture()
        {
            var url = new Uri(ConfigurationManager.AppSettings["isinUrl"]);
            Registry = IsinApi.Registry.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry.json"));
            _server = IsinApi.Program.Start(Registry, url.Port);
            var vendorPort = ConfigurationManager.AppSettings["vendorServerPort"];
            // The vendor server's certificate for the port, made and trusted as its setup-cert.sh does
            // (the test host may run the assembly from elsewhere than the script).
            var certificates = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            if (!File.Exists(Path.Combine(certificates, vendorPort + ".cer")))
                using (var setup = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh",
                           $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup-cert.sh")}\" {vendorPort}") { UseShellExecute = false }))
                    setup.WaitForExit();
            _vendorServer = VendorServer.Program.Start(int.Parse(vendorPort), Path.Combine(Path.GetTempPath(), "isin-vendor-data"), "http://127.0.0.1:12385");
            // No desktop in the tests: errors come back to the caller instead of a message box.
            valvivex.isin.logger.Logger.ShowErrorRequested = false;
            Starter = new ComStarter();
            Starter.Init("<initializeDoc><AisDbid>6f1c1a52-3a55-4c3a-9f55-2b2d3f4e5a61</AisDbid><NetType>LAN</NetType>" +
                         $"<ServerName>127.0.0.1</ServerName><ServerPort>{vendorPort}</ServerPort>" +
                         "<aisDb><aisType>AMB</aisType><aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>");
            Starter.Login("12");
        }

        public void Dispose()
        {
            Starter.Dispose();
            _server.Close();
            _vendorServer.Close();
        }
    }

    [CollectionDefinition("isin")]
    public class IsinCollection : ICollectionFixture<IsinFixture> { }
}
