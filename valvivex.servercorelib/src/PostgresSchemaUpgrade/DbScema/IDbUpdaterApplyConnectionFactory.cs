/*
 * Declares factory methods that return Npgsql connections, built from server configuration, to a
 * named schema in either a database chosen by Guid or a named global module database.
 */
using System;
using valvivex.lib;
using Npgsql;

namespace PostgresSchemaUpgrade.DbScema
{
    public interface IDbUpdaterApplyConnectionFactory
    {
        NpgsqlConnection CreateAisConnectionModul(IValvivexServerConfig2 valvivexServerConfig, Guid dbid, string schemaName);
        NpgsqlConnection CreateGloalModuleConnection(IValvivexServerConfig2 valvivexServerConfig, string moduleDatabaseName, string schemaName);
    }
}
