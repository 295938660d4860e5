/*
 * Loads every database's AIS information once, at construction, from the server's cluster manager,
 * and serves it by database name. Later changes on the server are not seen by an existing
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using valvivex.lib;
using ixberen;
using valvivex.lib.backup;

namespace altetro
{
    /// <summary>
    /// General / all databases collection.
    /// </summary>
    public class PostgresDatabaseCollection: IDatabaseCollection
    {
        /// <summary>
        /// The key is DbName. Dictionary.Add throws ArgumentException when two infos share a name,
        /// so the constructor fails on duplicates.
        /// </summary>
        IDictionary<String, IDatabaseAisInfo> databaseInfoDictionary = new Dictionary<String, IDatabaseAisInfo>();

        public PostgresDatabaseCollection(IValvivexServerConfig serverConfig)
        {
            IDatabaseClusterManager clusterManager = new valvivex.servercore.AisSubscribers();

            foreach (var databaseAisInfo in clusterManager.GetDatabaseAisInfos(serverConfig))
            {
                databaseInfoDictionary.Add(databaseAisInfo.DbName, databaseAisInfo);
            }

        }

        public IEnumerable<String> DbNames
        {
            get
            {
                return databaseInfoDictionary.Keys;
            }
        }

        public IDatabaseAisInfo GetManifestForDbName(String dbName)
        {
            // An unknown name throws KeyNotFoundException rather than returning null.
            return databaseInfoDictionary[dbName];
        }

        public override string ToString()
        {
            // Each entry comes from the info's own ToString, and the entries are joined with "^".
            // A null info contributes an empty string.
            var entries = DbNames.Select(dbName => GetManifestForDbName(dbName) == null ? String.Empty : GetManifestForDbName(dbName).ToString()).ToArray();

            return string.Join("^", entries);

        }

    }
}
