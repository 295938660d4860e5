// Stand-in for System.Data.SQLite, whose net48 package is not served here and whose native interop
// is built for Windows only. The code creates the provider's connection by type name (MSQL's
// SchemaReader, ValvivexContainer's "db3" key); this class hands every call on to Mono's
// Mono.Data.Sqlite, which does the work on the system's libsqlite3. Only the members the callers
// use are here.
using System.Data.Common;

namespace System.Data.SQLite
{
    public sealed class SQLiteConnection : DbConnection
    {
        private static readonly Type providerType = Type.GetType(
            "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true);

        private readonly DbConnection inner = (DbConnection)Activator.CreateInstance(providerType);

        public SQLiteConnection()
        {
        }

        public SQLiteConnection(string connectionString)
        {
            inner.ConnectionString = connectionString;
        }

        /// <summary>
        /// Closes the pooled connections of every database in the process.
        /// </summary>
        public static void ClearAllPools()
        {
            providerType.GetMethod("ClearAllPools").Invoke(null, null);
        }

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }

        public override string Database { get { return inner.Database; } }

        public override string DataSource { get { return inner.DataSource; } }

        public override string ServerVersion { get { return inner.ServerVersion; } }

        public override ConnectionState State { get { return inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            inner.ChangeDatabase(databaseName);
        }

        public override void Close()
        {
            inner.Close();
        }

        public override void Open()
        {
            inner.Open();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// The provider's own command, as the change files of the server core use it.
        /// </summary>
        public new SQLiteCommand CreateCommand()
        {
            return new SQLiteCommand(inner.CreateCommand());
        }

        protected override DbCommand CreateDbCommand()
        {
            return inner.CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
