namespace altetro
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml;
    using Npgsql;
    using valvivex.lib;

    /// <summary>
    /// Decides what a restore does with each database and writes the restored description back
    /// as the database comment.
    /// </summary>
    public static class RestoreHelper
    {
        public enum RestoreCrudOperation
        {
            Create,
            Update,
            Delete
        }

        public class RestorePostgresOperation
        {
            public RestoreCrudOperation Operation { get; set; }

            /// <summary>
            /// The database's name in the archive (its dump folder).
            /// </summary>
            public string DatabaseName { get; set; }

            public string TargetDatabaseName { get; set; }

            public Uri TargetG2ServerUrl { get; set; }

            public XmlDocument TargetManifestDoc { get; set; }
        }

        /// <summary>
        /// The main database "postgres" is restored only by a recovery of a backup that holds the
        /// whole server (full, general or server types); a clone never replaces it.
        /// </summary>
        public static bool ExcludeGlobalDb(IRestorerConfig config)
        {
            if (config.RestoreStrategy == RestoreStrategy.Clone)
                return true;

            switch (config.BackupType)
            {
                case BackupType.None:
                case BackupType.FULL:
                case BackupType.Full:
                case BackupType.FULLG3:
                case BackupType.FullBackup:
                case BackupType.SERVER:
                case BackupType.GeneralOnly:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Recover: an archived database that exists is replaced, one that does not is created, and
        /// an existing database that registers the same AIS (type and address) under another name
        /// is dropped. Clone: every archived database is created under a new dbid.
        /// </summary>
        public static IEnumerable<RestorePostgresOperation> ResolveRestorePostgresOperations(IDatabaseCollection current, IDatabaseCollection archived, RestoreStrategy strategy)
        {
            var result = new List<RestorePostgresOperation>();
            var currentNames = new HashSet<string>(current.DbNames, StringComparer.OrdinalIgnoreCase);

            foreach (var dbName in archived.DbNames.ToList())
            {
                var info = archived.GetManifestForDbName(dbName);
                var operation = new RestorePostgresOperation
                {
                    DatabaseName = dbName,
                    TargetManifestDoc = info == null ? null : info.Doc,
                    TargetG2ServerUrl = (info == null ? null : info.AisUrl) ?? new Uri(string.Empty, UriKind.Relative)
                };

                if (strategy == RestoreStrategy.Clone)
                {
                    operation.Operation = RestoreCrudOperation.Create;
                    operation.TargetDatabaseName = DatabaseAisInfoHelper.GenerateDbName(Guid.NewGuid());
                }
                else
                {
                    operation.Operation = currentNames.Contains(dbName) ? RestoreCrudOperation.Update : RestoreCrudOperation.Create;
                    operation.TargetDatabaseName = dbName;

                    if (info != null)
                    {
                        foreach (var other in currentNames.Where(n => !string.Equals(n, dbName, StringComparison.OrdinalIgnoreCase)).ToList())
                        {
                            var otherInfo = current.GetManifestForDbName(other);
                            if (otherInfo != null && SameAis(otherInfo, info))
                            {
                                result.Add(new RestorePostgresOperation
                                {
                                    Operation = RestoreCrudOperation.Delete,
                                    DatabaseName = other,
                                    TargetDatabaseName = other,
                                    TargetG2ServerUrl = new Uri(string.Empty, UriKind.Relative)
                                });
                                currentNames.Remove(other);
                            }
                        }
                    }
                }

                result.Add(operation);
            }

            return result;
        }

        /// <summary>
        /// Stores the restored description as the comment of the target database.
        /// </summary>
        public static void UpdateG2ServerLocationInManifest(TraceSource trace, string connectionString, string targetDatabaseName, XmlDocument manifestDoc)
        {
            using (var conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                var description = (XmlDocument)manifestDoc.CloneNode(true);
                description.DocumentElement.RemoveAttribute("dbid");
                SetComment(trace, conn, targetDatabaseName, description.OuterXml);
            }
        }

        /// <summary>
        /// Without a description from the archive: the target's own comment gets the new server
        /// address, when one was given.
        /// </summary>
        public static void UpdateG2ServerLocationInManifestDeprecated(TraceSource trace, string targetDatabaseName, string g2ServerUrl, IValvivexServerConfig2 serverConfig)
        {
            if (string.IsNullOrWhiteSpace(g2ServerUrl))
                return;

            var connectionString = string.Format(
                "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=False",
                serverConfig.GetPostgresSuperUserName(),
                serverConfig.GetPostgresSuperUserPassword(),
                serverConfig.ResolvePostgressPort());
            using (var conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                string description;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT pg_catalog.shobj_description(oid, 'pg_database') FROM pg_catalog.pg_database WHERE datname = @db";
                    cmd.Parameters.AddWithValue("db", targetDatabaseName);
                    description = cmd.ExecuteScalar() as string;
                }

                if (string.IsNullOrEmpty(description))
                    return;

                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(description);
                var aisUrl = doc.SelectSingleNode("/aisDb/aisUrl") as XmlElement;
                if (aisUrl == null)
                    return;
                aisUrl.InnerText = g2ServerUrl.Trim();
                SetComment(trace, conn, targetDatabaseName, doc.OuterXml);
            }
        }

        private static void SetComment(TraceSource trace, NpgsqlConnection conn, string databaseName, string comment)
        {
            string commandText;
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT pg_catalog.format('COMMENT ON DATABASE %I IS %L', @db, @comment)";
                cmd.Parameters.AddWithValue("db", databaseName);
                cmd.Parameters.AddWithValue("comment", comment);
                commandText = (string)cmd.ExecuteScalar();
            }

            trace.TraceEvent(TraceEventType.Information, 0, "RestoreHelper.SetComment|{0}", databaseName);
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.ExecuteNonQuery();
            }
        }

        private static bool SameAis(IDatabaseAisInfo a, IDatabaseAisInfo b)
        {
            return string.Equals(a.AisType, b.AisType, StringComparison.OrdinalIgnoreCase)
                && string.Equals(AisUrlText(a), AisUrlText(b), StringComparison.OrdinalIgnoreCase);
        }

        private static string AisUrlText(IDatabaseAisInfo info)
        {
            var node = info.Doc == null ? null : info.Doc.SelectSingleNode("/aisDb/aisUrl");
            return node == null ? null : valvivex.servermanager.LdapToolbox.NormalizeAisUrlValue(node.InnerText, info.AisType);
        }
    }
}
