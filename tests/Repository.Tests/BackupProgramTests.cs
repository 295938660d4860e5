using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using ERepositoryMedicusPersistor;
using ERepositoryServer;
using ERepositoryServer.Persistence;
using Xunit;

namespace Repository.Tests
{
    /// <summary>
    /// ERepositoryBackup's command line, run as its Main, through the repository client stand-in onto the
    /// warehouse plug-in's Firebird database.
    /// </summary>
    public class BackupProgramTests : IClassFixture<FirebirdFixture>, IDisposable
    {
        private readonly FirebirdFixture fb;
        private readonly Persistor warehouse = new Persistor();
        private readonly Tenant tenant;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "repository-backup-" + Guid.NewGuid().ToString("N"));

        public BackupProgramTests(FirebirdFixture fb)
        {
            this.fb = fb;
            tenant = new Tenant("MEDICUS", fb.AisUrl);
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        private static int Main(out string output, params string[] args)
        {
            var console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                var main = typeof(ERepositoryBackup.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                return (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
                output = writer.ToString();
            }
        }

        private int Run(string operation, string path, params string[] more)
        {
            var args = new[] { "-AT", "MEDICUS", "-AU", fb.AisUrl, "-R", "eParafa", "-U", "joe", "-P", "pwd" }
                .Concat(operation.Split(' ')).Concat(more).Concat(new[] { path }).ToArray();
            var result = Main(out var output, args);
            Assert.True(result == 0, output);
            return result;
        }

        private FileIdentifier Add(string text)
        {
            var metadata = new FileNewMetadata { VisitID = "DEK-10", PatientID = "1", Creator = "ADM", FileExtension = "pdf" };
            return warehouse.AddFile(tenant, "eParafa", metadata, new MemoryStream(Encoding.UTF8.GetBytes(text)), null, null);
        }

        private static string Entry(string zip, FileIdentifier id)
        {
            using (var archive = ZipFile.OpenRead(zip))
            {
                var entry = archive.GetEntry("eParafa/" + id.FileID + ".pdf");
                return entry == null ? null : new StreamReader(entry.Open()).ReadToEnd();
            }
        }

        [Fact]
        public void FullBackup_HoldsEachDocument_RestoreBringsBackADeletedOne()
        {
            var kept = Add("kept");
            var lost = Add("lost");
            var zip = Path.Combine(dir, "full.zip");

            Run("-full", zip, "-L", Path.Combine(dir, "log", "full.log"));
            Assert.Equal("kept", Entry(zip, kept));
            Assert.Contains("Backed up eParafa/", File.ReadAllText(Path.Combine(dir, "log", "full.log")));
            warehouse.DeleteFile(tenant, lost, null, null);

            Run("-rest", zip);

            using (var content = warehouse.LoadFileContent(tenant, lost, null, null))
                Assert.Equal("lost", new StreamReader(content).ReadToEnd());
        }

        [Fact]
        public void FullBackup_WithOriginalPaths_NamesEntriesByTheirPaths()
        {
            var id = Add("by path");
            var path = warehouse.ListFileMetadata(tenant, new[] { id }, 0, null).Single().FilePath;
            var zip = Path.Combine(dir, "paths.zip");

            Run("-full -O", zip);

            using (var archive = ZipFile.OpenRead(zip))
                Assert.NotNull(archive.GetEntry("eParafa/" + path));
        }

        [Fact]
        public void DiffBackup_HoldsOnlyDocumentsModifiedSince()
        {
            var before = Add("before");
            Thread.Sleep(50);
            var since = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
            Thread.Sleep(50);
            var after = Add("after");
            var zip = Path.Combine(dir, "diff.zip");

            Run("-diff " + since, zip);

            Assert.Null(Entry(zip, before));
            Assert.Equal("after", Entry(zip, after));
        }

        [Fact]
        public void UpdateBackup_RereadsChangedDocuments_DropsDeletedOnes()
        {
            var changed = Add("v1");
            var same = Add("same");
            var deleted = Add("deleted");
            var zip = Path.Combine(dir, "upd.zip");
            Run("-full", zip);
            warehouse.UpdateFileContent(tenant, changed, new MemoryStream(Encoding.UTF8.GetBytes("v2")), null, null);
            warehouse.DeleteFile(tenant, deleted, null, null);
            var added = Add("added");

            Run("-upd", zip);

            Assert.Equal("v2", Entry(zip, changed));
            Assert.Equal("same", Entry(zip, same));
            Assert.Null(Entry(zip, deleted));
            Assert.Equal("added", Entry(zip, added));
        }

        [Fact]
        public void Restore_OfInvalidDocuments_PrintsEachError_RestoresNothing()
        {
            var id = Add("invalid");
            var zip = Path.Combine(dir, "bad.zip");
            Run("-full", zip);
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update))
            {
                var entry = archive.GetEntry("backup.xml");
                string manifest;
                using (var reader = new StreamReader(entry.Open()))
                    manifest = reader.ReadToEnd();
                entry.Delete();
                using (var writer = new StreamWriter(archive.CreateEntry("backup.xml").Open()))
                    writer.Write(manifest.Replace("<VisitID>DEK-10</VisitID>", "<VisitID>bad</VisitID>"));
            }
            warehouse.DeleteFile(tenant, id, null, null);

            Assert.NotEqual(0, Main(out var output, "-AT", "MEDICUS", "-AU", fb.AisUrl, "-WA", "-rest", zip));

            Assert.Contains("cannot be restored", output);
            Assert.Contains("Visit ID 'bad' has incorrect format.", output);
            Assert.Null(warehouse.LoadFileContent(tenant, id, null, null));
        }

        [Fact]
        public void ArgumentErrors_PrintTheMessageAndUsage_AndFail()
        {
            Assert.NotEqual(0, Main(out var output));
            Assert.Contains("Chybí parametry.", output);
            Assert.Contains("Použití:", output);

            Assert.NotEqual(0, Main(out output, "-AT", "MEDICUS", "-AU", fb.AisUrl, "-P", "x", "-WA", "-full", "a.zip"));
            Assert.Contains("Parametr -P je povolen jen s parametrem -U.", output);

            Assert.NotEqual(0, Main(out output, "-AT", "MEDICUS", "-AU", fb.AisUrl, "-WA", "-upd", "-O", "a.zip"));
            Assert.Contains("Parametr -O je povolen jen s parametrem -full nebo -diff.", output);
            Assert.DoesNotContain("Starter initialized", output);
        }
    }
}
