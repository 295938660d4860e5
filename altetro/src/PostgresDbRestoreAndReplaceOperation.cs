/*
 * Replaces an existing database with a pg_restore directory dump while keeping the old data until
 * the run ends. Init drops any stale rollback database. Execute ends other sessions, renames the
 * live database to a generated rollback name, creates an empty one under the original name and
 * runs pg_restore into it. Commit then drops the rollback copy. Rollback, only once the rename has
 * happened, drops the new database and renames the copy back. The renamed flag is the state that
 * Execute hands to Rollback.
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

    public class PostgresDbRestoreAndReplaceOperation : IOperation
    {
        private string backupDir;

        private string connectionString;

        private DirectoryHelper directoryHelper;

        private string g2ServerUrl;

        private XmlDocument manifestDoc;

        private string pgPort;

        /// <summary>
        /// Set right after the rename succeeds. Rollback reads it to tell whether a rollback copy
        /// exists to swap back.
        /// </summary>
        private bool renamed;

        /// <summary>
        /// Holds the old database between Execute and Commit or Rollback. A fresh Guid is generated
        /// per instance, so separate instances do not reuse a name.
        /// </summary>
        private string rollbackDatabase;

        private string targetDatabaseName;

        private TraceSource trace;

        public PostgresDbRestoreAndReplaceOperation(TraceSource trace, IPostgresDbBackupConfig oa, string dbName, string g2ServerUrl, string targetDatabaseName, XmlDocument manifestDoc)
        {
            this.trace = trace;
            this.g2ServerUrl = g2ServerUrl;
            // As in the other Postgres steps, this targets the "postgres" database, so the target
            // can be renamed, created and dropped without this session being connected to it.
            this.connectionString = string.Format(
                    "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2",
                    "valvivex",
                    new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(),
                    oa.ResolvePostgressPort());
            // The dump is read from the folder named dbName. Unlike the create step, a missing
            // targetDatabaseName does not fall back to dbName here.
            this.backupDir = Path.Combine(oa.TemporaryBackupRootDir, dbName);
            if (this.backupDir == null)
            {
                throw new ArgumentNullException("Adresář pro zálohu nemá nastavenu hodnotu.", "backupDir");
            }

            string cgmserverRootDir = oa.ResolveValvivexServerRootDir();
            if (cgmserverRootDir == null)
            {
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");
            }

            this.directoryHelper = new DirectoryHelper(cgmserverRootDir);
            this.pgPort = oa.ResolvePostgressPort();
            if (this.pgPort == null)
            {
                throw new ArgumentNullException("Nepodařilo se přečíst tcp port serveru postgres.", "pgPort");
            }

            // May stay null. QuoteIdentifier turns null into "", and TerminateConnections passes
            // it as DBNull.
            this.targetDatabaseName = targetDatabaseName?.ToLowerInvariant();
            // Example: target "Clinic" gives "xClinic_" followed by 32 lower-case hex digits,
            // since format "N" drops the hyphens. QuoteIdentifier later folds this to "xclinic_…".
            this.rollbackDatabase = "x"
                                    + targetDatabaseName
                                    + "_"
                                    + Guid.NewGuid().ToString("N").ToLowerInvariant();

            this.manifestDoc = manifestDoc;
        }

        /// <summary>
        /// After this drop the old data is gone. Without IF EXISTS, committing an instance whose
        /// Execute never reached the rename throws.
        /// </summary>
        public void Commit()
        {
            using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
            {
                npgsqlConnection.Open();
                using (NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    var commandText = string.Format("DROP DATABASE {0}", QuoteIdentifier(this.rollbackDatabase));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Commit|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }
            }
        }

        public void Execute(CancellationToken cancellationToken)
        {
            using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
            {
                npgsqlConnection.Open();
                // Other sessions on the target are ended first, because PostgreSQL refuses to
                // rename a database that others are connected to. The same call is repeated before
                // the CREATE.
                this.TerminateConnections(npgsqlConnection);
                using (var npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    // If the rename fails, renamed stays false and Rollback leaves everything
                    // untouched.
                    var commandText = string.Format("ALTER DATABASE {0} RENAME TO {1}", QuoteIdentifier(this.targetDatabaseName), QuoteIdentifier(this.rollbackDatabase));
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Execute|{0}", commandText);
                    npgsqlCommand.CommandText = commandText;
                    npgsqlCommand.ExecuteNonQuery();
                }

                // Set before the CREATE, so a failure in CREATE, pg_restore or the location update
                // still lets Rollback bring the old database back.
                this.renamed = true;
                this.TerminateConnections(npgsqlConnection);
                using (var npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    var commandText = string.Format("CREATE DATABASE {0}", QuoteIdentifier(this.targetDatabaseName));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Execute|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }
            }

            this.trace.TraceEvent(TraceEventType.Information, 0,  "Performing {0}",this.GetType().Name);
            var process = new Process();
            ProcessStartInfo startInfo = process.StartInfo;
            startInfo.FileName = this.directoryHelper.GetPostgresBinPath("pg_restore.exe");
            // This is the same pg_restore call as in the create step: the password comes from
            // PGPASSWORD with --no-password, and --exit-on-error turns the first failing item into
            // a nonzero exit.
            startInfo.EnvironmentVariables["PGPASSWORD"] = new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword();
            startInfo.Arguments = string.Format(
                                          "--exit-on-error --format=directory --host=127.0.0.1 --port={0} --verbose --username=valvivex --no-password -d postgres --dbname={2} \"{1}\"",
                                          this.pgPort,
                                          this.backupDir,
                                          this.targetDatabaseName);
            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = this.directoryHelper.GetTempDir();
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
            process.Start();
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            // The wait has no timeout and ignores the token. A nonzero exit throws with renamed
            // already true, so Rollback will swap the old data back.
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new InvalidOperationException(string.Format("Selhal pg_restore. ExitCode:{0}", process.ExitCode));
            }

            this.trace.TraceEvent(TraceEventType.Information, 0, "+UpdateG2ServerLocationInManifest");
            // The location comes from the archived manifest when one was supplied; otherwise it
            // comes from the URL given at construction.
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
                this.TerminateConnections(npgsqlConnection);
                using (NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    // IF EXISTS keeps the usual case, where no database of that name exists, from
                    // being an error. The TerminateConnections call before this ends sessions on
                    // the target database itself, not on the rollback one.
                    var commandText = string.Format("DROP DATABASE IF EXISTS {0}", QuoteIdentifier(this.rollbackDatabase));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Constructor|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }
            }
        }

        public void Rollback()
        {
            // Until Execute has renamed the live database away, the target name still holds it and
            // there is nothing to undo.
            if (!this.renamed)
            {
                return;
            }

            using (var npgsqlConnection = new NpgsqlConnection(this.connectionString))
            {
                npgsqlConnection.Open();
                using (NpgsqlCommand npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    // IF EXISTS covers a failure before the CREATE succeeded, when nothing holds
                    // the target name yet.
                    var commandText = string.Format("DROP DATABASE IF EXISTS {0}", QuoteIdentifier(this.targetDatabaseName));
                    npgsqlCommand.CommandText = commandText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Rollback|{0}", commandText);
                    npgsqlCommand.ExecuteNonQuery();
                }

                using (var npgsqlCommand = npgsqlConnection.CreateCommand())
                {
                    // Execute got as far as renaming, so the rollback database holds the old data.
                    var commandText = string.Format("ALTER DATABASE {0} RENAME TO {1}", QuoteIdentifier(this.rollbackDatabase), QuoteIdentifier(this.targetDatabaseName));
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Rollback|{0}", commandText);
                    npgsqlCommand.CommandText = commandText;
                    npgsqlCommand.ExecuteNonQuery();
                }
            }
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteElementString("connectionString", this.connectionString);
            w.WriteElementString("dbName", this.targetDatabaseName);
            w.WriteElementString("cgmserverRootDir", this.directoryHelper.GetCgmserverRootDir());
            w.WriteElementString("backupDir", this.backupDir);
            w.WriteElementString("pgPort", this.pgPort);
            w.WriteElementString("g2ServerUrl", this.g2ServerUrl);
        }

        /// <summary>
        /// Uses the same quoting as in the create step. Example: ab"C becomes "ab""c", and a null
        /// name becomes "".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Ends every other backend connected to the target database and skips this session through
        /// pg_backend_pid. The process-id column in pg_stat_activity is pid from 9.2 on and procpid
        /// before, so it is chosen from the server version the connection reports. Example: 9.1
        /// gives procpid, 12.0 gives pid. The database name is bound as a parameter, not written
        /// into the SQL text.
        /// </summary>
        private void TerminateConnections(NpgsqlConnection con)
        {
            using (var npgsqlCommand = con.CreateCommand())
            {
                var pidColumn = Version.Parse("9.2") <= con.PostgreSqlVersion ? "pid" : "procpid"; 
                string commandText = string.Format(
                    "SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname=@dbName",
                      pidColumn);
                this.trace.TraceEvent(TraceEventType.Information, 0, 
                    "terminate connections ...|{0}|{1}",
                    commandText,
                    con.PostgreSqlVersion);
                npgsqlCommand.CommandText = commandText;
                // The name is held lower-cased, like the quoted identifiers, so sessions on a
                // mixed-case target name match too.
                npgsqlCommand.Parameters.AddWithValue("@dbName", (object)this.targetDatabaseName ?? DBNull.Value);
                npgsqlCommand.ExecuteNonQuery();
            }
        }
    }
}
