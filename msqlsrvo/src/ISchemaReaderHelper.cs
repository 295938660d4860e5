/*
 * Declares the dialect-specific part of schema reading for Postgres, Mssql or Sqlite: listing
 * tables, columns and index columns over a given connection, mapping provider types to DbType, and
 * a check method that takes a DbException.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace MSQL
{
    public enum SqlDialect
    {
        Postgres, Mssql, Sqlite
    }

    public interface ISchemaReaderHelper
    {
        SqlDialect Dialect { get; }

        IEnumerable<ColumnInfo> ListColumns(IDbConnection Connection, string tableName);

        string[] ListIndexColumns(IDbConnection Connection, string tableName);

        IEnumerable<string> ListTables(IDbConnection Connection);

        DbType ProviderTypeToDbType(object providerType);

        void RaiseIfNotConcurencyException(DbException ex);
    }
}
