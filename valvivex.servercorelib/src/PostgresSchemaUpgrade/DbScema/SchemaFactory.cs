/*
 * Prepares one database for a change file and works out which SQL must still run to bring its
 * schema to the file's target version. GeneratePatch connects either to the AIS database of dbid
 * or to a separate module database, creating that database first if it does not exist. It then
 * makes sure a role and a schema named after the change file's schema exist, with the schema owned
 * by that role, and installs or drops a fixed set of extensions. These preparation statements run
 * immediately on their own connection, outside the transaction that DbUpdaterApply opens later.
 * Finally the current version is read from the schema's manifest table, and a SchemaPatch is
 * returned only when the target version is higher.
 */
using System.Collections.Generic;
using Npgsql;
using System;
using PostgresSchemaUpgrade.DbScema.PgFile;

namespace PostgresSchemaUpgrade.DbScema
{
    public class SchemaFactory
    {
        /// <summary>
        /// SQLSTATE that PostgreSQL reports when the requested database does not exist; it is the
        /// only connect error handled by creating the database.
        /// </summary>
        private const string CONNECT_ERR_DB_DOES_NOT_EXIST = "3D000";

        /// <summary>
        /// Built from DbUpdaterApply's type, so this class traces under the same switch name and
        /// description as DbUpdaterApply.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(DbUpdaterApply).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(DbUpdaterApply).ToString(), "1");

        /// <summary>
        /// Result of comparing the schema's owner with the schema name; each non-OK value maps to
        /// one corrective statement in GeneratePatch.
        /// </summary>
        private enum SchemaStatus
        {
            OK,
            Missing,
            WrongOwner,
        }

        /// <summary>
        /// Returns null when the stored version is already at or above the target; otherwise it
        /// returns a patch with the statements GetChanges yields for the stored version. The
        /// connection is disposed in every case, including when a step throws. No transaction is
        /// opened here, so preparation done before a failure stays in place.
        /// </summary>
        public SchemaPatch GeneratePatch(ISchemaFactoryConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, ChangeFile changeFile, Guid dbid)
        {
            SchemaPatch result = null;
            NpgsqlConnection connection = null;
            try
            {
                ChangeFile cf = changeFile;
                string separateDbName = cf.SeparateDatabaseName;
                if (separateDbName == null)
                {
                    connection = factory.CreateAisConnection(valvivexServerConfig, dbid);
                }
                else
                {
                    connection = CreateGloalModuleConnection(factory, valvivexServerConfig, separateDbName);
                }

                string schema = changeFile.SchemaName;

                // The role must exist before the schema step, because both CREATE SCHEMA ...
                // AUTHORIZATION and the owner change refer to it.
                bool isRoleCreated = IsRoleCreated(schema, connection);
                if (!isRoleCreated)
                {
                    this.CreateRole(schema, connection);
                }

                // An OK schema falls through the switch with nothing to do.
                SchemaStatus status = this.InspectSchemaStatus(schema, connection);
                switch (status)
                {
                    case SchemaStatus.Missing:
                        CreateSchema(schema, connection);
                        break;

                    case SchemaStatus.WrongOwner:
                        ChangeSchemaOwner(schema, connection);
                        break;
                }

                //Proda problem - role nemaji prava vytvaret extensions, 
                //ovsem nasledne jsou pro pouziti povoleny pro vsechny schematy nezavisle na roli a pravech DBA 
                //proto rovnou dame vytvorit vsechny extensions ktere hrozi problem
                EnableExtensions(connection);

                // A schema with no manifest table or no schemaVersion row yields -1, so any target
                // of 0 or above produces a patch.
                int baseSchemaVersion = this.GetSchemaVersion(schema, connection);
                int targetSchemaVersion = changeFile.SchemaVersion;

                if (targetSchemaVersion > baseSchemaVersion)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("targetVersion > baseVersion|{0}|{1}|{2}", targetSchemaVersion, baseSchemaVersion, dbid));
                    Queue<string> sqlStatements = new Queue<string>();
                    // For schema "brevir" at a base version below 1, statements creating
                    // brevir.letak are made tolerant of an existing table. For example, "CREATE
                    // TABLE brevir.letak (id int)" becomes "CREATE TABLE IF NOT EXISTS
                    // brevir.letak (id int)", and Replace acts on every occurrence of "CREATE
                    // TABLE " in that statement. All other statements pass through unchanged and
                    // in order.
                    foreach (var sql in changeFile.GetChanges(baseSchemaVersion))
                    {
                        if ("brevir".Equals(schema) && baseSchemaVersion < 1 && sql.StartsWith("CREATE TABLE brevir.letak"))
                        {
                            sqlStatements.Enqueue(sql.Replace("CREATE TABLE ", "CREATE TABLE IF NOT EXISTS "));
                        }
                        else
                        {
                            sqlStatements.Enqueue(sql);
                        }
                    }

                    System.Diagnostics.Trace.WriteLine(string.Format("before Commit", targetSchemaVersion, baseSchemaVersion));
                    string[] changeSqls = sqlStatements.ToArray();
                    // The separate database name travels with the patch, so DbUpdaterApply
                    // connects to the same database that was inspected here.
                    result = new SchemaPatch(schema, targetSchemaVersion, changeSqls, dbid, separateDbName);
                }
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
            return result;
        }

