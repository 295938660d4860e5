using System;
using MSQL;
using Xunit;

namespace Msql.Tests
{
    /// <summary>
    /// The jobs on a .pg database: the schema "shop" of the database "medic" on the local server,
    /// at the port that the server config gives (here the throwaway cluster's).
    /// </summary>
    public class PostgresJobTests : IClassFixture<PostgresCluster>
    {
        private const string Db = "medic.shop.pg";
        private static readonly string[] Book = { "id", "title", "issued" };
        private readonly PostgresCluster cluster;

        public PostgresJobTests(PostgresCluster cluster)
        {
            this.cluster = cluster;
        }

        [Fact]
        public void RunsTheTableAndCursorJobsOnASchema()
        {
            using (var server = new SqlServer("/tmp", cluster)) {
                server.Mount(Db);
                server.CreateTable(Db, "book", "id int4 PRIMARY KEY, title varchar(40)");
                server.AlterTable(Db, "book", "ADD COLUMN issued date");
                Assert.Equal(Book, server.GetColumnNames(Db, "book"));

                server.Insert(Db, "book", Book, new object[] { "1", "one", "2024-05-01" });
                server.Set(Db, "book", Book, new object[] { 2, "two", null });
                server.Set(Db, "book", Book, new object[] { 2, "two again", new DateTime(2024, 6, 1) });
                server.Insert(Db, "book", Book, new object[] { 3, "three", null });
                server.Update(Db, "book", new[] { "id", "title" }, new object[] { 1, "one again" });

                var row = new object[] { 1, null, null };
                Assert.True(server.Get(Db, "book", Book, ref row));
                Assert.Equal(new object[] { 1, "one again", new DateTime(2024, 5, 1) }, row);
                Assert.True(server.Next(Db, "book", Book, ref row));
                Assert.Equal(new object[] { 2, "two again", new DateTime(2024, 6, 1) }, row);
                Assert.True(server.PrevFirst(Db, "book", Book, ref row));
                Assert.Equal(3, row[0]);
                Assert.True(server.Prev(Db, "book", Book, ref row));
                Assert.Equal(2, row[0]);
                Assert.True(server.NextFirst(Db, "book", Book, ref row));
                Assert.Equal(1, row[0]);

                var rows = server.NextV(Db, "book", new[] { "id", "title" }, new object[] { 1, null }, 5);
                Assert.Equal(new object[,] { { 2, "two again" }, { 3, "three" } }, rows);
                rows = server.Query(Db, "SELECT title FROM book WHERE issued IS NULL", new string[0], new object[0]);
                Assert.Equal(new object[,] { { "three" } }, rows);

                server.Delete(Db, "book", new[] { "id" }, new object[] { 1 });
                Assert.False(server.Exist(Db, "book", new[] { "id" }, new object[] { 1 }));
                server.DropTable(Db, "book");
                Assert.DoesNotContain("book", server.GetTableNames(Db));
            }
        }

        [Fact]
        public void StubMapsTwoPartNamesOntoTheDatabaseAndType()
        {
            using (var server = new SqlServer("/tmp", cluster)) {
                var stub = new Stub(server, "medic", "pg");
                SqliteJobTests.NetDo(stub, "ISqlServer.Mount", "shop.shelf");
                SqliteJobTests.NetDo(stub, "ISqlServer.CreateTable", "shop.shelf", "shelf", "id int4 PRIMARY KEY");
                SqliteJobTests.NetDo(stub, "ISqlServer.Insert", "shop.shelf", "shelf", new[] { "id" }, new object[] { 7 });

                Assert.Contains("shelf", (string[])SqliteJobTests.NetDo(stub, "ISqlServer.GetTableNames", "shop.shelf"));
                Assert.True(server.Exist(Db, "shelf", new[] { "id" }, new object[] { 7 }));
            }
        }
    }
}
