/*
 * Restores the main "postgres" database from a directory-format dump without touching it until the
 * restore has succeeded. Init drops leftover postgres_old and postgres_new databases, creates an
 * empty postgres_new and ends the sessions on postgres. Execute runs pg_restore into postgres_new.
 * Commit renames postgres to postgres_old and postgres_new to postgres, then drops postgres_old,
 * while Rollback drops postgres_new. Every rename or drop first ends other sessions on that
 * database, and Init and Commit clear Npgsql's connection pools afterwards.
 */
using PostgresSchemaUpgrade.Services;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;

using System.Text.RegularExpressions;

using System.Data.SqlClient;
using Npgsql;


namespace altetro
{
    /// <summary>
    /// Encapsulates SQL restore of the main database in one txDirectory.
    /// </summary>
    public class PostgresDbRestoreMainDbOperation : IOperation
    {
        const String dbName = "postgres";

        /// <summary>
        /// This is the staging name for the restore. Init drops any existing database of this name
        /// and recreates it empty.
        /// </summary>
        const String dbNameNew = "postgres_new";

        /// <summary>
        /// The previous main database is parked under this name during Commit. Any database already
        /// using it is dropped by Init.
        /// </summary>
        const String dbNameOld = "postgres_old";

        string backupDir;

        /// <summary>
        /// There is one connection string per database name. Each step connects to a database other
        /// than the one it renames or drops, because PostgreSQL refuses that for the database a
        /// session is using.
        /// </summary>
        string connectionString;

        string connectionStringNewDb;

        string connectionStringOldDb;

        string pgPort;

        DirectoryHelper directoryHelper;

        TraceSource trace;

        public PostgresDbRestoreMainDbOperation(TraceSource trace, IPostgresDbBackupConfig oa)
        {
            this.trace = trace;

            this.connectionString = String.Format("Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2", "valvivex", new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(), oa.ResolvePostgressPort());

            this.connectionStringNewDb = String.Format("Server=127.0.0.1;Port={2};Database={3};User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2", "valvivex", new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(), oa.ResolvePostgressPort(), dbNameNew);
            this.connectionStringOldDb = String.Format("Server=127.0.0.1;Port={2};Database={3};User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2", "valvivex", new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(), oa.ResolvePostgressPort(), dbNameOld);

            // The dump folder is the temporary backup root plus "postgres". Execute passes it to
            // pg_restore as a directory-format archive.
            String backupDir = Path.Combine(oa.TemporaryBackupRootDir, dbName);
            if (backupDir == null)
                throw new ArgumentNullException("Adresář pro zálohu nemá nastavenu hodnotu.", "backupDir");

            String cgmserverRootDir = oa.ResolveValvivexServerRootDir();
            if (cgmserverRootDir == null)
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");

            String pgPort = oa.ResolvePostgressPort();
            if (pgPort == null)
                throw new ArgumentNullException("Nepodařilo se přečíst tcp port serveru postgres.", "pgPort");


            directoryHelper = new DirectoryHelper(cgmserverRootDir);

            this.pgPort = pgPort;

            this.backupDir = backupDir;




        }

        #region ITxOperation Members

        public void Commit()
        {
            // rename current db to _old
            using (var conn = new NpgsqlConnection(this.connectionStringNewDb))
            {
                // The session runs in postgres_new, the only database not renamed in this step.
                // PostgreSQL will not rename postgres while any session, this one included, is in
                // it.
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                    dbName
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = conn.CreateCommand())
                {
                    // From here until the next rename, no database is named postgres. The server
                    // then holds only postgres_old and postgres_new.
                    var cmdText = String.Format(@"ALTER DATABASE {0} RENAME TO {1}", dbName, dbNameOld);

                    cmd.CommandText = cmdText;

                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Rollback|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }
            }
            // The sessions ended above include this process's idle pooled ones; drop them from the pool.
            NpgsqlConnection.ClearAllPools();

            // rename new to the db
            using (var conn = new NpgsqlConnection(this.connectionStringOldDb))
            {
                // This connects to postgres_old, the previous main database, which frees
                // postgres_new to be renamed.
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                    dbNameNew
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = conn.CreateCommand())
                {
                    // postgres_new becomes postgres, and the restored data is now the main
                    // database.
                    var cmdText = String.Format(@"ALTER DATABASE {0} RENAME TO {1}", dbNameNew, dbName);

                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Rollback|{0}", cmdText);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }
            }

            using (var conn = new NpgsqlConnection(this.connectionString))
            {
                // This connects to postgres, now the restored database, to drop the previous one
                // under its parked name.
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                    dbNameOld
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }

