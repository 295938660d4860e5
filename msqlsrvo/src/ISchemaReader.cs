/*
 * Declares a disposable reader of database schema that creates connections, loads the schema and
 * answers questions about tables, columns, column types, indexes and parent and child tables. It
 * also turns a table, a requested column set and an index into an ISchemaQuery, and splits a
 * column list into value and unknown columns through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace MSQL
{
    public interface ISchemaReader : IDisposable
    {
        ISchemaReaderHelper Helper { get; }

        IDbConnection CreateConnection();

        bool ExistsTable(string tableName);

        IEnumerable<string> GetChildTablesUp(string tableName);

        DbType GetColumnDataType(string tableName, string columnName);
        ICollection<string> GetColumnNames(string tableName);
        Type GetColumnType(string tableName, string columnName);
        string[] GetIndexColumnNames(string tableName);
        bool GetIsColumnName(string tableName, string columnName);

        IEnumerable<string> GetParentTablesDown(string tableName);
        string[] GetParentTablesUp(string tableName);
        string[] GetSuperIndexColumnNames(string tableName);
        string[] GetVariantIndexColumnNames(string tableName);

        void LoadSchema();

        ISchemaQuery PerformSchemaQuery(string tableName, string[] columns, string[] index);
        void SelectColumns(string tableName, SqlColumnList columnList, out string[] valueColumns, out string[] unknownColumns);
    }
}
