using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Threading;
using System.Xml;
using altetro;
using Xunit;
using static altetro.OperationConfig;

namespace Altetro.Tests
{
    public class OneDatabaseTests : IClassFixture<PostgresFixture>
    {
        private readonly PostgresFixture pg;
        private readonly string ais1 = "ais" + ArchiverRun.Ais1.ToString("N");

        public OneDatabaseTests(PostgresFixture pg)
        {
            this.pg = pg;
            if ((long)pg.Sql("postgres", "SELECT count(*) FROM pg_database WHERE datname LIKE 'ais%'") == 0)
            {
                pg.CreateAis(ais1, "http://127.0.0.1:1/g2/1", "Novak");
                pg.CreateAis("ais" + ArchiverRun.Ais2.ToString("N"), "http://127.0.0.1:1/g2/2", "Svoboda");
            }
        }

        private string BackupAis1(string name)
        {
            var archive = Path.Combine(pg.Root, name);
            string progress;
            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.G3AIS, ArchiverRun.Ais1, "http://127.0.0.1:1/g2/1"), out progress), progress);
            return archive;
        }

        [Fact]
        public void OneDatabaseBackup_ManifestPrintNamesOnlyIt()
        {
            var archive = BackupAis1("one.7z");
            var printed = new StringWriter();
            var listener = new TextWriterTraceListener(printed);
            Trace.Listeners.Add(listener);
            try
            {
                ValvivexArchiver.Exec(new TraceSource("test"), CancellationToken.None, ArchiverRun.Config(pg, archive, BasicFunctionType.Manifest, BackupType.None));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            var doc = new XmlDocument();
            doc.LoadXml(printed.ToString().Substring(printed.ToString().IndexOf("<manifest")).Trim());
            Assert.Equal("G3AIS", doc.DocumentElement.GetAttribute("backupType"));
            var aisDb = Assert.Single(doc.SelectNodes("/manifest/aisDbs/aisDb").Cast<XmlElement>());
            Assert.Equal(ArchiverRun.Ais1.ToString("N"), aisDb.GetAttribute("dbid"));
        }

        [Fact]
        public void OneDatabaseBackup_FailsWhenPgDumpCannotDumpIt()
        {
            var ais2 = "ais" + ArchiverRun.Ais2.ToString("N");
            var archive = Path.Combine(pg.Root, "notdumped.7z");
            string progress;
            pg.Sql("postgres", "ALTER DATABASE " + ais2 + " ALLOW_CONNECTIONS false");
            try
            {
                Assert.False(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.G3AIS, ArchiverRun.Ais2, "http://127.0.0.1:1/g2/2"), out progress), progress);
            }
            finally
            {
                pg.Sql("postgres", "ALTER DATABASE " + ais2 + " ALLOW_CONNECTIONS true");
            }
            Assert.False(File.Exists(archive));
        }

        [Fact]
        public void Clone_CreatesCopyUnderNewDbidWithTheGivenAddress()
        {
            var archive = BackupAis1("forclone.7z");
            string progress;

            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Clone, BackupType.RestoreDbidOnly, ArchiverRun.Ais1, "http://127.0.0.1:1/g2/klon"), out progress), progress);

            var clone = (string)pg.Sql("postgres", "SELECT datname FROM pg_database WHERE shobj_description(oid, 'pg_database') LIKE '%/g2/klon<%'");
            Assert.NotEqual(ais1, clone);
            Assert.Equal("Novak", pg.Sql(clone, "SELECT jmeno FROM pacient"));
            Assert.Contains("/g2/1<", (string)pg.Sql("postgres", "SELECT shobj_description(oid, 'pg_database') FROM pg_database WHERE datname = @p0", ais1));
        }

        [Fact]
        public void Restore_StartsTheServicesAgainOnlyAfterTheDatabasesAreRestored()
        {
            var archive = BackupAis1("forrestore.7z");
            string progress;

            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Restore, BackupType.G3AIS, ArchiverRun.Ais1, "http://127.0.0.1:1/g2/1"), out progress), progress);

            Assert.Equal(1, progress.Split(new[] { "+StartServices" }, System.StringSplitOptions.None).Length - 1);
            Assert.True(progress.IndexOf("+StartServices") > progress.IndexOf("Execute #4"), progress);
            Assert.Equal("Novak", pg.Sql(ais1, "SELECT jmeno FROM pacient"));
        }

        [Fact]
        public void PlanPreview_ListsOneDumpPerDatabaseAndTheArchiver()
        {
            var plan = new XmlDocument();
            plan.LoadXml(ValvivexArchiver.Prepare(new TraceSource("test"), CancellationToken.None,
                ArchiverRun.Config(pg, Path.Combine(pg.Root, "plan.7z"), BasicFunctionType.Backup, BackupType.G3AIS, ArchiverRun.Ais1)));

            Assert.Equal(new[] { "TempBackupDirectoryFiller", "ArchiverOperation" },
                plan.SelectNodes("/root/op/@type").Cast<XmlAttribute>().Select(a => a.Value));
            Assert.Equal(new[] { ais1, "postgres" },
                plan.SelectNodes("//sop[@type='PostgresDbBackupOperation']/dbName").Cast<XmlElement>().Select(e => e.InnerText));
            Assert.False(File.Exists(Path.Combine(pg.Root, "plan.7z")));
        }
    }
}
