using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using FirebirdSql.Data.FirebirdClient;

namespace Repository.Tests
{
    /// <summary>
    /// A throwaway Firebird server made by scripts/firebird-medicus.sh on a free port, with a patient,
    /// a user and two visits in its database.
    /// </summary>
    public class FirebirdFixture : IDisposable
    {
        public readonly string Dir;
        public readonly string AisUrl;
        public readonly int Port;
        private readonly int pid;

        public FirebirdFixture()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "scripts", "firebird-medicus.sh")))
                root = Path.GetDirectoryName(root);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Dir = Path.Combine(Path.GetTempPath(), "repository-tests-" + Guid.NewGuid().ToString("N"));

            var startInfo = new ProcessStartInfo("bash", string.Format("\"{0}\" \"{1}\" {2}", Path.Combine(root, "scripts", "firebird-medicus.sh"), Dir, port))
                { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(startInfo))
            {
                var output = process.StandardOutput.ReadToEnd().Trim().Split('\n');
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("firebird-medicus.sh failed");
                pid = int.Parse(output[output.Length - 1].Trim());
            }
            AisUrl = string.Format("127.0.0.1/{0}:{1}", port, Path.Combine(Dir, "medicus.fdb"));
            Sql("insert into KAR (IDPAC, PRIJMENI, JMENO, RODCIS) values (1, 'Novák', 'Jan', '8001011234')");
            Sql("insert into UZIVATEL (IDUZI, ZKRATKA) values (1, 'ADM')");
            Sql("insert into DEKURS (ID, IDPAC) values (10, 1)");
            Sql("insert into DEKURS (ID, IDPAC) values (11, 1)");
        }

        public object Sql(string sql, params object[] args)
        {
            var bld = new FbConnectionStringBuilder { DataSource = "127.0.0.1", Port = Port,
                Database = Path.Combine(Dir, "medicus.fdb"), UserID = "MEDISR", Password = "<FB_PASSWORD>", Pooling = false };
            using (var conn = new FbConnection(bld.ConnectionString))
            {
                conn.Open();
                using (var cmd = new FbCommand(sql, conn))
                {
                    for (int i = 0; i < args.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        public void Dispose()
        {
            FbConnection.ClearAllPools();
            Process.GetProcessById(pid).Kill();
            Directory.Delete(Dir, true);
        }
    }
}
