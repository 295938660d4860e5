using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ERepositoryMedicusPersistor;
using ERepositoryServer;
using Npgsql;
using Xunit;

namespace Repository.Tests
{
    /// <summary>The warehouse's tenants: the MEDICUS databases of the server core's AIS registry that it can open.</summary>
    public class TenantTests : IClassFixture<FirebirdFixture>
    {
        private readonly FirebirdFixture fb;

        public TenantTests(FirebirdFixture fb)
        {
            this.fb = fb;
        }

        [Fact]
        public void GetTenants_ListsTheReachableMedicusDatabases()
        {
            using (var registry = new AisRegistry())
            {
                registry.CreateAis("MEDICUS", "firebird://" + fb.AisUrl);
                registry.CreateAis("MEDICUS", "firebird://127.0.0.1/1:/nowhere/medicus.fdb");

                var tenants = new Persistor().GetTenants(null);

                Assert.DoesNotContain(tenants, T => T.AisUrl.Contains("/NOWHERE/"));
                var tenant = Assert.Single(tenants, T => T.AisUrl == fb.AisUrl.ToUpperInvariant());
                Assert.Equal("MEDICUS", tenant.AisType);
                Assert.NotNull(new Persistor().ListFileMetadata(tenant, new MetadataFilter(), 0, null));
            }
        }

        /// <summary>
        /// The server core's PostgreSQL on 127.0.0.1:12379 (the port the code names): the one running there,
        /// else a throwaway cluster made by scripts/postgres.sh. Its AIS databases are dropped after.
        /// </summary>
        private class AisRegistry : IDisposable
        {
            private readonly string connectionString = "Server=127.0.0.1;Port=12379;Database=postgres;User ID=valvivex;Password="
                + new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword() + ";Pooling=False";
            private readonly List<string> databases = new List<string>();
            private readonly string dataDir;

            public AisRegistry()
            {
                try
                {
                    Sql("SELECT 1");
                }
                catch (Exception e) when (e is NpgsqlException || e is System.Net.Sockets.SocketException)
                {
                    dataDir = Path.Combine(Path.GetTempPath(), "repository-pg-" + Guid.NewGuid().ToString("N"));
                    Script("start");
                }
            }

            public void CreateAis(string aisType, string aisUrl)
            {
                var name = "ais" + Guid.NewGuid().ToString("N");
                Sql("CREATE DATABASE " + name);
                databases.Add(name);
                Sql(string.Format("COMMENT ON DATABASE {0} IS '<aisDb><aisType>{1}</aisType><aisUrl>{2}</aisUrl></aisDb>'", name, aisType, aisUrl));
            }

            public void Dispose()
            {
                foreach (var name in databases)
                    Sql("DROP DATABASE " + name);
                if (dataDir != null)
                {
                    Script("stop");
                    Directory.Delete(dataDir, true);
                }
            }

            private void Sql(string sql)
            {
                using (var conn = new NpgsqlConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new NpgsqlCommand(sql, conn))
                        cmd.ExecuteNonQuery();
                }
            }

            private void Script(string command)
            {
                var root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "scripts", "postgres.sh")))
                    root = Path.GetDirectoryName(root);
                var startInfo = new ProcessStartInfo("bash", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(root, "scripts", "postgres.sh"), command, dataDir)) { UseShellExecute = false };
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException("postgres.sh " + command + " failed");
                }
            }
        }
    }
}
