using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Npgsql;
using valvivex.lib;

namespace Msql.Tests
{
    /// <summary>
    /// A throwaway PostgreSQL cluster on a free port of 127.0.0.1 (run as the postgres user, which
    /// initdb needs), with the database "medic" and the schema and login "shop" that the moniker
    /// "medic.shop.pg" names. It is also the server config that hands the port to the code.
    /// </summary>
    public sealed class PostgresCluster : IValvivexServerConfig, IDisposable
    {
        private const string Bin = "/usr/lib/postgresql/15/bin/";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msqlpg" + Guid.NewGuid().ToString("N"));
        public readonly int Port;

        public PostgresCluster()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(dir);
            Run("chown", "postgres " + dir);
            Run("runuser", $"-u postgres -- {Bin}initdb -D {dir}/data -A trust -U postgres -E UTF8 --no-sync");
            Run("runuser", $"-u postgres -- {Bin}pg_ctl -D {dir}/data -l {dir}/log -w -o \"-p {Port} -k {dir} -c listen_addresses=127.0.0.1\" start");
            Execute("postgres", "CREATE ROLE shop LOGIN PASSWORD 'shop'", "CREATE DATABASE medic");
            Execute("medic", "CREATE SCHEMA shop AUTHORIZATION shop");
        }

        public void Execute(string database, params string[] commands)
        {
            using (var con = new NpgsqlConnection($"Host=127.0.0.1;Port={Port};Username=postgres;Database={database}")) {
                con.Open();
                foreach (var text in commands) {
                    using (var cmd = new NpgsqlCommand(text, con)) {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public string ResolvePostgressPort() { return Port.ToString(); }

        public string ResolveValvivexServerRootDir() { return null; }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Run("runuser", $"-u postgres -- {Bin}pg_ctl -D {dir}/data -m immediate -w stop");
            Directory.Delete(dir, true);
        }

        private static void Run(string file, string arguments)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info)) {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) {
                    throw new InvalidOperationException(file + " " + arguments + ": " + output);
                }
            }
        }
    }
}
