using System;
using System.Xml;
using valvivex.lib;

namespace altetro
{
    /// <summary>
    /// One AIS database of the local PostgreSQL: its name "ais" + dbid (N format) and its
    /// description, the aisDb document kept as the database comment or in a backup manifest.
    /// </summary>
    public class DatabaseAisInfo : IDatabaseAisInfo
    {
        private const string PREFIX = "ais";

        public DatabaseAisInfo(string dbName, XmlDocument doc)
        {
            DbName = dbName;
            Doc = doc;
        }

        public string DbName { get; private set; }

        public XmlDocument Doc { get; private set; }

        public Guid Dbid
        {
            get { return new Guid(DbName.Substring(PREFIX.Length)); }
        }

        public string AisType
        {
            get { return ReadText("/aisDb/aisType"); }
        }

        /// <summary>
        /// Parsed on every read, so a malformed address throws UriFormatException here.
        /// </summary>
        public Uri AisUrl
        {
            get
            {
                var text = ReadText("/aisDb/aisUrl");
                return string.IsNullOrEmpty(text) ? null : new Uri(text);
            }
        }

        /// <summary>
        /// The applicationInfo element of the description as a document of its own, or null.
        /// </summary>
        public XmlDocument ApplicationInfo
        {
            get
            {
                var node = Doc == null ? null : Doc.SelectSingleNode("/aisDb/applicationInfo");
                if (node == null)
                    return null;
                var result = new XmlDocument { XmlResolver = null };
                result.AppendChild(result.ImportNode(node, true));
                return result;
            }
        }

        /// <summary>
        /// The aisDb entry of a backup manifest (/manifest/aisDbs/aisDb[@dbid]) for a database
        /// name, as a description without the dbid attribute; null when the manifest has none.
        /// </summary>
        public static DatabaseAisInfo CreateFromManifest(XmlDocument manifest, string dbName)
        {
            var dbid = dbName.Substring(PREFIX.Length);
            foreach (XmlElement aisDb in manifest.SelectNodes("/manifest/aisDbs/aisDb"))
            {
                if (string.Equals(aisDb.GetAttribute("dbid"), dbid, StringComparison.OrdinalIgnoreCase))
                {
                    var doc = new XmlDocument { XmlResolver = null };
                    var element = (XmlElement)doc.ImportNode(aisDb, true);
                    element.RemoveAttribute("dbid");
                    doc.AppendChild(element);
                    return new DatabaseAisInfo(dbName, doc);
                }
            }

            return null;
        }

        public override string ToString()
        {
            return string.Format("{0}|{1}|{2}", DbName, AisType, ReadText("/aisDb/aisUrl"));
        }

        private string ReadText(string xpath)
        {
            var node = Doc == null ? null : Doc.SelectSingleNode(xpath);
            return node == null ? null : node.InnerText.Trim();
        }
    }
}
