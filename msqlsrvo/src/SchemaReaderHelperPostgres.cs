/*
 * Reads Postgres metadata for one schema: tables from pg_tables, primary-key columns from the
 * system catalogs, and column types mapped from provider type names. Npgsql is reached only
 * through reflection and type names, so this code compiles without a reference to it. Error
 * handling lets serialization failures pass and rethrows every other database exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;

namespace MSQL
{
    public class SchemaReaderHelperPostgres : SchemaReaderHelperGeneric
    {
        string schema;
        public SchemaReaderHelperPostgres(string schema)
            : base()
        {
            this.schema = schema;
        }

        /// <summary>
        /// Reads the Code property by reflection, but only for exceptions whose type is
        /// NpgsqlException or PostgresException. Any other exception, or a failed lookup, gives
        /// null, and a failed lookup is also written to the trace.
        /// </summary>
        public static string resolvePostgresErrorCode(DbException ex)
        {
            string code = null;
            try
            {
                var exType = ex.GetType();
                // Npgsql 4 raises the server's errors as its subclass PostgresException.
                if ("Npgsql.NpgsqlException".Equals(exType.FullName) || "Npgsql.PostgresException".Equals(exType.FullName))
                    code = ex.GetType().InvokeMember("Code", BindingFlags.GetProperty, null, ex, new object[0]) as string;
            }
            catch (Exception lookupEx)
            {
                Trace.WriteLine(lookupEx.ToString());
            }
            return code;
        }

        public override string[] ListIndexColumns(IDbConnection conn, string tableName)
        {
            var list = new Queue<string>();
            using (var cmd = conn.CreateCommand())
            {
                // @table is cast to text and then to regclass, so the server resolves the name
                // through its search path and raises an error for an unknown table. The condition
                // attnum = any(indkey) keeps the columns of the table's primary-key index.
                cmd.CommandText = "SELECT pg_attribute.attname, format_type(pg_attribute.atttypid, pg_attribute.atttypmod) " +
           " FROM pg_index, pg_class, pg_attribute " +
        " WHERE pg_class.oid = CAST(CAST(@table AS text) AS regclass) " +
        " AND indrelid = pg_class.oid AND pg_attribute.attrelid = pg_class.oid AND pg_attribute.attnum = any(pg_index.indkey) AND indisprimary";
                var tableParam = cmd.CreateParameter();
                tableParam.ParameterName = "@table";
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
            // The names are sorted alphabetically, so a key on (tenant, id) returns [id, tenant].
            var colNames = list.ToArray();
            Array.Sort<string>(colNames);
            return colNames;
        }

        public override IEnumerable<string> ListTables(IDbConnection conn)
        {
            using (var cmd = conn.CreateCommand())
            {
                // The schema is bound as a parameter, with null sent as an empty string. Tables
                // come back lowercased and in name order.
                cmd.CommandText = "select tablename from pg_tables where schemaname=@schema order by tablename";
                var schemaParam = cmd.CreateParameter();
                schemaParam.ParameterName = "@schema";
                schemaParam.Value = this.schema ?? string.Empty;
                cmd.Parameters.Add(schemaParam);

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
            // Npgsql 4 gives the number of an NpgsqlDbType member (Integer, Boolean, Text, ...)
            // where older versions gave the type's name; the member's name is matched below.
            if (providerType is int)
                providerType = Enum.ToObject(Type.GetType("NpgsqlTypes.NpgsqlDbType, Npgsql", true), providerType);
            // Looking up the enum type with throwOnError true throws if the Npgsql assembly cannot
            // be loaded. After lowercasing, both naming styles match: the name "int4" and the
            // member Integer both give Int32. text, varchar and name all give String, and any
            // other type throws IndexOutOfRangeException.
            string ptype = providerType.ToString().ToLowerInvariant();
            switch (ptype)
            {
                case "bytea":
                    type = DbType.Binary;
                    break;
                case "int4":
                case "integer":
                    type = DbType.Int32;
                    break;
                case "text":
                    type = DbType.String;
                    break;
                case "timestamp":
                    type = DbType.DateTime;
                    break;
                case "uuid":
                    type = DbType.Guid;
                    break;
                case "varchar":
                    type = DbType.String;
                    break;
                case "name":
                    type = DbType.String;
                    break;
                case "numeric":
                    type = DbType.Decimal;
                    break;
                case "date":
                    type = DbType.Date;
                    break;
                case "bool":
                case "boolean":
                    type = DbType.Boolean;
                    break;
                case "xml":
                    type = DbType.Xml;
                    break;
                default:
                    throw new IndexOutOfRangeException(
                        string.Format("Default case of postgress providerType {0}", providerType));
            }
            return type;
        }

        public override void RaiseIfNotConcurencyException(DbException ex)
        {
            // Only SQLSTATE 40001 (serialization failure) is absorbed: it is traced with a message
            // and then the full exception, and the method returns normally. Any other code,
            // including null, is rethrown.
            string code = resolvePostgresErrorCode(ex);
            if ("40001".Equals(code))
            {
                System.Diagnostics.Trace.WriteLine("Concurent SQL operation in progress. Last wins but I was first.");
            }
            else
            {
                throw ex;
            }
            System.Diagnostics.Trace.WriteLine(ex.ToString());
        }
    }
}
