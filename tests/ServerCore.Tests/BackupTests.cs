using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Xunit;

namespace ServerCore.Tests
{
    [Collection("host")]
    public class BackupTests
    {
        private readonly ServerCoreHost host;

        public BackupTests(ServerCoreHost host)
        {
            this.host = host;
        }

        [Fact]
        public void AisBackup_of_one_AIS_runs_to_its_archive_and_the_manifest_lists_it()
        {
            var auth = host.Auth();
            var aisUrl = "http://127.0.0.1:1/backup-" + Guid.NewGuid().ToString("N");
            XmlElement manifest;
            var dbid = auth.AisSubscribe("AMICUS", aisUrl, "CERT", out manifest);
            try
            {
                XmlElement backupManifest;
                auth.AisBackupGetManifest(out backupManifest);
                Assert.Contains(dbid.ToString("N"), backupManifest.OuterXml);

                var job = Guid.NewGuid();
                auth.AisBackupInit(job, "G3AIS", dbid, "Backup", aisUrl);
                string progress = null;
                bool? done = null;
                for (int i = 0; i < 120 && done == null; i++)
                {
                    Thread.Sleep(500);
                    done = auth.AisBackupGetStatus(job, out progress, null, null);
                }
                Assert.True(done, progress);
                Assert.True(File.Exists(Path.Combine(host.Root, "data", "backup", job.ToString("N") + ".7z")));

                // An unknown job has no status; a function the server does not run is refused.
                Assert.False(auth.AisBackupGetStatus(Guid.NewGuid(), out progress, null, null));
                Assert.Throws<FaultException<ExceptionDetail>>(() => auth.AisBackupInit(Guid.NewGuid(), "G3AIS", dbid, "Clone", aisUrl));
            }
            finally
            {
                AuthTests.DropDatabase(dbid);
            }
        }

        [Fact]
        public void AisBackupCancel_stops_a_running_backup()
        {
            var auth = host.Auth();
            var aisUrl = "http://127.0.0.1:1/cancel-" + Guid.NewGuid().ToString("N");
            XmlElement manifest;
            var dbid = auth.AisSubscribe("AMICUS", aisUrl, "CERT", out manifest);
            try
            {
                AuthTests.Sql("ais" + dbid.ToString("N"), "CREATE TABLE big AS SELECT g AS id, md5(g::text) || md5((g * 7)::text) AS text FROM generate_series(1, 400000) g");
                var job = Guid.NewGuid();
                auth.AisBackupInit(job, "G3AIS", dbid, "Backup", aisUrl);
                string progress;
                do
                {
                    Thread.Sleep(20);
                    auth.AisBackupGetStatus(job, out progress, null, null);
                }
                while (!progress.Contains("pg_dump"));
                auth.AisBackupCancel(job);

                bool? done;
                while ((done = auth.AisBackupGetStatus(job, out progress, null, null)) == null)
                    Thread.Sleep(50);
                Assert.False(done.Value);
                Assert.False(File.Exists(Path.Combine(host.Root, "data", "backup", job.ToString("N") + ".7z")));
            }
            finally
            {
                AuthTests.DropDatabase(dbid);
            }
        }
    }
}
