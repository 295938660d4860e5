/*
 * Immutable result of SchemaFactory.GeneratePatch and input to DbUpdaterApply: the schema, the
 * target version, the ordered SQL commands and which database to use. A null SeparateDatabaseName
 * selects the AIS database identified by Dbid.
 */
using System;
namespace PostgresSchemaUpgrade.DbScema
{
    public class SchemaPatch
    {
        public readonly string[] Commands;

        public readonly Guid Dbid;

        public readonly string SchemaName;

        public readonly int SchemaVersion;

        public readonly string SeparateDatabaseName;

        public SchemaPatch(string schemaName, int schemaVersion, string[] commands, Guid dbid, string separateDatabaseName)
        {
            SchemaName = schemaName;
            SchemaVersion = schemaVersion;
            Commands = commands;
            Dbid = dbid;
            SeparateDatabaseName = separateDatabaseName;
        }
    }
}
