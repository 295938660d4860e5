using System.Linq;
using System.Net;
using System.Net.Sockets;
using ixberen;
using valvivex.lib;
using valvivex.servercore;
using Xunit;

namespace Altetro.Tests
{
    public class AisSubscribersTests : IClassFixture<PostgresFixture>
    {
        private readonly PostgresFixture pg;

        public AisSubscribersTests(PostgresFixture pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void AisList_ReadsDescribedAisDatabasesOnly()
        {
            pg.CreateAis("ais0123456789abcdef0123456789abcdef", "http://127.0.0.1:1/g2/a/", "A");
            pg.Sql("postgres", "CREATE DATABASE aisnotaguid");
            pg.Sql("postgres", "CREATE DATABASE ais00000000000000000000000000000009");

            var list = AisSubscribers.GetAisList(pg).ToList();

            Assert.DoesNotContain(list, a => a.DbName == "aisnotaguid" || a.DbName == "ais00000000000000000000000000000009");
            var ais = Assert.Single(list, a => a.DbName == "ais0123456789abcdef0123456789abcdef");
            Assert.Equal("MEDICUS", ais.AisType);
            Assert.Equal(new System.Guid("0123456789abcdef0123456789abcdef"), ais.Dbid);
            var found = new AisSubscribers().GetDatabaseAisInfoByAisTypeAndUrl(pg, "medicus", " http://127.0.0.1:1/g2/a");
            Assert.Equal(ais.DbName, found.DbName);
            Assert.Null(new AisSubscribers().GetDatabaseAisInfoByAisTypeAndUrl(pg, "PCDOKTOR", "http://127.0.0.1:1/g2/a"));
            using (var container = new ValvivexContainer())
                Assert.Contains(container.Resolve<IDatabaseClusterManager>().GetDatabaseAisInfos(pg), a => a.DbName == ais.DbName);
        }

        [Fact]
        public void G2Invoke_GoesThroughToTheAisBackEndAtItsAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            pg.CreateAis("aisfedcba9876543210fedcba9876543210", string.Format("http://127.0.0.1:{0}/g2/b", port), "B");

            using (new G2Backend.Backend(string.Format("http://127.0.0.1:{0}/", port)))
            using (var factory = new ValvivexContainer().Resolve<IG2ConnectorIndependentFactory>())
            {
                var ais = new AisSubscribers().GetDatabaseAisInfoByDbId(pg, new System.Guid("fedcba9876543210fedcba9876543210"));
                using (var g2 = factory.Create(ais))
                {
                    g2.Invoke("put", "{\"key\":\"k1\",\"value\":{\"a\":1}}");
                    Assert.Contains("\"a\": 1", g2.Invoke("get", "{\"key\":\"k1\"}"));
                    Assert.Throws<WebException>(() => g2.Invoke("get", "{\"key\":\"k2\"}"));
                }

                using (var g2 = new G2ConnectorFactory(false).Create(ais))
                    Assert.Contains("not found", g2.Invoke("get", "{\"key\":\"k2\"}"));
            }
        }
    }
}
