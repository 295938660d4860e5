/*
 * Reads SQLite metadata: table names from sqlite_master in name order, and column types by
 * treating the provider type as a DbType number. Every database exception is rethrown. Columns
 * come from the base class's LIMIT 0 query, and primary keys from its schema-table key flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace MSQL
{
    public class SchemaReaderHelperSqlite : SchemaReaderHelperGeneric
    {
        public override SqlDialect Dialect { get { return SqlDialect.Sqlite; } }

        public override IEnumerable<string> ListTables(IDbConnection conn)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select tbl_name from sqlite_master where type='table' order by tbl_name";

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
            // The boxed value must be an int and is taken as a DbType member number, so 16 gives
            // DbType.String and 11 gives DbType.Int32.
            var typecode = (int)providerType;
            return (DbType)typecode;
        }

        public override void RaiseIfNotConcurencyException(DbException ex)
        {
            throw ex;
        }
    }
}
