// Example of the host's part for 009 MSQL (msqlsrvo): it asks ValvivexContainer for MSQL.SqlServer as the
// practice software does and, on each database it is given, mounts it, creates the table "item", inserts
// one row per title, reads them (get, next, prev, query), updates, deletes, sets and checks rows, makes one
// remote call by name through Stub.NetDo as the host's remoting does, and drops the table.
// A .db3 database is a file in the temporary folder (made when missing); "[db.]schema.pg" is a schema of
// the local PostgreSQL (127.0.0.1:12379, scripts/postgres.sh) whose owner role has the schema's name as
// its name and password, as the server core makes them.
//   MsqlExample.exe MONIKER... -- TITLE...
using System;
using System.IO;
using System.Linq;
using MSQL;
using valvivex.lib;

namespace MsqlExample
{
    public static class Program
    {
        private const string Table = "item";
        private static readonly string[] Cols = { "id", "title" };

        public static int Main(string[] args)
        {
            int split = Array.IndexOf(args, "--");
            if (split < 1 || split == args.Length - 1)
            {
                Console.Error.WriteLine("usage: MsqlExample.exe MONIKER... -- TITLE...   (MONIKER: name.db3 or [db.]schema.pg)");
                return 2;
            }
            string baseDir = Path.GetTempPath();
            using (var server = new ValvivexContainer().Resolve<ISqlServer>(new { baseDir }))
            {
                for (int m = 0; m < split; m++)
                {
                    try
                    {
                        Run(server, baseDir, args[m], args.Skip(split + 1).ToArray());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(args[m] + ": error: " + ex.Message);
                    }
                }
            }
            return 0;
        }

        private static void Run(ISqlServer server, string baseDir, string db, string[] titles)
        {
            if (db.EndsWith(".db3", StringComparison.OrdinalIgnoreCase) && !File.Exists(Path.Combine(baseDir, db)))
                server.CreateDatabase(db, null);
            server.Mount(db);
            Console.WriteLine(db + ": mounted");
            if (Array.IndexOf(server.GetTableNames(db), Table) >= 0)
                server.DropTable(db, Table);
            server.CreateTable(db, Table, "id integer PRIMARY KEY, title varchar(40)");
            for (int i = 0; i < titles.Length; i++)
                server.Insert(db, Table, Cols, new object[] { i + 1, titles[i] });

            var row = new object[] { 1, null };
            Console.WriteLine("  get 1: " + server.Get(db, Table, Cols, ref row) + " " + string.Join(" ", row));
            while (server.Next(db, Table, Cols, ref row))
                Console.WriteLine("  next: " + string.Join(" ", row));
            Console.WriteLine("  prev: " + server.Prev(db, Table, Cols, ref row) + " " + string.Join(" ", row));
            var rows = server.Query(db, "SELECT count(*) FROM item WHERE title <> @t", new[] { "@t" }, new object[] { titles[0] });
            Console.WriteLine("  query, titles other than the first: " + rows[0, 0]);

            server.Update(db, Table, Cols, new object[] { 1, titles[0] + " (updated)" });
            server.Set(db, Table, Cols, new object[] { titles.Length + 1, "set by key" });
            server.Delete(db, Table, new[] { "id" }, new object[] { 2 });
            Console.WriteLine("  after update/set/delete: exist 2 " + server.Exist(db, Table, new[] { "id" }, new object[] { 2 })
                + ", exist " + (titles.Length + 1) + " " + server.Exist(db, Table, new[] { "id" }, new object[] { titles.Length + 1 }));

            var a = new object[16];
            new object[] { "ISqlServer.NextVFirst", db, Table, Cols, new object[] { null, null }, 10L }.CopyTo(a, 0);
            var all = (object[,])new Stub(server).NetDo(null, ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7],
                ref a[8], ref a[9], ref a[10], ref a[11], ref a[12], ref a[13], ref a[14], ref a[15]);
            for (int i = 0; i < all.GetLength(0); i++)
                Console.WriteLine("  NetDo ISqlServer.NextVFirst: " + all[i, 0] + " " + all[i, 1]);

            server.DropTable(db, Table);
            server.Unmount(db);
            Console.WriteLine("  table dropped, database unmounted");
        }
    }
}
