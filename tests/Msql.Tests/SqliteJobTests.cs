using System;
using System.IO;
using MSQL;
using valvivex.lib;
using Xunit;

namespace Msql.Tests
{
    /// <summary>
    /// The jobs on a .db3 SQLite database, through the ISqlServer that ValvivexContainer creates.
    /// "doc_line" is a child of "doc" by its name: its key (id, line) extends doc's key (id).
    /// </summary>
    public class SqliteJobTests : IDisposable
    {
        private const string Db = "t.db3";
        private static readonly string[] Line = { "id", "line", "text" };
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msql" + Guid.NewGuid().ToString("N"));
        private readonly ISqlServer server;

        public SqliteJobTests()
        {
            Directory.CreateDirectory(dir);
            server = new ValvivexContainer().Resolve<ISqlServer>(new { baseDir = dir });
            server.CreateDatabase(Db, null);
            server.Mount(Db);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(dir, true);
        }

        private void CreateDocTables()
        {
            server.CreateTable(Db, "doc", "id INTEGER PRIMARY KEY, title TEXT");
            server.CreateTable(Db, "doc_line", "id INTEGER, line INTEGER, text TEXT, PRIMARY KEY (id, line)");
            foreach (var row in new[] { new object[] { 1, 1, "a" }, new object[] { 1, 2, "b" }, new object[] { 1, 3, "c" }, new object[] { 2, 1, "d" } }) {
                server.Set(Db, "doc_line", Line, row);
            }
        }

        [Fact]
        public void CreatesAltersAndDropsTablesAndTheDatabase()
        {
            Assert.Equal(0L, server.GetUserVersion(Db));
            server.CreateTable(Db, "doc", "id INTEGER PRIMARY KEY, title TEXT");
            server.AlterTable(Db, "doc", "ADD COLUMN note TEXT");
            Assert.Equal(new[] { "id", "title", "note" }, server.GetColumnNames(Db, "doc"));
            Assert.Equal(new[] { "doc" }, server.GetTableNames(Db));

            server.DropTable(Db, "doc");
            Assert.Empty(server.GetTableNames(Db));
            server.Unmount(Db);
            server.DropDatabase(Db);
            Assert.False(File.Exists(Path.Combine(dir, Db)));
        }

        [Fact]
        public void CreatesADatabaseWithOrWithoutTheJournalSetting()
        {
            server.CreateDatabase("plain.db3", "<parameters/>");
            server.CreateDatabase("nojournal.db3", "<parameters disableJournal=\"true\"/>");
            Assert.True(File.Exists(Path.Combine(dir, "plain.db3")));
            Assert.True(File.Exists(Path.Combine(dir, "nojournal.db3")));
        }

        [Fact]
        public void InsertsUpdatesSetsAndDeletesRows()
        {
            server.CreateTable(Db, "doc", "id INTEGER PRIMARY KEY, title TEXT");
            string[] cols = { "id", "title" };
            server.Insert(Db, "doc", cols, new object[] { "1", "first" });
            server.Update(Db, "doc", cols, new object[] { 1, "changed" });
            server.Set(Db, "doc", cols, new object[] { 2, "new" });
            server.Set(Db, "doc", cols, new object[] { 2, "set again" });

            var row = new object[] { 1, null };
            Assert.True(server.Get(Db, "doc", cols, ref row));
            Assert.Equal("changed", row[1]);
            row = new object[] { 2, null };
            Assert.True(server.Get(Db, "doc", cols, ref row));
            Assert.Equal("set again", row[1]);

            server.Delete(Db, "doc", new[] { "id" }, new object[] { 1 });
            Assert.False(server.Exist(Db, "doc", new[] { "id" }, new object[] { 1 }));
            Assert.True(server.Exist(Db, "doc", new[] { "id" }, new object[] { 2 }));
        }

        [Fact]
        public void WalksTheCursorsWithinTheParentKey()
        {
            CreateDocTables();

            var row = new object[] { 1, null, null };
            Assert.True(server.NextFirst(Db, "doc_line", Line, ref row));
            Assert.Equal(new object[] { 1, 1L, "a" }, row);
            Assert.True(server.Next(Db, "doc_line", Line, ref row));
            Assert.Equal(new object[] { 1, 2L, "b" }, row);
            Assert.True(server.Prev(Db, "doc_line", Line, ref row));
            Assert.Equal(1L, row[1]);
            Assert.False(server.Prev(Db, "doc_line", Line, ref row));
            Assert.True(server.PrevFirst(Db, "doc_line", Line, ref row));
            Assert.Equal(new object[] { 1, 3L, "c" }, row);
            Assert.False(server.Next(Db, "doc_line", Line, ref row));

            var rows = server.NextVFirst(Db, "doc_line", Line, new object[] { 1, null, null }, 2);
            Assert.Equal(new object[,] { { 1, 1L, "a" }, { 1, 2L, "b" } }, rows);
            rows = server.NextV(Db, "doc_line", Line, new object[] { 1, 2, null }, 10);
            Assert.Equal(new object[,] { { 1, 3L, "c" } }, rows);
            rows = server.PrevVFirst(Db, "doc_line", Line, new object[] { 1, null, null }, 2);
            Assert.Equal(new object[,] { { 1, 3L, "c" }, { 1, 2L, "b" } }, rows);
            rows = server.PrevV(Db, "doc_line", Line, new object[] { 1, 2, null }, 10);
            Assert.Equal(new object[,] { { 1, 1L, "a" } }, rows);

            rows = server.Query(Db, "SELECT count(*), max(text) FROM doc_line WHERE id=@id", new[] { "@id:Int64" }, new object[] { "1" });
            Assert.Equal(new object[,] { { 3L, "c" } }, rows);
        }

