using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Npgsql;
using valvivex.lib;

namespace Altetro.Tests
{
    /// <summary>
    /// A throwaway cluster made by scripts/postgres.sh on a free port, a server root folder with
    /// data/core and data/clickbox/config, and a config that points the code at both.
    /// </summary>
    public class PostgresFixture : IDisposable, IValvivexServerConfig2
    {
        public readonly string Root;
        public readonly string Port;
        private readonly string dataDir;
        private readonly string script;

        public PostgresFixture()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "scripts", "postgres.sh")))
                dir = Path.GetDirectoryName(dir);
            script = Path.Combine(dir, "scripts", "postgres.sh");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();

            var tmp = Path.Combine(Path.GetTempPath(), "altetro-tests-" + Guid.NewGuid().ToString("N"));
            dataDir = Path.Combine(tmp, "pg");
            Root = Path.Combine(tmp, "server");
            Directory.CreateDirectory(Path.Combine(Root, "data", "core"));
            Directory.CreateDirectory(Path.Combine(Root, "data", "clickbox", "config"));
            File.WriteAllText(Path.Combine(Root, "data", "core", "server.cfg"), "core");
            Directory.CreateDirectory(tmp);
            Run("start");
        }

        public string ConnectionString(string database)
        {
            return string.Format("Server=127.0.0.1;Port={0};Database={1};User ID=valvivex;Password={2};Pooling=False", Port, database, GetPostgresSuperUserPassword());
        }

        /// <summary>Runs sql with the values as parameters @p0, @p1, ….</summary>
        public object Sql(string database, string sql, params object[] values)
        {
            using (var conn = new NpgsqlConnection(ConnectionString(database)))
            {
                conn.Open();
                using (var cmd = new NpgsqlCommand(sql, conn))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, values[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// An AIS database with its description and a small table.
        /// </summary>
        public void CreateAis(string dbName, string aisUrl, string name)
        {
            Sql("postgres", "CREATE DATABASE " + dbName);
            Sql("postgres", (string)Sql("postgres", "SELECT format('COMMENT ON DATABASE %I IS %L', @p0, @p1)", dbName,
                "<aisDb><aisType>MEDICUS</aisType><aisUrl>" + aisUrl + "</aisUrl><certificate/></aisDb>"));
            Sql(dbName, "CREATE TABLE pacient(id int primary key, jmeno text)");
            Sql(dbName, "INSERT INTO pacient VALUES (1, @p0)", name);
        }

        public void Dispose()
        {
            Run("stop");
            Directory.Delete(Path.GetDirectoryName(dataDir), true);
        }

        private void Run(string command)
        {
            var startInfo = new ProcessStartInfo("bash", string.Format("\"{0}\" {1} \"{2}\"", script, command, dataDir)) { UseShellExecute = false };
            startInfo.EnvironmentVariables["PG_PORT"] = Port;
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("postgres.sh " + command + " failed");
            }
        }

        public string ResolveValvivexServerRootDir() { return Root; }
        public string ResolvePostgressPort() { return Port; }
        public string GetPostgresSuperUserName() { return "valvivex"; }
        public string GetPostgresSuperUserPassword() { return new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(); }
    }
}
