/*
 * Drops one named database in two steps. Execute ends every other session connected to that
 * database, and Commit then runs DROP DATABASE. Both steps connect to the "postgres" database as
 * the superuser, because PostgreSQL will not drop the database a session is connected to. Init and
 * Rollback do nothing, so a failure before Commit leaves the database in place with only its
 * sessions ended. WriteXml records the connection string with the password masked.
 */
using valvivex.lib;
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
    /// Encapsulates SQL drop of all available database in one txDirectory.
    /// </summary>
    public class PostgresDbDropOperation : IOperation
    {
        /// <summary>
        /// The connection targets the postgres database, never the one being dropped. MaxPoolSize=2
        /// caps this connection string's pool at two connections.
        /// </summary>
        string connectionString;

        string dbName;

        TraceSource trace;

        public PostgresDbDropOperation(TraceSource trace, IPostgresDbBackupConfig oa, String dbName)
        {
            this.trace = trace;

            String backupDir = Path.Combine(oa.TemporaryBackupRootDir, dbName);
            if (backupDir == null)
                throw new ArgumentNullException("Adresář pro zálohu nemá nastavenu hodnotu.", "backupDir");

            String cgmserverRootDir = oa.ResolveValvivexServerRootDir();
            if (cgmserverRootDir == null)
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");

            String pgPort = oa.ResolvePostgressPort();
            if (pgPort == null)
                throw new ArgumentNullException("Nepodařilo se přečíst tcp port serveru postgres.", "pgPort");


            this.dbName = dbName;

            this.connectionString = String.Format("Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2", "valvivex", new ixberen.ValvivexServerConfig2().GetPostgresSuperUserPassword(), oa.ResolvePostgressPort());

        }

        #region ITxOperation Members

        public void Commit()
        {
            using (var conn = new NpgsqlConnection(this.connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The name is quoted as an identifier, with any embedded double quote doubled.
                    // A name my"db becomes "my""db", so the database is dropped exactly as
                    // spelled, case included.
                    var cmdText = String.Format(@"DROP DATABASE ""{0}""", this.dbName.Replace("\"", "\"\""));
                    cmd.CommandText = cmdText;

                    this.trace.TraceEvent(TraceEventType.Information, 0, "PostgresDbDropOperation.Commit|{0}", cmdText);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The cancellation token is not consulted. Sessions opened after this statement runs are
        /// not ended before Commit's DROP.
        /// </summary>
        public void Execute(CancellationToken cancellationToken)
        {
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
                    // Here the name is a value compared with datname, not an identifier, so it can
                    // be bound as a parameter.
                    cmd.Parameters.AddWithValue("dbName", dbName);
                    cmd.ExecuteNonQuery();
                }

            }
        }

        public void Init(CancellationToken cancellationToken)
        {
        }

        /// <summary>
        /// Nothing is undone, because ended sessions cannot be restored and the drop happens only
        /// in Commit.
        /// </summary>
        public void Rollback()
        {
        }

        #endregion


        #region IXmlTrackable Members

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            // A string containing ";Password=abc;Encoding=UTF8" is written as
            // ";Password=***;Encoding=UTF8".
            w.WriteElementString("connectionString", Regex.Replace(connectionString, "Password=[^;]*", "Password=***"));
            w.WriteElementString("dbName", this.dbName);

        }

        #endregion
    }
}
