/*
 * Declares factory methods that return Npgsql connections, built from server configuration, to a
 * database chosen by Guid, to the global database, or to a named global module database.
 */
using System;
using valvivex.lib;
using Npgsql;

namespace PostgresSchemaUpgrade.DbScema
{
    public interface ISchemaFactoryConnectionFactory
    {
        NpgsqlConnection CreateAisConnection(IValvivexServerConfig2 valvivexServerConfig, Guid dbid);
        NpgsqlConnection CreateGloalConnection(IValvivexServerConfig2 valvivexServerConfig);
        NpgsqlConnection CreateGloalModuleConnection(IValvivexServerConfig2 valvivexServerConfig, string moduleDatabaseName);
    }
}
