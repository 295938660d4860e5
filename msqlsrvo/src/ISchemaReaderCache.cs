/*
 * Declares a cache of ISchemaReader instances: each call names the reader by a moniker, a
 * createNew flag, a base directory and a server configuration, and can look one up, store one or
 * revoke one.
 */
using System.Collections.Concurrent;
using valvivex.lib;

namespace MSQL
{
    public interface ISchemaReaderCache
    {
        void RevokeSchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig);

        void SetSchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig, ISchemaReader schemaReader);

        bool TryGetSchemaReader(string moniker, bool createNew, string baseDir, IValvivexServerConfig valvivexServerConfig, out ISchemaReader schemaReader);

    }
}
