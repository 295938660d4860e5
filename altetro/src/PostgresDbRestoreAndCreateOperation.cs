/*
 * Restores one database from a pg_restore directory-format dump into a database that does not yet
 * exist. Init creates the empty target through Npgsql. Execute runs pg_restore.exe into it and
 * then updates the restored G2 server location. Rollback drops the database again, and Commit has
 * nothing to do. The target name is held lower-cased, so the quoted CREATE and DROP and the
 * pg_restore argument all name the same database.
 */
namespace altetro
{
    using System;
    using System.Data.Common;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Npgsql;
    using PostgresSchemaUpgrade.Services;

    public class PostgresDbRestoreAndCreateOperation : IOperation
    {
        private string backupDir;

        private string connectionString;

        private DirectoryHelper directoryHelper;

        private string g2ServerUrl;

        private XmlDocument manifestDoc;

        private string pgPort;

        private string targetDatabaseName;

        private TraceSource trace;

        /// <summary>
        /// dbName picks the dump subfolder under the temporary root. A blank or whitespace
        /// targetDatabaseName falls back to dbName, so a restore under the original name needs no
        /// separate target.
        /// </summary>
        public PostgresDbRestoreAndCreateOperation(TraceSource trace, IPostgresDbBackupConfig oa, string dbName, string g2ServerUrl, string targetDatabaseName, XmlDocument manifestDoc)
        {
            this.trace = trace;
            string backupDirectory = Path.Combine(oa.TemporaryBackupRootDir, dbName);
            if (backupDirectory == null)
            {
                throw new ArgumentNullException("Adresář pro zálohu nemá nastavenu hodnotu.", "backupDir");
            }

            string cgmserverRootDir = oa.ResolveValvivexServerRootDir();
            if (cgmserverRootDir == null)
            {
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");
            }

            string port = oa.ResolvePostgressPort();
            if (port == null)
            {
                throw new ArgumentNullException("Nepodařilo se přečíst tcp port serveru postgres.", "pgPort");
            }

            // The connection goes to the local "postgres" maintenance database rather than the
            // target, because DROP DATABASE cannot run while connected to the database being
            // dropped.
            this.connectionString = string.Format(
                    "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
                    "valvivex",
                    new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(),
                    oa.ResolvePostgressPort());
            this.directoryHelper = new DirectoryHelper(cgmserverRootDir);
            this.pgPort = port;
            this.backupDir = backupDirectory;
            this.g2ServerUrl = g2ServerUrl;
            if (string.IsNullOrWhiteSpace(targetDatabaseName))
            {
                // Example: dbName "Clinic_A" with no target gives "clinic_a". Init then creates
                // "clinic_a" as a quoted identifier, and pg_restore receives the same lower-case
                // text.
                this.targetDatabaseName = dbName.ToLowerInvariant();
            }
            else
            {
                this.targetDatabaseName = targetDatabaseName.ToLowerInvariant();
            }

            this.manifestDoc = manifestDoc;
        }

        public void Commit()
        {
        }

        public void Execute(CancellationToken cancellationToken)
        {
            var process = new Process();
            ProcessStartInfo startInfo = process.StartInfo;
            startInfo.FileName = this.directoryHelper.GetPostgresBinPath("pg_restore.exe");
            // The password goes through PGPASSWORD together with --no-password, so pg_restore
            // never waits at a prompt. With --exit-on-error, the first failing item ends the run
            // with a nonzero code.
            startInfo.EnvironmentVariables["PGPASSWORD"] = new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword();
            // The name is passed to pg_restore unquoted; it is held lower-cased, matching the
            // database Init creates. The later --dbname overrides the earlier -d postgres.
            startInfo.Arguments = string.Format(
                                          "--exit-on-error --format=directory --host=127.0.0.1 --port={0} --verbose --username=valvivex --no-password -d postgres --dbname={2} \"{1}\"",
                                          this.pgPort,
                                          this.backupDir,
                                          this.targetDatabaseName);
            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = this.directoryHelper.GetTempDir();
            // Both streams are redirected and read asynchronously below, which keeps a full pipe
            // buffer from stalling the child. Each line is traced with an |OUT| or |ERR| prefix.
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.StandardErrorEncoding = Encoding.Default;
            startInfo.StandardOutputEncoding = Encoding.Default;
            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.FileName);
            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.WorkingDirectory);
            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.Arguments);
            process.ErrorDataReceived += (
                sender,
                e) => { this.trace.TraceEvent(TraceEventType.Information, 0, "|ERR|" + e.Data); };

            process.OutputDataReceived += (
                sender,
                e) => { this.trace.TraceEvent(TraceEventType.Information, 0, "|OUT|" + e.Data); };

            Trace.WriteLine(
                string.Format(
                    "Performing {0}|{1}|{2}",
                    this.GetType().Name,
                    process.StartInfo.FileName,
                    process.StartInfo.Arguments));
            // A failed start throws at once. A nonzero exit code after the wait throws too,
            // leaving the created database in place for Rollback to drop.
            if (!process.Start())
            {
                throw new InvalidOperationException("Selhalo spuštění pg_restore.");
            }

            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            // No timeout is set, and the cancellation token is not consulted, so this blocks until
            // pg_restore ends.
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new InvalidOperationException(string.Format("Selhal pg_restore. ExitCode:{0}", process.ExitCode));
            }

            this.trace.TraceEvent(TraceEventType.Information, 0, "+UpdateG2ServerLocationInManifest");
            // When the archive supplied a manifest document, the location is written using the
            // connection and that document. Otherwise, the older path uses the G2 server URL given
            // at construction and a fresh server config.
            if (this.manifestDoc != null)
            {
                RestoreHelper.UpdateG2ServerLocationInManifest(
                    this.trace,
                    this.connectionString,
                    this.targetDatabaseName,
                    this.manifestDoc);
            }
            else
            {
                RestoreHelper.UpdateG2ServerLocationInManifestDeprecated(
                    this.trace,
                    this.targetDatabaseName,
                    this.g2ServerUrl,
                    new ixberen.ValvivexServerConfig2());
            }

            this.trace.TraceEvent(TraceEventType.Information, 0, "-UpdateG2ServerLocationInManifest");
        }

        public void Init(CancellationToken cancellationToken)
        {
            using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
            {
                npgsqlConnection.Open();
                using (NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    // If the database already exists, ExecuteNonQuery throws and Init fails before
                    // pg_restore ever runs.
                    var commandText = string.Format("CREATE DATABASE {0}", QuoteIdentifier(this.targetDatabaseName));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndCreateOperation.Constructor|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }
            }
        }

        public void Rollback()
        {
            // The drop has no IF EXISTS, so it throws if Init never created the database or if a
            // session is still connected to it.
            using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
            {
                npgsqlConnection.Open();
                using (NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    var commandText = string.Format("DROP DATABASE {0}", QuoteIdentifier(this.targetDatabaseName));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndCreateOperation.RollBack|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }
            }
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteElementString("cgmserverRootDir", this.directoryHelper.GetCgmserverRootDir());
            w.WriteElementString("pgPort", this.pgPort);
            w.WriteElementString("backupDir", this.backupDir);
            w.WriteElementString("g2ServerUrl", this.g2ServerUrl);
        }

        /// <summary>
        /// Lower-cases the name, doubles any embedded double quote and wraps the result in double
        /// quotes. Example: ab"C becomes "ab""c". A null name gives "", an empty identifier that
        /// PostgreSQL rejects.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }
    }
}
