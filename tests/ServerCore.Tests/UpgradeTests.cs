using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Xunit;

namespace ServerCore.Tests
{
    [Collection("host")]
    public class UpgradeTests
    {
        private readonly ServerCoreHost host;

        public UpgradeTests(ServerCoreHost host)
        {
            this.host = host;
        }

        [Fact]
        public void GetUpdates_answers_the_update_list_of_a_started_AIS_from_the_update_server()
        {
            // The update server stand-in on a free port, which the update address the code names
            // reaches as the proxy; loopback calls go direct.
            var folder = Path.Combine(host.Root, "updateserver");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "licences.txt"), "SN-START KEY-START {8FE2C676-72E8-4024-9066-710FE32112E8}\n");
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port, true);
            using (var server = new UpdateServer.Server(folder, "http://127.0.0.1:" + port + "/"))
            {
                server.Start();
                Assert.Equal(HttpStatusCode.Unauthorized, ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/upgrade.php", null).Item1);
                // A serial that no AIS started with gets an error.
                Assert.NotEqual(HttpStatusCode.OK, ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/upgrade.php", null, basicUser: "SN-START").Item1);

                host.Auth().AisStart(Guid.NewGuid(), "SN-START", "KEY-START", new[] { "{8FE2C676-72E8-4024-9066-710FE32112E8}" });
                var updates = ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/upgrade.php", null, basicUser: "SN-START");
                Assert.Equal(HttpStatusCode.OK, updates.Item1);
                Assert.Contains("hotfixInfoCollection", updates.Item2);
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void GetLocalUpdates_and_GetServerUpdates_answer_the_downloaded_list()
        {
            host.Auth().AisStart(Guid.NewGuid(), "SN-LOCAL", "KEY-LOCAL", new string[0]);
            var available = Path.Combine(host.Root, "data", "updates", "available");
            Directory.CreateDirectory(available);
            Directory.CreateDirectory(Path.Combine(host.Root, "data", "web", "package", "client"));
            File.WriteAllText(Path.Combine(available, "SN-LOCAL.xml"), "<hotfixInfoCollection><local/></hotfixInfoCollection>");

            var local = ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/upgradelocal.php", null, basicUser: "SN-LOCAL");
            Assert.Equal(HttpStatusCode.OK, local.Item1);
            Assert.Contains("<local", local.Item2);

            // text/xml, as the client (RemoteServerUrl) sends it.
            var server = ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/GetServerUpdates", "<serverUpdates serial=\"SN-LOCAL\"/>", "text/xml");
            Assert.Equal(HttpStatusCode.OK, server.Item1);
            Assert.Contains("ServerPartUpdates", server.Item2);
            // A body the endpoint cannot read gets a 500; the service answers on.
            Assert.Equal(HttpStatusCode.InternalServerError, ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/GetServerUpdates", "x", "text/plain").Item1);
            // A serial that reaches out of the folder of the lists is refused.
            Assert.Equal(HttpStatusCode.InternalServerError,
                ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/GetServerUpdates", "<serverUpdates serial=\"../../x\"/>", "application/xml").Item1);
        }

        [Fact]
        public void CleanInstallLogs_removes_the_install_logs()
        {
            var logs = Path.Combine(host.Root, "data", "web", "logs");
            Directory.CreateDirectory(Path.Combine(logs, "reports"));
            var log = Path.Combine(logs, "setup.log");
            File.WriteAllText(log, "installed");
            Assert.Equal(HttpStatusCode.OK, ServerCoreHost.Http(ServerCoreHost.UpgradeUrl + "/CleanInstallLogs", "<CleanInstallLogs/>", "application/xml").Item1);
            Assert.False(File.Exists(log));
        }
    }
}
