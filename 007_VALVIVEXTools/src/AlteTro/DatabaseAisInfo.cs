using System;
using System.Xml;

namespace altetro
{
    /// <summary>
    /// One AIS database as a backup manifest describes it: its aisDb element (aisType, aisUrl) as a document.
    /// </summary>
    public class DatabaseAisInfo : valvivex.lib.IDatabaseAisInfo
    {
        public string AisType { get; private set; }
        public XmlDocument Doc { get; private set; }
        public Uri AisUrl { get; private set; }
        public Guid Dbid { get; private set; }
        public string DbName { get; private set; }

        /// <summary>
        /// The database of the manifest whose aisDb/@dbid matches the database name, or null when the
        /// manifest does not list it.
        /// </summary>
        public static DatabaseAisInfo CreateFromManifest(XmlDocument manifest, string dbName)
        {
            Guid dbid = DatabaseAisInfoHelper.DbName2DbId(dbName);
            XmlElement el = null;
            foreach (XmlElement aisDb in manifest.SelectNodes("/manifest/aisDbs/aisDb"))
            {
                if (Guid.TryParse(aisDb.GetAttribute("dbid"), out Guid id) && id == dbid)
                {
                    el = aisDb;
                    break;
                }
            }
            if (el == null)
                return null;

            var doc = new XmlDocument();
            doc.LoadXml(el.OuterXml);
            return new DatabaseAisInfo
            {
                Doc = doc,
                Dbid = dbid,
                DbName = DatabaseAisInfoHelper.GenerateDbName(dbid),
                AisType = DatabaseAisInfoHelper.GetAisType(doc),
                AisUrl = DatabaseAisInfoHelper.GetAisUrl(doc)
            };
        }
    }
}
