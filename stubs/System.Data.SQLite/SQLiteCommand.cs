// Stand-in for System.Data.SQLite's command and reader (see SQLiteConnection.cs): the server core's
// change files (003 ChangeFile, PgFile.ChangeFile) read their manifest and commands through these.
// Every call is handed on to the Mono.Data.Sqlite command and reader underneath. Only the members
// the callers use are here.
using System.Data.Common;

namespace System.Data.SQLite
{
    public sealed class SQLiteCommand : IDisposable
    {
        private readonly DbCommand inner;

        internal SQLiteCommand(DbCommand inner)
        {
            this.inner = inner;
            Parameters = new SQLiteParameterCollection(inner);
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public SQLiteParameterCollection Parameters { get; private set; }

        public object ExecuteScalar()
        {
            return inner.ExecuteScalar();
        }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(inner.ExecuteReader());
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public sealed class SQLiteParameterCollection
    {
        private readonly DbCommand command;

        internal SQLiteParameterCollection(DbCommand command)
        {
            this.command = command;
        }

        public void AddWithValue(string parameterName, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = parameterName;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }

    public sealed class SQLiteDataReader : IDisposable
    {
        private readonly DbDataReader inner;

        internal SQLiteDataReader(DbDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read()
        {
            return inner.Read();
        }

        public string GetString(int ordinal)
        {
            return inner.GetString(ordinal);
        }

        public object GetValue(int ordinal)
        {
            return inner.GetValue(ordinal);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}