                using (var cmd = conn.CreateCommand())
                {
                    // IF EXISTS lets this step succeed even if postgres_old is already gone.
                    var cmdText = String.Format(@"DROP DATABASE IF EXISTS {0}", dbNameOld);
                    cmd.CommandText = cmdText;

                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Rollback|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }
            }
            // The sessions ended above include this process's idle pooled ones; drop them from the pool.
            NpgsqlConnection.ClearAllPools();

        }

        public void Execute(CancellationToken cancellationToken)
        {

            Process process = new Process();
            ProcessStartInfo startInfo = process.StartInfo;

            startInfo.FileName = directoryHelper.GetPostgresBinPath("pg_restore.exe");
            // pg_restore takes the password from this environment variable, so it never appears in
            // the traced arguments.
            startInfo.EnvironmentVariables["PGPASSWORD"] = new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword();

            // -d and --dbname name the same option, so the later --dbname=postgres_new decides the
            // target; --no-password takes the password from PGPASSWORD, set above.
            startInfo.Arguments = String.Format("--exit-on-error --format=directory --host=127.0.0.1 --port={0} --verbose --username=valvivex --no-password -d postgres --dbname={2} \"{1}\"",
                this.pgPort,
                this.backupDir,
                dbNameNew);

            startInfo.CreateNoWindow = true;
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = directoryHelper.GetTempDir();

            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Both streams are decoded with the system's default code page.
            startInfo.StandardErrorEncoding = System.Text.Encoding.Default;
            startInfo.StandardOutputEncoding = System.Text.Encoding.Default;


            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.FileName);
            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.WorkingDirectory);
            this.trace.TraceEvent(TraceEventType.Information, 0, startInfo.Arguments);


            // At the end of each stream the handler runs once more with null Data. That call is
            // traced as an empty "|ERR|" or "|OUT|" line.
            process.ErrorDataReceived += (sender, e) => this.trace.TraceEvent(TraceEventType.Information, 0, "|ERR|" + e.Data);
            process.OutputDataReceived += (sender, e) => this.trace.TraceEvent(TraceEventType.Information, 0, "|OUT|" + e.Data);
            System.Diagnostics.Trace.WriteLine(String.Format("Performing {0}", this.GetType().Name));

            process.Start();
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            // The parameterless WaitForExit also waits for both redirected streams to be read to
            // the end, so all output is traced before the exit code is checked.
            process.WaitForExit();

            // With --exit-on-error, pg_restore stops at the first failed command and returns
            // nonzero, which is thrown here. At that point postgres itself is still untouched.
            if (process.ExitCode != 0)
                throw new InvalidOperationException(String.Format("Selhal pg_restore. ExitCode:{0}", process.ExitCode));

        }

        /// <summary>
        /// Must run before Execute, because pg_restore is given postgres_new as its target and is
        /// not asked to create it.
        /// </summary>
        public void Init(CancellationToken cancellationToken)
        {

            using (var conn = new NpgsqlConnection(this.connectionString))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                        @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                        conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                        dbNameOld
                    );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    // Leftovers from an earlier run are removed first. Sessions on postgres_old
                    // are ended so that the DROP can proceed.
                    cmd.ExecuteNonQuery();
                }

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(@"DROP DATABASE IF EXISTS {0}", dbNameOld);

                    cmd.CommandText = cmdText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Constructor|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                    dbNameNew
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(@"DROP DATABASE IF EXISTS {0}", dbNameNew);

                    cmd.CommandText = cmdText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Constructor|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }

                using (var cmd = conn.CreateCommand())
                {
                    // The staging database is created empty for pg_restore to fill. CREATE
                    // DATABASE copies the server's default template.
                    var cmdText = String.Format(@"CREATE DATABASE {0}", dbNameNew);

                    cmd.CommandText = cmdText;
                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreAndReplaceOperation.Constructor|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }

            }

            // Sessions on postgres are ended from inside postgres_new, so none of them use the
            // main database while the restore runs.
            using (var conn = new NpgsqlConnection(this.connectionStringNewDb))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname='{1}'",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid",
                    dbName
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }
            }
            // The sessions ended above include this process's idle pooled ones; drop them from the pool.
            NpgsqlConnection.ClearAllPools();


        }

        /// <summary>
        /// Drops only the staging database. postgres stays as it was as long as Commit has not
        /// started renaming.
        /// </summary>
        public void Rollback()
        {
            // drop new db
            using (var conn = new NpgsqlConnection(this.connectionString))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"SELECT pg_terminate_backend({0}) FROM pg_stat_activity WHERE {0} <> pg_backend_pid() AND datname=@dbName",
                    conn.PostgreSqlVersion >= new Version("9.2") ? "pid" : "procpid"
                );
                    this.trace.TraceEvent(TraceEventType.Information, 0, "terminate connections ...|{0}|{1}", cmdText, conn.PostgreSqlVersion);

                    cmd.CommandText = cmdText;
                    // Here the name is bound as a parameter, where the other steps put it into the
                    // text. Both forms compare the same value against datname.
                    cmd.Parameters.AddWithValue("dbName", dbNameNew);
                    cmd.ExecuteNonQuery();
                }


                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = String.Format(
                    @"DROP DATABASE IF EXISTS {0}",
                    dbNameNew
                );
                    cmd.CommandText = cmdText;

                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbRestoreMainDbOperation.Rollback|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }
            }

        }

        #endregion


        #region IXmlTrackable Members

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);

            w.WriteElementString("backupDir", this.backupDir);

            // The server root is read back from DirectoryHelper, because the constructor keeps no
            // field of its own for it.
            w.WriteElementString("cgmserverRootDir", this.directoryHelper.GetCgmserverRootDir());

            w.WriteElementString("connectionString", Regex.Replace(this.connectionString, "Password=[^;]*", "Password=***"));

            w.WriteElementString("connectionStringNewDb", Regex.Replace(this.connectionStringNewDb, "Password=[^;]*", "Password=***"));

            w.WriteElementString("connectionStringOldDb", Regex.Replace(this.connectionStringOldDb, "Password=[^;]*", "Password=***"));

            w.WriteElementString("dbName", dbName);

            w.WriteElementString("dbNameNew", dbNameNew);

            w.WriteElementString("dbNameOld", dbNameOld);

            w.WriteElementString("pgPort", this.pgPort);

        }

        #endregion
    }
}
