using System.Linq;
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

            var ais = Assert.Single(list);
            Assert.Equal("ais0123456789abcdef0123456789abcdef", ais.DbName);
            Assert.Equal("MEDICUS", ais.AisType);
            Assert.Equal(new System.Guid("0123456789abcdef0123456789abcdef"), ais.Dbid);
            var found = new AisSubscribers().GetDatabaseAisInfoByAisTypeAndUrl(pg, "medicus", " http://127.0.0.1:1/g2/a");
            Assert.Equal(ais.DbName, found.DbName);
            Assert.Null(new AisSubscribers().GetDatabaseAisInfoByAisTypeAndUrl(pg, "PCDOKTOR", "http://127.0.0.1:1/g2/a"));
        }
    }
}
