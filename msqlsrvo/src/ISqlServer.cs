using System;
using MSQL.Interface;

namespace MSQL
{
    /// <summary>
    /// The server of databases named by monikers: mounting, creating and dropping them, and the
    /// table and cursor calls of <see cref="ISqlContract"/>. ValvivexContainer creates it by name.
    /// </summary>
    public interface ISqlServer : ISqlContract, IDisposable
    {
        void CreateDatabase(string moniker, string parameters);
        void DropDatabase(string moniker);
        ISchemaReader GetSchemaReader(string moniker);
        void InsertRaw(string moniker, string tableName, string[] colNames, object[] values);
        void Mount(string moniker);
        void Mount(string moniker, bool createNew, string parameters);
        void Mount(string moniker, bool createNew, string parameters, out SqlDatabase result);
        void Mount(string moniker, bool createNew, string parameters, out SqlDatabase result, ISchemaReaderCache schemaReaderCache);
        void Shutdown();
        void Unmount(string moniker);
        void Unmount(string moniker, bool drop);
    }
}
