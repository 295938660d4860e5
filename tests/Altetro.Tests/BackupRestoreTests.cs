using System.IO;
using altetro;
using Xunit;
using static altetro.OperationConfig;

namespace Altetro.Tests
{
    public class BackupRestoreTests : IClassFixture<PostgresFixture>
    {
        private readonly PostgresFixture pg;

        public BackupRestoreTests(PostgresFixture pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void FullBackup_ThenRestore_BringsBackEveryDatabase()
        {
            pg.CreateAis("ais" + ArchiverRun.Ais1.ToString("N"), "http://127.0.0.1:1/g2/1", "Novak");
            pg.CreateAis("ais" + ArchiverRun.Ais2.ToString("N"), "http://127.0.0.1:1/g2/2", "Svoboda");
            var archive = Path.Combine(pg.Root, "full.7z");
            string progress;

            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.Full), out progress), progress);
            Assert.True(File.Exists(archive));
            Assert.False(Directory.Exists(Path.Combine(pg.Root, "temp", "full")));
            var manifest = new ManifestDocument(archive);
            Assert.Equal(new[] { "ais" + ArchiverRun.Ais1.ToString("N"), "ais" + ArchiverRun.Ais2.ToString("N") }, manifest.DbNames);

            // changed data and a second database registering AIS 2's address
            pg.Sql("ais" + ArchiverRun.Ais1.ToString("N"), "UPDATE pacient SET jmeno = 'ZMENA'");
            pg.CreateAis("ais33333333333333333333333333333333", "http://127.0.0.1:1/g2/2", "X");

            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Restore, BackupType.Full), out progress), progress);
            Assert.Equal("Novak", pg.Sql("ais" + ArchiverRun.Ais1.ToString("N"), "SELECT jmeno FROM pacient"));
            Assert.Equal(0L, pg.Sql("postgres", "SELECT count(*) FROM pg_database WHERE datname = @p0", "ais33333333333333333333333333333333"));
            Assert.Contains("<aisUrl>http://127.0.0.1:1/g2/2</aisUrl>", (string)pg.Sql("postgres",
                "SELECT shobj_description(oid, 'pg_database') FROM pg_database WHERE datname = @p0", "ais" + ArchiverRun.Ais2.ToString("N")));
        }

        [Fact]
        public void Backup_RefusesExistingArchiveWithoutOverwrite()
        {
            var archive = Path.Combine(pg.Root, "exists.7z");
            File.WriteAllText(archive, "x");
            var config = new OperationConfig(archive, pg, BackupType.Full, null, BasicFunctionType.Backup, null, false, false, null);
            string progress;

            Assert.False(ArchiverRun.Run(config, out progress));
            Assert.Contains("/o", progress);
            Assert.Equal("x", File.ReadAllText(archive));
        }
    }

    public class RestoreSourceArchiveTests : IClassFixture<PostgresFixture>
    {
        private readonly PostgresFixture pg;

        public RestoreSourceArchiveTests(PostgresFixture pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void DeleteSourceArchive_KeepsTheArchiveWhenTheRestoreFails_AndDeletesItAfterSuccess()
        {
            var ais = "ais" + ArchiverRun.Ais1.ToString("N");
            pg.CreateAis(ais, "http://127.0.0.1:1/g2/1", "Novak");
            pg.Sql("postgres", "CREATE ROLE lekar");
            pg.Sql(ais, "ALTER TABLE pacient OWNER TO lekar");
            var archive = Path.Combine(pg.Root, "source.7z");
            string progress;
            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.Full), out progress), progress);

            // the owner role is missing, so pg_restore fails and the restore rolls back
            pg.Sql(ais, "ALTER TABLE pacient OWNER TO valvivex");
            pg.Sql("postgres", "DROP ROLE lekar");
            var restore = new OperationConfig(archive, pg, BackupType.Full, null, BasicFunctionType.Restore, true, false, true, null);
            Assert.False(ArchiverRun.Run(restore, out progress));
            Assert.True(File.Exists(archive));

            pg.Sql("postgres", "CREATE ROLE lekar");
            Assert.True(ArchiverRun.Run(restore, out progress), progress);
            Assert.False(File.Exists(archive));
            Assert.Equal("Novak", pg.Sql(ais, "SELECT jmeno FROM pacient"));
        }

        [Fact]
        public void FailedRestore_KeepsTheDatabasesItHadNotReachedYet()
        {
            var failing = "ais44444444444444444444444444444444";
            var later = "ais55555555555555555555555555555555";
            pg.CreateAis(failing, "http://127.0.0.1:1/g2/4", "Dvorak");
            pg.CreateAis(later, "http://127.0.0.1:1/g2/5", "Cerny");
            pg.Sql("postgres", "CREATE ROLE sestra");
            pg.Sql(failing, "ALTER TABLE pacient OWNER TO sestra");
            var archive = Path.Combine(pg.Root, "twodbs.7z");
            string progress;
            Assert.True(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.Full), out progress), progress);

            // the first database's owner role is missing, so its pg_restore fails before the second one is reached
            pg.Sql(failing, "ALTER TABLE pacient OWNER TO valvivex");
            pg.Sql("postgres", "DROP ROLE sestra");
            Assert.False(ArchiverRun.Run(ArchiverRun.Config(pg, archive, BasicFunctionType.Restore, BackupType.Full), out progress));

            Assert.Equal("Dvorak", pg.Sql(failing, "SELECT jmeno FROM pacient"));
            Assert.Equal("Cerny", pg.Sql(later, "SELECT jmeno FROM pacient"));
        }
    }
}
