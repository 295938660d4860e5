using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using valvivex.lib.Common;
using valvivex.update;
using Xunit;

namespace ServerCore.Tests
{
    /// <summary>
    /// Client updates from the application server: the client asks upgradelocal.php on the vendor
    /// server (stand-in, 127.0.0.1:12343 as the client names it), which hands it on to the server
    /// core's IUpgrade, which answers the update list it holds for the licence.
    /// </summary>
    [Collection("host")]
    public class ClientUpdatesFromServerTests
    {
        private const string PCDOKTOR = "{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}";
        private readonly ServerCoreHost host;

        public ClientUpdatesFromServerTests(ServerCoreHost host)
        {
            this.host = host;
        }

        [Fact]
        public void GetUpdatesFromApplicationServer_finds_the_package_of_the_servers_list()
        {
            // The update server stand-in with one client package of the licence.
            var folder = Path.Combine(host.Root, "clientupdates");
            var packages = Path.Combine(folder, "packages", "valvivex");
            Directory.CreateDirectory(packages);
            File.WriteAllText(Path.Combine(folder, "licences.txt"), "SN-CLIENT KEY-CLIENT " + PCDOKTOR + "\n");
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(packages, "client.mxx"))))
            {
                zip.SetComment("<summaryInfo><productCode>" + PCDOKTOR + "</productCode><installType>I</installType>" +
                    "<lastSaveDateString>20200101120000</lastSaveDateString><revision>{R1}</revision><productVersion>3.2.0.1</productVersion></summaryInfo>");
                zip.PutNextEntry(new ZipEntry("setup.msi"));
                zip.Write(new byte[16], 0, 16);
            }
            var updateUrl = "http://127.0.0.1:" + FreePort() + "/";
            // A new certificate for the port, which the stand-in makes and trusts (other programs share the user's store).
            var certificates = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener", "12343");
            File.Delete(certificates + ".cer");
            File.Delete(certificates + ".pvk");
            var vendor = VendorServer.Program.Start(12343, Path.Combine(host.Root, "vendor"), "http://127.0.0.1:12385");
            using (var updates = new UpdateServer.Server(folder, updateUrl))
            {
                updates.Start();
                // The list the server core holds for a started licence, as its mirroring keeps it.
                host.Auth().AisStart(Guid.NewGuid(), "SN-CLIENT", "KEY-CLIENT", new[] { PCDOKTOR });
                var available = Path.Combine(host.Root, "data", "updates", "available");
                Directory.CreateDirectory(available);
                File.WriteAllBytes(Path.Combine(available, "SN-CLIENT.xml"), WebPackages.rawWebRequest(updateUrl + "upgrade/upgrade.php", "SN-CLIENT", "KEY-CLIENT"));

                var found = new UpgradeTool.Hfx2InstallStruct();
                // The client program hands in its core service (assembly raldezo), which knows the
                // licence and its server; the share folder is switched off (App.config).
                ResolveEventHandler clientProgram = (s, e) => e.Name.StartsWith("raldezo,") ? typeof(raldezo.ClientServices.ClientService).Assembly : null;
                AppDomain.CurrentDomain.AssemblyResolve += clientProgram;
                try
                {
                    Assert.True(new UpgradeTool().GetUpdatesFromApplicationServer(PCDOKTOR, Path.Combine(folder, "deploy.xml"),
                        @"\\127.0.0.1\data\client\dialogup", null, "install.log", "", "", "1", "0", null, false, false, found));
                }
                finally
                {
                    AppDomain.CurrentDomain.AssemblyResolve -= clientProgram;
                    vendor.Stop();
                }
                Assert.Equal(1, found.Cnt);
                Assert.Equal(updateUrl + "packages/valvivex/client.mxx", found.Result["hotfixInfo"].GetAttribute("location"));
            }
        }

        private static int FreePort()
        {
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }
    }
}

namespace raldezo.ClientServices
{
    /// <summary>The client program's core service, as the program hands it in: the licence on the server core of the test.</summary>
    public class ClientService : ICoreService
    {
        public string ServerName => "127.0.0.1";
        public string ServerPort => "12343";
        public string Serial => "SN-CLIENT";
        public string Licence => "KEY-CLIENT";
        public string AisType => null;
        public string AisUrl => null;
        public string ValvivexServerUrl => null;
        public XmlElement Manifest => null;
        public Dictionary<string, int> Module => null;
        public string LsmClid => null;
        public void Init(string serverName, string serverPort) { }
        public void InitAis(string aisType, string aisUrl) { }
        public bool? ShowBackup(object owner, string targetFile, string backupType, Guid? dbid) => null;
        public bool? ShowRestore(object owner, string sourceFile, string restoreType, Guid? dbid) => null;
        public bool AisGetInfoByUrl(out XmlElement AisManifest, out string ServerName, out string ServerPort, out Guid AisDbId) => throw new NotSupportedException();
        public void Dispose() { }
    }
}
