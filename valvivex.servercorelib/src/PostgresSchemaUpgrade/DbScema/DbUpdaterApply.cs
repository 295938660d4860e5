/*
 * Applies a prepared SchemaPatch to one PostgreSQL database inside a single serializable
 * transaction and records the new schema version in a manifest table. The constructor opens the
 * connection and the transaction. Execute then runs the manifest creation, every patch command and
 * the version write, in that order, on that one transaction, and Commit makes them durable.
 * Callers must call Execute before Commit and must dispose the object afterwards; disposing
 * without Commit disposes the open transaction, which rolls the whole patch back. Any failure
 * inside Execute is rethrown as DbUpdaterApplyException, carrying the step reached and the
 * statement that failed.
 */
using System;
using Npgsql;
using System.Data;
using System.ComponentModel;

namespace PostgresSchemaUpgrade.DbScema
{
    public class DbUpdaterApply : IDisposable
    {
        private NpgsqlConnection con;
        private SchemaPatch schemaPatch;
        private NpgsqlTransaction trans;
        /// <summary>
        /// Trace switch shared by all instances; its default value "1" leaves tracing on unless
        /// configuration sets the switch, named after the lowercased class name, otherwise.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(DbUpdaterApply).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(DbUpdaterApply).ToString(), "1");

        public DbUpdaterApply(valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, IDbUpdaterApplyConnectionFactory factory, SchemaPatch schemaPatch)
        {
            this.schemaPatch = schemaPatch;

            // A null separate database name means the schema lives in the database identified by
            // Dbid; otherwise the patch targets a module database of that name, matching how
            // SchemaFactory connected when it built the patch.
            string separateDbName = this.schemaPatch.SeparateDatabaseName;
            if (separateDbName == null)
            {
                this.con = factory.CreateAisConnectionModul(valvivexServerConfig, schemaPatch.Dbid, schemaPatch.SchemaName);
            }
            else
            {
                this.con = factory.CreateGloalModuleConnection(valvivexServerConfig, separateDbName, schemaPatch.SchemaName);
            }

            try
            {
                // If starting the transaction fails, the caller never receives an instance to
                // dispose, so the connection is released here before the exception propagates.
                this.trans = con.BeginTransaction(IsolationLevel.Serializable);
            }
            catch
            {
                con.Dispose();
                throw;
            }
        }

        public void Commit()
        {
            // The two trace lines bracket the commit; if Commit throws, only the opening line is
            // written.
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Commit|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            trans.Commit();
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Commit|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        public void Dispose()
        {
            // The transaction is disposed before its connection; an uncommitted transaction is
            // rolled back at this point.
            trans.Dispose();
            con.Dispose();
        }

        public void Execute()
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Execute|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schemaPatch.Dbid.ToString("N"), schemaPatch.SchemaName, schemaPatch.SchemaVersion, schemaPatch.Commands.Length));
            // phase counts completed steps: 0 before the manifest exists, 1 after it, one more per
            // command and one more after the version write. For example, with three commands and a
            // failure in the second one, phase is 2 and lastSql holds that second command.
            int phase = 0;
            // The manifest and version steps are recorded under these fixed labels instead of
            // their real SQL, so the exception still names which step failed.
            string lastSql = "CREATE MANIFEST ...";
            try
            {
                CreateManifest(trans.Connection);
                phase++; // 1
                foreach (string sql in schemaPatch.Commands)
                {
                    lastSql = sql;
                    ApplyChange(sql);
                    phase++; // 1 + schemaPatch.Commands.Length
                }
                lastSql = "UPDATE VERSION ...";
                UpdateVersion();
                phase++; // 2 + schemaPatch.Commands.Length
            }
            catch (Exception inner)
            {
                // Every failure is wrapped exactly once here, including one ApplyChange has
                // already traced; the transaction stays uncommitted, so Dispose rolls it back.
                throw new DbUpdaterApplyException(schemaPatch, lastSql, phase, inner);
            }

            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Execute|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schemaPatch.Dbid.ToString("N"), schemaPatch.SchemaName, schemaPatch.SchemaVersion, schemaPatch.Commands.Length));
        }

        private void ApplyChange(string command)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+ApplyChange|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), command));
            try
            {
                // Each command runs on its own NpgsqlCommand enlisted in the shared transaction,
                // so all commands take effect together at Commit or not at all.
                using (NpgsqlCommand cmd = this.trans.Connection.CreateCommand())
                {
                    cmd.Transaction = this.trans;
                    cmd.CommandText = command;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ApplyChange.EXCEPTION|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), command));
                // The full exception text is written even when the switch is off.
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-ApplyChange|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), command));
        }

        private void CreateManifest(NpgsqlConnection conValvivex)
        {
            using (NpgsqlCommand cmd = conValvivex.CreateCommand())
            {
                // The table name is unqualified, so PostgreSQL creates it in the first schema of
                // the connection's search path. IF NOT EXISTS lets repeated patches on the same
                // schema pass this step, and the primary key on property allows each property only
                // once.
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS manifest (property name PRIMARY KEY, value text) WITH (OIDS = FALSE)";
                cmd.Transaction = this.trans;
                cmd.ExecuteNonQuery();
            }
        }

        private bool existSchemaVersion(int schemaVersion)
        {
            using (NpgsqlCommand cmd = this.trans.Connection.CreateCommand())
            {
                cmd.Transaction = this.trans;
                // The result depends only on whether a schemaVersion row exists, not on the value
                // stored in it.
                cmd.CommandText = "SELECT COUNT(*) FROM  manifest WHERE property='schemaVersion'";
                cmd.Parameters.AddWithValue("@version", schemaVersion);

                Object o = cmd.ExecuteScalar();
                return Convert.ToInt64(o) > 0;
            }
        }

        private void insertSchemaVersion(int schemaVersion)
        {
            using (NpgsqlCommand cmd = this.trans.Connection.CreateCommand())
            {
                cmd.Transaction = this.trans;
                // Called only when no schemaVersion row exists, because a second row with that
                // property would violate the primary key.
                cmd.CommandText = "INSERT INTO manifest (value,property) VALUES (@version,'schemaVersion')";
                cmd.Parameters.AddWithValue("@version", schemaVersion);
                cmd.ExecuteNonQuery();
            }
        }

        private void updateSchemaVersion(int schemaVersion)
        {
            using (NpgsqlCommand cmd = this.trans.Connection.CreateCommand())
            {
                cmd.Transaction = this.trans;
                cmd.CommandText = "UPDATE manifest SET value=@version WHERE property='schemaVersion'";
                cmd.Parameters.AddWithValue("@version", schemaVersion);
                cmd.ExecuteNonQuery();
            }
        }

        private void UpdateVersion()
        {
            // Checking before writing keeps exactly one schemaVersion row: the first patch on a
            // schema inserts it, and later patches overwrite it.
            int schemaVersion = schemaPatch.SchemaVersion;
            //Evidence verze
            if (existSchemaVersion(schemaVersion))
            {
                this.updateSchemaVersion(schemaVersion);
            }
            else
            {
                this.insertSchemaVersion(schemaVersion);
            }
        }
    }
}
