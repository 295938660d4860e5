using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace ServerCore.Tests
{
    [Collection("host")]
    public class G2Tests
    {
        private readonly ServerCoreHost host;

        public G2Tests(ServerCoreHost host)
        {
            this.host = host;
        }

        [Fact]
        public void G2Invoke_passes_the_call_to_the_AIS_back_end()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var aisUrl = string.Format("http://127.0.0.1:{0}/g2/", port);
            using (var backEnd = new HttpListener())
            {
                // The AIS back end: answers each function with what it was sent.
                backEnd.Prefixes.Add(aisUrl);
                backEnd.Start();
                var served = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var context = backEnd.GetContext();
                        string body;
                        using (var reader = new StreamReader(context.Request.InputStream))
                            body = reader.ReadToEnd();
                        var answer = Encoding.UTF8.GetBytes("{\"func\":\"" + context.Request.Url.Segments[2] + "\",\"input\":" + body + "}");
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                        context.Response.Close();
                    }
                });

                XmlElement manifest;
                var dbid = host.Auth().AisSubscribe("AMICUS", aisUrl, "CERT", out manifest);
                try
                {
                    var byId = ServerCoreHost.Http(ServerCoreHost.G2Url + "/G2Invoke",
                        "{\"dbid\":\"" + dbid + "\",\"func\":\"patients\",\"input\":{\"id\":7}}");
                    Assert.Equal(HttpStatusCode.OK, byId.Item1);
                    Assert.StartsWith("{\"func\":\"patients\",\"input\":{", byId.Item2);
                    Assert.Contains("\"id\": 7", byId.Item2);

                    var byUrl = ServerCoreHost.Http(ServerCoreHost.G2Url + "/G2Invoke/" + dbid.ToString("N"),
                        "{\"aistype\":\"AMICUS\",\"aisurl\":\"" + aisUrl + "\",\"func\":\"doctors\",\"input\":{}}");
                    Assert.Equal(HttpStatusCode.OK, byUrl.Item1);
                    Assert.StartsWith("{\"func\":\"doctors\"", byUrl.Item2);
                    Assert.True(served.Wait(5000));

                    // An AIS that is not registered gets no call and an error answer.
                    var unknown = ServerCoreHost.Http(ServerCoreHost.G2Url + "/G2Invoke",
                        "{\"dbid\":\"" + Guid.NewGuid() + "\",\"func\":\"patients\",\"input\":{}}");
                    Assert.NotEqual(HttpStatusCode.OK, unknown.Item1);
                }
                finally
                {
                    AuthTests.DropDatabase(dbid);
                }
            }
        }

        [Fact]
        public void UpgradePostgresStatus_tells_whether_the_cluster_needs_migration()
        {
            var status = ServerCoreHost.Http(ServerCoreHost.G2Url + "/UpgradePostgresStatus", "", "text/xml");
            Assert.Equal(HttpStatusCode.OK, status.Item1);
            Assert.Contains("isMigrationNeeded=\"false\"", status.Item2);

            // A 9.x data folder needs the migration; asking for it queues the job.
            var pgsql = Path.Combine(host.Root, "data", "pgsql");
            Directory.CreateDirectory(pgsql);
            File.WriteAllText(Path.Combine(pgsql, "PG_VERSION"), "9.6\n");
            try
            {
                Assert.Contains("isMigrationNeeded=\"true\"", ServerCoreHost.Http(ServerCoreHost.G2Url + "/UpgradePostgresStatus", "", "text/xml").Item2);
            }
            finally
            {
                Directory.Delete(pgsql, true);
            }
            Assert.Equal("<result/>", ServerCoreHost.Http(ServerCoreHost.G2Url + "/UpgradePostgres", "", "text/xml").Item2);
        }

        [Fact]
        public void IsServiceRegistered_is_false_for_a_service_that_is_not_installed()
        {
            Assert.False(new PostgresSchemaUpgrade.Services.ServiceWrapper("valvivex.notinstalled").IsServiceRegistered());
        }
    }
}
