/*
 * Writes one trace line when a connection is wrapped and another when the wrapper is disposed, so
 * a using block yields a paired +Open/-Open record with the milliseconds between them. The
 * constructor masks password values before it logs the connection string. For Npgsql connections
 * that are still open, Dispose also logs the server process id and the server-wide backend count.
 * Both lines are written only while the class's trace switch is enabled. The connection is never
 * closed or disposed here, so the caller keeps ownership of it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;

namespace MSQL
{
    class DbConnectionLogger : IDisposable
    {
        private const string NPGSQLCONNECTIONTYPENAME = "NpgsqlConnection";
        IDbConnection connection;
        string connectionTypeName;
        /// <summary>
        /// The default value "0" leaves tracing off unless configuration turns the switch on.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DbConnectionLogger).Name, "Protokoluje cinnost tridy DbConnectionLogger", "0");
        Stopwatch stopwatch = new Stopwatch();

        public DbConnectionLogger(IDbConnection connection)
        {
            this.connection = connection;
            this.connectionTypeName = connection.GetType().Name;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Open|{1}|R{2}|{3}|{4}",
                ssIntf.DisplayName,
                DateTime.Now.ToString("o"),
                Thread.CurrentThread.ManagedThreadId,
                connectionTypeName,
                MaskConnectionString(connection.ConnectionString)));
            // The stopwatch starts after the trace call, so the logged time excludes this logging.
            stopwatch.Start();
        }

        /// <summary>
        /// Any Password or Pwd entry becomes five asterisks, and null or empty input comes back
        /// unchanged. A string the builder cannot parse is replaced as a whole, so no part of it
        /// reaches the log.
        /// </summary>
        private static string MaskConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;
            try
            {
                var builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                foreach (var key in new[] { "Password", "Pwd" })
                {
                    if (builder.ContainsKey(key))
                        builder[key] = "*****";
                }
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return "*****";
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            stopwatch.Stop();
            object backend_pid = null;
            object numbackends = null;
            // The two extra queries run only when tracing is on, the connection's short type name
            // is NpgsqlConnection and the connection is open, since commands cannot run on a
            // closed connection.
            if (ssIntf.Enabled
                && NPGSQLCONNECTIONTYPENAME.Equals(connectionTypeName)
                && connection.State == ConnectionState.Open)
            {
                using (var cmdPid = connection.CreateCommand())
                {
                    cmdPid.CommandText = "select pg_backend_pid()";
                    backend_pid = cmdPid.ExecuteScalar();
                }
                using (var cmdStatDb = connection.CreateCommand()) {
                    cmdStatDb.CommandText = "SELECT sum(numbackends) FROM pg_stat_database;";
                    numbackends = cmdStatDb.ExecuteScalar();
                }
	        }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Open|{1}|R{2}|{3}|{4}|{5}|{6}|{7}",
                ssIntf.DisplayName,
                DateTime.Now.ToString("o"),
                Thread.CurrentThread.ManagedThreadId,
                stopwatch.ElapsedMilliseconds,
                connectionTypeName,
                connection.State,
                backend_pid,
                numbackends));
        }

        #endregion
    }
}
