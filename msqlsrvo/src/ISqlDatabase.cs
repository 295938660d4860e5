using System;

namespace MSQL
{
    /// <summary>
    /// One mounted database: the table and cursor calls of the server without the moniker.
    /// </summary>
    public interface ISqlDatabase : IDisposable
    {
        void AlterTable(string tableName, string description);
        void CreateTable(string tableName, string description);
        void Delete(string tableName, string[] columnNames, object[] columnValues);
        void DeleteAll(string tableName, string[] columnNames, object[] columnValues);
        void DropTable(string tableName);
        void EnforceConstraints(string tableName);
        bool Exist(string tableName, string[] colNames, object[] values);
        bool ExistAny(string tableName, string[] colNames, object[] values);
        bool Get(string tableName, string[] columnNames, ref object[] values);
        string[] GetColumnNames(string tableName);
        string[] GetTableNames();
        long GetUserVersion();
        void Insert(string tableName, string[] colNames, object[] values);
        void InsertRaw(string tableName, string[] colNames, object[] values);
        bool Next(string tableName, string[] colNames, ref object[] values);
        bool NextFirst(string tableName, string[] colNames, ref object[] values);
        object[,] NextV(string tableName, string[] colNames, object[] values, long count);
        object[,] NextV(string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] NextVFirst(string tableName, string[] colNames, object[] values, long count);
        object[,] NextVFirst(string tableName, string[] colNames, object[] values, long count, string[] index);
        bool Prev(string tableName, string[] colNames, ref object[] values);
        bool PrevFirst(string tableName, string[] colNames, ref object[] values);
        object[,] PrevV(string tableName, string[] colNames, object[] values, long count);
        object[,] PrevV(string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] PrevVFirst(string tableName, string[] colNames, object[] values, long count);
        object[,] PrevVFirst(string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] Query(string database, string sql, string[] sqlParams, object[] paramValues);
        void Set(string tableName, string[] colNames, object[] values);
        void Update(string tableName, string[] colNames, object[] values);
    }
}