        private static void ChangeSchemaOwner(string schema, NpgsqlConnection conValvivex)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+ChangeSchemaOwner|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
            try
            {
                using (NpgsqlCommand cmd = conValvivex.CreateCommand())
                {
                    // The schema is reassigned to the role of the same name; embedded double
                    // quotes are doubled so the identifier stays one quoted name.
                    cmd.CommandText = string.Format("ALTER SCHEMA \"{0}\" OWNER TO \"{0}\"", schema.Replace("\"", "\"\""));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ChangeSchemaOwner.EXCEPTION|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-ChangeSchemaOwner|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
        }

        private static void CreateDatabase(ISchemaFactoryConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string separateDatabaseName)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateDatabase|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), separateDatabaseName));
            // The module database does not exist yet at this point, so the statement runs on the
            // global connection.
            using (NpgsqlConnection connection = factory.CreateGloalConnection(valvivexServerConfig))
            {
                using (NpgsqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("CREATE DATABASE \"{0}\";", separateDatabaseName.Replace("\"", "\"\""));
                    cmd.ExecuteNonQuery();
                }
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateDatabase|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), separateDatabaseName));
        }

        private static NpgsqlConnection CreateGloalModuleConnection(ISchemaFactoryConnectionFactory factory, valvivex.lib.IValvivexServerConfig2 valvivexServerConfig, string separateDatabaseName)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateGloalModuleConnection|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), separateDatabaseName));
            NpgsqlConnection result;
            try
            {
                result = factory.CreateGloalModuleConnection(valvivexServerConfig, separateDatabaseName);
            }
            catch (NpgsqlException e)
            {
                // Only a PostgresException with code 3D000 triggers creation and a single retry; a
                // failure of CREATE DATABASE, of that retry, or any other Npgsql error propagates.
                if ((e as PostgresException)?.Code == CONNECT_ERR_DB_DOES_NOT_EXIST)
                {
                    CreateDatabase(factory, valvivexServerConfig, separateDatabaseName);
                    result = factory.CreateGloalModuleConnection(valvivexServerConfig, separateDatabaseName);
                }
                else
                {
                    throw;
                }
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CreateGloalModuleConnection|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), separateDatabaseName, result));
            return result;
        }

        private void CreateRole(string schema, NpgsqlConnection conValvivex)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateRole|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
            try
            {
                using (NpgsqlCommand cmd = conValvivex.CreateCommand())
                {
                    // The role name is the schema name as a quoted identifier; the password
                    // literal is built from the same name with single quotes doubled.
                    string escapedSchema = "\"" + schema.Replace("\"", "\"\"") + "\"";

                    //Pouzijeme prirazeni hesla pro snazsi prechod na jine platformy (napr. MSSQL)
                    cmd.CommandText = string.Format(
                        "CREATE ROLE {0} LOGIN PASSWORD '{1}' NOINHERIT VALID UNTIL 'infinity';",
                        escapedSchema,
                        schema.Replace("'", "''")
                    );
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ChangeSchemaOwner.EXCEPTION|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CreateRole|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
        }

        private static void CreateSchema(string schema, NpgsqlConnection conValvivex)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateSchema|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
            try
            {
                using (NpgsqlCommand cmd = conValvivex.CreateCommand())
                {
                    // AUTHORIZATION makes the same-named role the owner, which is the state
                    // InspectSchemaStatus reports as OK.
                    cmd.CommandText = string.Format("CREATE SCHEMA \"{0}\" AUTHORIZATION \"{0}\"", schema.Replace("\"", "\"\""));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ChangeSchemaOwner.EXCEPTION|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CreateSchema|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), schema, conValvivex));
        }

        int GetSchemaVersion(string schema, NpgsqlConnection con)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetSchemaVersion|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            int result;
            try
            {
                int exist;
                using (NpgsqlCommand cmd = con.CreateCommand())
                {
                    // information_schema.tables lists only tables the current user holds some
                    // privilege on, so a manifest the user cannot access also reads as missing.
                    string sql = "SELECT count(*) FROM information_schema.tables WHERE table_schema=@schema and table_name='manifest'";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@schema", schema);

                    Object o = cmd.ExecuteScalar();
                    if (o == null)
                    {
                        exist = -1;
                    }
                    else
                    {
                        exist = Convert.ToInt32(o);
                    }
                }
                // A count of zero, and the -1 set for a null result, both lead to version -1.
                if (exist > 0)
                {
                    using (NpgsqlCommand cmd = con.CreateCommand())
                    {
                        // The version is read from the manifest inside the named schema. The value
                        // column holds text, which Convert.ToInt32 parses, so "7" gives 7, while a
                        // non-numeric value throws FormatException that is traced and rethrown.
                        string sql = string.Format(@"SELECT value FROM ""{0}"".manifest WHERE property='schemaVersion'", schema.Replace("\"", "\"\""));
                        cmd.CommandText = sql;
                        Object o = cmd.ExecuteScalar();
                        if (o == null)
                        {
                            result = -1;
                        }
                        else
                        {
                            result = Convert.ToInt32(o);
                        }
                    }
                }
                else
                {
                    result = -1;
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetSchemaVersion.EXCEPTION|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                System.Diagnostics.Trace.WriteLine(exc.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSchemaVersion|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            return result;
        }

        SchemaStatus InspectSchemaStatus(string schema, NpgsqlConnection conValvivex)
        {
            SchemaStatus result;
            using (NpgsqlCommand cmd = conValvivex.CreateCommand())
            {
                cmd.CommandText = "SELECT schema_owner FROM information_schema.schemata WHERE schema_name=@schema";
                cmd.Parameters.AddWithValue("@schema", schema);
                Object o = cmd.ExecuteScalar();
                // No matching row makes ExecuteScalar return null, which means the schema is
                // absent.
                if (o == null || DBNull.Value.Equals(o))
                {
                    result = SchemaStatus.Missing;
                }
                else
                {
                    string owner = o.ToString();
                    // The owner must equal the schema name ignoring case, so schema "Brevir" owned
                    // by role "brevir" counts as OK.
                    if (string.Equals(schema, owner, StringComparison.OrdinalIgnoreCase))
                    {
                        result = SchemaStatus.OK;
                    }
                    else
                    {
                        result = SchemaStatus.WrongOwner;
                    }
                }
            }
            return result;
        }

        private static bool IsRoleCreated(string schema, NpgsqlConnection conValvivex)
        {
            bool result;
            using (NpgsqlCommand cmd = conValvivex.CreateCommand())
            {
                // pg_user shows only roles that can log in, so a same-named role without LOGIN is
                // not found here; the CREATE ROLE that follows then fails because the name is
                // taken.
                cmd.CommandText = "SELECT COUNT(*) FROM pg_catalog.pg_user WHERE usename = @schema";
                cmd.Parameters.AddWithValue("@schema", schema);

                Object o = cmd.ExecuteScalar();
                result = Convert.ToInt64(o) > 0;
            }
            return result;
        }

        private void EnableExtensions(NpgsqlConnection conValvivex)
        {
            // Each listed extension is created if absent, each as its own statement; a module the
            // server does not provide makes CREATE EXTENSION fail and aborts GeneratePatch.
            string[] contribModules = { "adminpack", "btree_gin", "btree_gist", "chkpass", "citext", "cube", "dblink", "dict_int", "dict_xsyn", "earthdistance", "file_fdw", "fuzzystrmatch", "intagg", "intarray", "isn", "lo", "ltree", "pageinspect", "pg_buffercache", "pgcrypto", "pg_freespacemap", "pgrowlocks", "pg_stat_statements", "pgstattuple", "pg_trgm", "seg", "sslinfo", "tablefunc", "unaccent", "uuid-ossp", "xml2" };
            foreach (string module in contribModules)
            {
                using (NpgsqlCommand cmd = conValvivex.CreateCommand())
                {
                    cmd.CommandText = string.Format("CREATE EXTENSION IF NOT EXISTS \"{0}\";", module);
                    cmd.ExecuteNonQuery();
                }
            }

            //https://msdn.microsoft.com/en-us/library/dn181017(v=sql.120).aspx Tedy nezapomenout pri prechodu na MSSQL
            //tsearch2 (dblink) , test_parser (dict_xsyn) se v PostgreSQL 9.0 nepouziva (je puvodne starym modulem) "tablefunc"
            //hstore se docasne vypina (blbne to na novych cistych databazich)
            string[] toDeinstall = { "hstore", "test_parser", "tsearch2" };
            // CASCADE also drops every object in the database that depends on these extensions;
            // none of these three names is in the create list above, so the two loops do not undo
            // each other.
            foreach (string text in toDeinstall)
            {
                using (NpgsqlCommand cmd = conValvivex.CreateCommand())
                {
                    cmd.CommandText = string.Format("DROP EXTENSION IF EXISTS \"{0}\" CASCADE;", text);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
