using System.IO;
using System.Threading;
using altetro;
using Xunit;
using static altetro.OperationConfig;

namespace Altetro.Tests
{
    public class ProgressCancelTests : IClassFixture<PostgresFixture>
    {
        private readonly PostgresFixture pg;

        public ProgressCancelTests(PostgresFixture pg)
        {
            this.pg = pg;
        }

        [Fact]
        public void Progress_IsPagedByLine_AndCancelRollsTheBackupBack()
        {
            var ais = "ais" + ArchiverRun.Ais1.ToString("N");
            pg.CreateAis(ais, "http://127.0.0.1:1/g2/1", "Novak");
            pg.Sql(ais, "CREATE TABLE velka AS SELECT g AS id, md5(g::text) || md5((g * 7)::text) AS text FROM generate_series(1, 400000) g");
            var archive = Path.Combine(pg.Root, "cancelled.7z");

            string progress;
            using (var archiver = new ValvivexArchiver(ArchiverRun.Config(pg, archive, BasicFunctionType.Backup, BackupType.Full)))
            {
                do
                {
                    Thread.Sleep(20);
                    archiver.GetBackupStatus(out progress, null, null);
                }
                while (!progress.Contains("pg_dump"));
                archiver.CancelBackup();

                bool? result;
                while (!(result = archiver.GetBackupStatus(out progress, null, null)).HasValue)
                    Thread.Sleep(50);
                Assert.False(result.Value);

                var lines = progress.Replace("\r", string.Empty).TrimEnd('\n').Split('\n');
                string page;
                archiver.GetBackupStatus(out page, 2, 1);
                Assert.Equal(lines[1] + "\n" + lines[2] + "\n", page.Replace("\r", string.Empty));
                archiver.GetBackupStatus(out page, null, lines.Length + 5);
                Assert.Equal(string.Empty, page);
            }

            Assert.Contains("Execute #8", progress);
            Assert.False(File.Exists(archive));
            Assert.False(File.Exists(archive + ".part"));
            Assert.False(Directory.Exists(Path.Combine(pg.Root, "temp", "cancelled")));
        }
    }
}
