using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using altetro;
using ixberen;
using Npgsql;
using valvivex.lib;
using valvivex.servermanager;

namespace valvivex.servercore
{
    /// <summary>
    /// The AIS databases of the local PostgreSQL: every database named "ais" + 32 hex digits whose
    /// comment (pg_shdescription) holds its aisDb description.
    /// </summary>
    public class AisSubscribers : IDatabaseClusterManager
    {
        public const string PREFIX = "ais";

        private static readonly Regex AisDbName = new Regex("^ais[0-9a-f]{32}$");

        public static string GenerateDbName(Guid dbid)
        {
            return PREFIX + dbid.ToString("N").ToLowerInvariant();
        }

        /// <summary>
        /// Reads the list at each call; databases without a readable description are left out.
        /// The superuser comes from the config when it carries one, else from ValvivexServerConfig2.
        /// </summary>
        public static IEnumerable<DatabaseAisInfo> GetAisList(IValvivexServerConfig serverConfig)
        {
            var credentials = serverConfig as IValvivexServerConfig2 ?? new ValvivexServerConfig2();
            var connectionString = string.Format(
                "Server=127.0.0.1;Port={2};Database=postgres;User ID={0};Password={1};Encoding=UTF8;CommandTimeout=180;Pooling=False",
                credentials.GetPostgresSuperUserName(),
                credentials.GetPostgresSuperUserPassword(),
                serverConfig.ResolvePostgressPort());
            var result = new List<DatabaseAisInfo>();
            using (var conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT d.datname, s.description FROM pg_catalog.pg_database d "
                        + "LEFT JOIN pg_catalog.pg_shdescription s ON s.objoid = d.oid AND s.classoid = 'pg_catalog.pg_database'::regclass "
                        + "WHERE d.datname LIKE @prefix ORDER BY d.datname";
                    cmd.Parameters.AddWithValue("prefix", PREFIX + "%");
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dbName = reader.GetString(0);
                            if (!AisDbName.IsMatch(dbName) || reader.IsDBNull(1))
                                continue;
                            var doc = new XmlDocument { XmlResolver = null };
                            try
                            {
                                doc.LoadXml(reader.GetString(1));
                                result.Add(FromDescription(dbName, doc));
                            }
                            catch (Exception e) when (e is XmlException || e is UriFormatException)
                            {
                                Trace.WriteLine(string.Format("AisSubscribers|{0}|{1}", dbName, e.Message));
                            }
                        }
                    }
                }
            }

            return result;
        }

        public IEnumerable<IDatabaseAisInfo> GetDatabaseAisInfos(IValvivexServerConfig serverConfig)
        {
            return GetAisList(serverConfig).Cast<IDatabaseAisInfo>().ToList();
        }

        public IDatabaseAisInfo GetDatabaseAisInfoByDbId(IValvivexServerConfig serverConfig, Guid dbid)
        {
            return GetAisList(serverConfig).FirstOrDefault(ais => ais.Dbid == dbid);
        }

        /// <summary>
        /// The type is compared without case, the address after the same normalisation that
        /// registration stores.
        /// </summary>
        public IDatabaseAisInfo GetDatabaseAisInfoByAisTypeAndUrl(IValvivexServerConfig serverConfig, string aisType, string aisUrl)
        {
            var wanted = LdapToolbox.NormalizeAisUrlValue(aisUrl, aisType);
            return GetAisList(serverConfig).FirstOrDefault(ais =>
                string.Equals(ais.AisType, aisType, StringComparison.OrdinalIgnoreCase)
                && string.Equals(LdapToolbox.NormalizeAisUrlValue(AisUrlText(ais), ais.AisType), wanted));
        }

        /// <summary>
        /// Read as the one entry of a manifest, the form DatabaseAisInfo is made from; the dbid
        /// attribute is taken off again, so Doc is the description as stored.
        /// </summary>
        private static DatabaseAisInfo FromDescription(string dbName, XmlDocument description)
        {
            var manifest = new XmlDocument { XmlResolver = null };
            manifest.LoadXml("<manifest><aisDbs/></manifest>");
            var aisDb = (XmlElement)manifest.ImportNode(description.DocumentElement, true);
            aisDb.SetAttribute("dbid", dbName.Substring(PREFIX.Length));
            manifest.DocumentElement.FirstChild.AppendChild(aisDb);
            var info = DatabaseAisInfo.CreateFromManifest(manifest, dbName);
            info.Doc.DocumentElement.RemoveAttribute("dbid");
            return info;
        }

        private static string AisUrlText(DatabaseAisInfo ais)
        {
            var node = ais.Doc.SelectSingleNode("/aisDb/aisUrl");
            return node == null ? null : node.InnerText;
        }
    }
}
