/*
 * Tells the program how to reach each supported database and how to read its table, column and
 * primary-key metadata. ConnectionInfo maps a moniker's extension to a provider assembly file
 * name, a connection type name, a connection string and a matching schema reader: .db3 is SQLite,
 * .pg is Postgres and .ms is SQL Server. The schema readers share a base class that gets column
 * types from the schema table of a zero-row query. Each subclass supplies its own table listing,
 * type mapping and error handling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace MSQL
{
    /// <summary>
    /// Postgres is the default dialect, and subclasses override Dialect. The dialect picks the
    /// zero-row query that ListColumns and ListIndexColumns inspect.
    /// </summary>
    public abstract class SchemaReaderHelperGeneric : ISchemaReaderHelper
    {
        protected string database;

        public abstract IEnumerable<string> ListTables(IDbConnection conn);
        public abstract DbType ProviderTypeToDbType(object providerType);
        public abstract void RaiseIfNotConcurencyException(DbException ex);

        public virtual SqlDialect Dialect { get { return SqlDialect.Postgres; } }

        /// <summary>
        /// Both forms return no rows but still describe every column. For table "orders" this gives
        /// "SELECT TOP 0 * FROM orders" on SQL Server and "SELECT * FROM orders LIMIT 0" for every
        /// other dialect.
        /// </summary>
        public virtual string GenerateSchemaInspectCommand(string tableName)
        {
            string sql;
            switch (Dialect)
            {
                case SqlDialect.Mssql:
                    sql = "SELECT TOP 0 * FROM " + tableName;
                    break;
                default:
                    sql = "SELECT * FROM " + tableName + " LIMIT 0";
                    break;
            }
            return sql;
        }

        /// <summary>
        /// This is an iterator, so the command runs on the first MoveNext and the reader stays open
        /// until enumeration ends or the enumerator is disposed; the connection must stay open for
        /// that whole time. Column names are lowercased, and types come from the subclass's
        /// ProviderTypeToDbType, which throws on types it does not map.
        /// </summary>
        public virtual IEnumerable<ColumnInfo> ListColumns(IDbConnection conn, string tableName)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = GenerateSchemaInspectCommand(tableName);

                using (var reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schema = reader.GetSchemaTable();
                    // This makes the Select filter and sort compare strings without regard to
                    // case.
                    schema.CaseSensitive = false;
                    // Rows are ordered by ColumnOrdinal, so columns come out in table order.
                    foreach (DataRow row in schema.Select("", "ColumnOrdinal ASC"))
                    {
                        string colName = ((string)row["ColumnName"]).ToLowerInvariant();
                        DbType type = ProviderTypeToDbType(row["ProviderType"]);
                        var columnInfo = new ColumnInfo(tableName, colName, type);
                        yield return columnInfo;
                    }
                }
            }
        }

        public virtual string[] ListIndexColumns(IDbConnection conn, string tableName)
        {
            var list = new Queue<string>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = GenerateSchemaInspectCommand(tableName);

                using (var reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schema = reader.GetSchemaTable();
                    schema.CaseSensitive = false;
                    // Only columns the provider marks as key columns are kept.
                    foreach (DataRow row in schema.Select("IsKey=TRUE", "ColumnOrdinal ASC"))
                    {
                        string colName = ((string)row["ColumnName"]).ToLowerInvariant();
                        list.Enqueue(colName);
                    }
                }
            }
            // Sorting puts the names in alphabetical order, not column order: a key on (id, code)
            // comes back as [code, id]. An empty array means the provider reported no key column.
            var colNames = list.ToArray();
            Array.Sort<string>(colNames);
            return colNames;
        }
    }

    /// <summary>
    /// Reads SQL Server metadata. The schema field is matched against the value of a 'moniker'
    /// extended property when tables are listed.
    /// </summary>
    public class SchemaReaderHelperMSSql : SchemaReaderHelperGeneric
    {
        string schema;
        /// <summary>
        /// The default value "1" turns tracing of the table query on unless configuration turns it
        /// off.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(
            typeof(SchemaReaderHelperMSSql).Name, "Protokoluje cinnost tridy SchemaReaderHelperMSSql", "1");

        public SchemaReaderHelperMSSql(string schema)
            : base()
        {
            this.schema = schema;
        }

        public override SqlDialect Dialect { get { return SqlDialect.Mssql; } }

        public override string[] ListIndexColumns(IDbConnection conn, string tableName)
        {
            var list = new Queue<string>();
            using (var cmd = conn.CreateCommand())
            {
                // Joins the table constraints to the constraint column usage to get the
                // primary-key columns of the named table. The name is passed as a parameter and
                // matched on table name alone, with no schema filter.
                cmd.CommandText = "SELECT Col.Column_Name FROM "
                    + "INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab, INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col "
                    + "WHERE Col.Constraint_Name = Tab.Constraint_Name AND Col.Table_Name = Tab.Table_Name "
                    + "AND Constraint_Type = 'PRIMARY KEY' AND Col.Table_Name = @table";
                var tableParam = cmd.CreateParameter();
                tableParam.ParameterName = "@table";
                // A null name is sent as an empty string, not as a missing value.
                tableParam.Value = tableName ?? string.Empty;
                cmd.Parameters.Add(tableParam);

                using (var reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    while (reader.Read())
                    {
                        string colName = reader.GetString(0).ToLowerInvariant();
                        list.Enqueue(colName);
                    }
                }
            }
            var colNames = list.ToArray();
            Array.Sort<string>(colNames);
            return colNames;
        }

        public override IEnumerable<string> ListTables(IDbConnection conn)
        {
            using (var cmd = conn.CreateCommand())
            {
                // Lists dbo tables that carry an extended property named moniker whose value
                // equals the schema field, and returns each objname lowercased.
                cmd.CommandText = "SELECT objname FROM fn_listextendedproperty "
                            + "(NULL, 'schema', 'dbo', 'table', default, NULL, NULL) "
                            + "WHERE name='moniker' AND value=@schema AND objtype='TABLE'";
                var schemaParam = cmd.CreateParameter();
                schemaParam.ParameterName = "@schema";
                schemaParam.Value = this.schema ?? string.Empty;
                cmd.Parameters.Add(schemaParam);

                // Only the command text is logged, without the parameter value.
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sql|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cmd.CommandText));
                using (var reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    while (reader.Read())
                    {
                        string tableName = reader.GetString(0).ToLowerInvariant();
                        yield return tableName;
                    }
                }
            }
        }

        public override DbType ProviderTypeToDbType(object providerType)
        {
            DbType type;
            // The unboxing cast needs a boxed SqlDbType or int, and anything else throws
            // InvalidCastException. Types not listed below, such as Bit or BigInt, throw
            // IndexOutOfRangeException.
            var sqlDbType = (SqlDbType)providerType;
            switch (sqlDbType)
            {
                case SqlDbType.Decimal:
                    type = DbType.Decimal;
                    break;
                // VarChar maps to AnsiString while NVarChar and NText map to String, which keeps
                // the single-byte versus Unicode distinction.
                case SqlDbType.VarChar:
                    type = DbType.AnsiString;
                    break;
                case SqlDbType.Image:
                    type = DbType.Binary;
                    break;
                case SqlDbType.Int:
                    type = DbType.Int32;
                    break;
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                    type = DbType.String;
                    break;
                case SqlDbType.DateTime:
                    type = DbType.DateTime;
                    break;
                case SqlDbType.UniqueIdentifier:
                    type = DbType.Guid;
                    break;
                default:
                    throw new IndexOutOfRangeException(
                        string.Format("Default case of postgress providerType {0}", sqlDbType));
            }
            return type;
        }

        /// <summary>
        /// SQL Server errors are never treated as concurrency conflicts, so every exception is
        /// rethrown.
        /// </summary>
        public override void RaiseIfNotConcurencyException(DbException ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// A value type that holds the four connection settings. The five-argument constructor stores
    /// them as given; the moniker constructor derives them.
    /// </summary>
    public struct ConnectionInfo : IConnectionInfo
    {
        readonly valvivex.lib.IValvivexServerConfig valvivexServerConfig;
        string connectionString;
        string connectionTypeName;
        ISchemaReaderHelper dbHelper;
        string providerFileName;

        public ConnectionInfo(ISchemaReaderHelper dbHelper, string providerFileName, string connectionTypeName, string connectionString, valvivex.lib.IValvivexServerConfig valvivexServerConfig)
        {
            this.providerFileName = providerFileName;
            this.connectionString = connectionString;
            this.connectionTypeName = connectionTypeName;
            this.dbHelper = dbHelper;

            this.valvivexServerConfig = valvivexServerConfig;
        }

        /// <summary>
        /// The moniker's extension chooses the branch, and an unsupported extension throws
        /// ArgumentException. valvivexServerConfig is required only for .pg monikers.
        /// </summary>
        public ConnectionInfo(string moniker, bool createNew, string baseDir, valvivex.lib.IValvivexServerConfig valvivexServerConfig)
        {
            this.valvivexServerConfig = valvivexServerConfig;
            switch (System.IO.Path.GetExtension(moniker).ToLowerInvariant())
            {
                #region .sqlite 32/64 bit
                case ".db3":
                    // Path.Combine returns a rooted moniker unchanged and places a relative one
                    // under baseDir; a null baseDir throws ArgumentNullException.
                    string sqliteFilePath = System.IO.Path.Combine(baseDir, moniker);
                    this.connectionTypeName = "System.Data.SQLite.SQLiteConnection";
                    // On runtime versions below 4, a 64-bit process (pointer size 8) loads the
                    // separate x64 assembly. Runtime 4 and later always use
                    // system.data.sqlite.dll.
                    if (Environment.Version.Major < 4)
                    {
                        bool is64bit = System.IntPtr.Size == 8;
                        if(is64bit)
                        {
                            this.providerFileName = "system.data.sqlite.x64.dll";
                        }
                        else
                        {
                            this.providerFileName = "system.data.sqlite.dll";
                        }
                    }
                    else
                    {
                        this.providerFileName = "system.data.sqlite.dll";
                    }
                    // createNew inverts FailIfMissing. createNew true gives FailIfMissing=False,
                    // so SQLite may create the file; false gives True, so opening a missing file
                    // fails.
                    var connectionStringParts = new string[] {
                        "FailIfMissing=", 
                        createNew?"False":"True",
                        ";Enlist=N;Pooling=True;Version=3;Data Source=",
                        sqliteFilePath,
                        ";Synchronous=Off"
                    };
                    this.connectionString = string.Concat(connectionStringParts);
                    this.dbHelper = new SchemaReaderHelperSqlite();
                    break;
                #endregion
                #region .pg
                case ".pg":
                    this.providerFileName = "npgsql.dll";
                    this.connectionTypeName = "Npgsql.NpgsqlConnection";

                    if (this.valvivexServerConfig== null)
                        throw new ArgumentNullException("valvivexServerConfig", "Není možné připojit se k Postgres databázi, pokud není nastaven pomocný objekt valvivexServerConfig.");

                    // The null check above has to come first, because the port is read from the
                    // config.
                    var pgPort = this.valvivexServerConfig.ResolvePostgressPort();

                    // Cil Postgres
                    string[] monikerParts = moniker.ToLowerInvariant().Split(new char[] { '.' });
                    // Reversing the lowercased, dot-separated parts puts the extension first. So
                    // "sales.shop.pg" gives schema "shop" and database "sales", while "shop.pg"
                    // gives schema "shop" and no database. Parts beyond the third are ignored.
                    Array.Reverse(monikerParts);
                    string schemaName = null;
                    string databaseName = null;
                    if (monikerParts.Length > 1)
                        schemaName = monikerParts[1];
                    if (monikerParts.Length > 2)
                        databaseName = monikerParts[2];
                    // Without a database part, baseDir is used as the database only when it is
                    // "ais" followed by text that parses as a Guid; otherwise, including when
                    // parsing fails, the database is "postgres". If baseDir is also null,
                    // databaseName stays null and the Database value is empty.
                    if (databaseName == null && baseDir != null)
                    {
                        if (baseDir.StartsWith("ais"))
                        {
                            try
                            {
                                new Guid(baseDir.Remove(0, "ais".Length));
                                databaseName = baseDir;
                            }
                            catch { }
                        }
                        if (databaseName == null)
                        {
                            databaseName = "postgres";
                        }
                    }
                    if (string.IsNullOrEmpty(schemaName))
                        throw new ArgumentException("Zadaný moniker neobsahuje schema name.", "moniker");
                    int maxPoolSize;
                    // Schema ebooking gets a maximum pool of 60 connections, and every other
                    // schema gets 20.
                    switch (schemaName.ToLowerInvariant())
                    {
                        case "ebooking":
                            maxPoolSize = 60;
                            break;
                        default:
                            maxPoolSize = 20;
                            break;
                    }
                    // The schema name serves as both user and password, so each schema implies a
                    // login role of the same name. Npgsql 4 reads Encoding as a .NET encoding name
                    // (UTF8) and calls the pool's idle time ConnectionIdleLifetime.
                    this.connectionString = String.Format( 
                        "Server=127.0.0.1;Port={2};Database={3};User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize={4};MinPoolSize=5;ConnectionIdleLifetime=300",
                        schemaName, schemaName, pgPort, databaseName, maxPoolSize);
                    this.dbHelper = new SchemaReaderHelperPostgres(schemaName);
                    break;
                #endregion
                #region .ms
                case ".ms":
                    this.providerFileName = "system.data.dll";
                    this.connectionTypeName = "System.Data.SqlClient.SqlConnection";

                    // For a .ms moniker the file name without its extension becomes the reader's
                    // schema value, so "Orders.ms" gives "orders".
                    string tableName = System.IO.Path.GetFileNameWithoutExtension(moniker).ToLowerInvariant();

                    // When the registry key under HKEY_CURRENT_USER exists, its ConnectionString
                    // value is used; without the key, a local integrated-security default is used.
                    // An existing key with a missing or empty value throws
                    // InvalidOperationException.
                    using (var sakuraKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Sakura\Dentist32", false))
                    {
                        string connStr;
                        if (sakuraKey != null)
                        {
                            connStr = sakuraKey.GetValue("ConnectionString") as string;
                        }
                        else
                        {
                            connStr = "Integrated Security=SSPI;Data Source=(local);Initial Catalog=Dentist32;Application Name=Dentist+";
                        }
                        if (string.IsNullOrEmpty(connStr))
                            throw new InvalidOperationException("V registru není uvedena hodnota HKEY_CURRENT_USER\\Software\\Sakura\\Dentist32@ConnectionString");

                        this.connectionString = connStr;
                    }
                    this.dbHelper = new SchemaReaderHelperMSSql(tableName);
                    break;
                #endregion
                default:
                    throw new ArgumentException(string.Format("Nepodpodporovaný formát databáze {0}.", System.IO.Path.GetExtension(moniker).ToLowerInvariant()));
            }
        }

        public string ConnectionString { get { return this.connectionString; } }
        public string ConnectionTypeName { get { return this.connectionTypeName; } }
        public ISchemaReaderHelper DbHelper { get { return this.dbHelper; } }
        public string ProviderFileName { get { return this.providerFileName; } }

        /// <summary>
        /// Joins the type name, the provider file name and the full connection string with '|'
        /// separators.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}|{1}|{2}", this.connectionTypeName, this.providerFileName, this.connectionString);
        }
    }
}