        [Fact]
        public void SetKeepsParentKeysAndDeleteTakesTheChildRows()
        {
            CreateDocTables();
            Assert.True(server.Exist(Db, "doc", new[] { "id" }, new object[] { 2 }));

            server.Delete(Db, "doc", new[] { "id" }, new object[] { 1 });
            Assert.False(server.ExistAny(Db, "doc_line", new[] { "id" }, new object[] { 1 }));
            Assert.True(server.ExistAny(Db, "doc_line", new[] { "id" }, new object[] { 2 }));

            server.DeleteAll(Db, "doc_line", new[] { "id" }, new object[] { 2 });
            Assert.False(server.ExistAny(Db, "doc_line", new[] { "id" }, new object[] { 2 }));
        }

        [Fact]
        public void EnforceConstraintsAddsTheMissingParentKeys()
        {
            server.CreateTable(Db, "doc", "id INTEGER PRIMARY KEY, title TEXT");
            server.CreateTable(Db, "doc_line", "id INTEGER, line INTEGER, text TEXT, PRIMARY KEY (id, line)");
            server.Insert(Db, "doc_line", Line, new object[] { 5, 1, "x" });
            Assert.False(server.Exist(Db, "doc", new[] { "id" }, new object[] { 5 }));

            server.EnforceConstraints(Db, "doc_line");
            Assert.True(server.Exist(Db, "doc", new[] { "id" }, new object[] { 5 }));
        }

        [Fact]
        public void StubDispatchesTheRemoteCallsByName()
        {
            var stub = new Stub(server);
            Assert.Null(NetDo(stub, "ISqlServer.CreateTable", Db, "doc", "id INTEGER PRIMARY KEY, title TEXT"));
            NetDo(stub, "ISqlServer.Insert", Db, "doc", new[] { "id", "title" }, new object[] { 1, "one" });
            NetDo(stub, "ISqlServer.InsertRaw", Db, "doc", new[] { "id", "title" }, new object[] { 2L, "two" });

            var args = Args("ISqlServer.Get", Db, "doc", new[] { "id", "title" }, new object[] { 2, null });
            Assert.Equal(true, Call(stub, args));
            Assert.Equal(new object[] { 2, "two" }, args[4]);
            Assert.Equal(new object[,] { { 1L, "one" }, { 2L, "two" } }, NetDo(stub, "ISqlServer.NextVFirst", Db, "doc", new[] { "id", "title" }, new object[] { null, null }, 5L));
            Assert.Equal(0L, NetDo(stub, "ISqlServer.GetUserVersion", Db));
            Assert.Throws<ArgumentException>(() => NetDo(stub, "ISqlServer.Unknown", Db));
        }

        [Fact]
        public void RefusesWhatIsNotMountedOrNotADatabase()
        {
            Assert.Throws<ArgumentException>(() => server.GetUserVersion("other.db3"));
            Assert.ThrowsAny<System.Data.Common.DbException>(() => server.Mount("other.db3"));
            Assert.Throws<ArgumentException>(() => server.Mount("other.txt"));
            Assert.Throws<ArgumentException>(() => server.CreateDatabase("medic.shop.pg", null));

            server.CreateTable(Db, "doc", "id INTEGER PRIMARY KEY, title TEXT");
            Assert.Throws<ArgumentException>(() => server.Update(Db, "doc", new[] { "id", "pages" }, new object[] { 1, 2 }));
            var row = new object[] { "one", null };
            Assert.Throws<ArgumentException>(() => server.Get(Db, "doc", new[] { "id", "title" }, ref row));
        }

        [Fact]
        public void CountsMountsAndDropsOnlyTheLastOne()
        {
            server.DropDatabase(Db);
            Assert.True(File.Exists(Path.Combine(dir, Db)));
            Assert.Equal(0L, server.GetUserVersion(Db));

            server.Mount(Db);
            server.Unmount(Db);
            Assert.Equal(0L, server.GetUserVersion(Db));
            server.Unmount(Db);
            Assert.Throws<ArgumentException>(() => server.GetUserVersion(Db));
        }

        internal static object[] Args(params object[] given)
        {
            var args = new object[16];
            given.CopyTo(args, 0);
            return args;
        }

        internal static object NetDo(Stub stub, params object[] given)
        {
            return Call(stub, Args(given));
        }

        internal static object Call(Stub stub, object[] a)
        {
            return stub.NetDo(null, ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8], ref a[9], ref a[10], ref a[11], ref a[12], ref a[13], ref a[14], ref a[15]);
        }
    }
}
