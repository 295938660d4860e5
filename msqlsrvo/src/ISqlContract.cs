using System;

namespace MSQL.Interface
{
    /// <summary>
    /// Table and cursor calls on a mounted database, each naming the database by its moniker.
    /// Stub hands the remote calls on through it.
    /// </summary>
    public interface ISqlContract
    {
        void AlterTable(string moniker, string tableName, string description);
        void CreateTable(string moniker, string tableName, string description);
        void Delete(string moniker, string tableName, string[] colNames, object[] values);
        void DeleteAll(string moniker, string tableName, string[] colNames, object[] values);
        void DropTable(string moniker, string tableName);
        void EnforceConstraints(string moniker, string tableName);
        bool Exist(string moniker, string tableName, string[] colNames, object[] values);
        bool ExistAny(string moniker, string tableName, string[] colNames, object[] values);
        bool Get(string moniker, string tableName, string[] colNames, ref object[] values);
        string[] GetColumnNames(string moniker, string tableName);
        string[] GetTableNames(string moniker);
        Int64 GetUserVersion(string moniker);
        void Insert(string moniker, string tableName, string[] colNames, object[] values);
        bool Next(string moniker, string tableName, string[] colNames, ref object[] values);
        bool NextFirst(string moniker, string tableName, string[] colNames, ref object[] values);
        object[,] NextV(string moniker, string tableName, string[] colNames, object[] values, long count);
        object[,] NextV(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] NextVFirst(string moniker, string tableName, string[] colNames, object[] values, long count);
        object[,] NextVFirst(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index);
        bool Prev(string moniker, string tableName, string[] colNames, ref object[] values);
        bool PrevFirst(string moniker, string tableName, string[] colNames, ref object[] values);
        object[,] PrevV(string moniker, string tableName, string[] colNames, object[] values, long count);
        object[,] PrevV(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] PrevVFirst(string moniker, string tableName, string[] colNames, object[] values, long count);
        object[,] PrevVFirst(string moniker, string tableName, string[] colNames, object[] values, long count, string[] index);
        object[,] Query(string moniker, string sql, string[] sqlParams, object[] paramValues);
        void Set(string moniker, string tableName, string[] colNames, object[] values);
        void Update(string moniker, string tableName, string[] colNames, object[] values);
    }
}
