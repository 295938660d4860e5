using System;
using System.IO;
using System.Xml;
using valvivex.lib.backup;

namespace valvivex.servermanager
{
    /// <summary>
    /// Builds the backup manifest that ManifestDocument reads back:
    /// /manifest[@backupType, @dbId] with the server's deploy.xml and one aisDb[@dbid] per database.
    /// </summary>
    public class ManifestCreator
    {
        private readonly XmlDocument doc = new XmlDocument { XmlResolver = null };
        private readonly XmlElement aisDbs;

        public ManifestCreator(IManifestCreatorBaseConfig config)
        {
            var manifest = doc.CreateElement("manifest");
            doc.AppendChild(manifest);
            manifest.SetAttribute("backupType", config.BackupType.ToString());
            manifest.SetAttribute("created", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
            if (config.DbId.HasValue)
                manifest.SetAttribute("dbId", config.DbId.Value.ToString("N"));
            if (!string.IsNullOrWhiteSpace(config.G2ServerUrl))
                manifest.SetAttribute("g2ServerUrl", config.G2ServerUrl.Trim());

            var deployPath = config.DeployPath;
            if (deployPath != null && File.Exists(deployPath))
            {
                var deploy = new XmlDocument { XmlResolver = null };
                deploy.Load(deployPath);
                manifest.AppendChild(doc.ImportNode(deploy.DocumentElement, true));
            }

            aisDbs = doc.CreateElement("aisDbs");
            manifest.AppendChild(aisDbs);
        }

        public XmlDocument Doc
        {
            get { return doc; }
        }

        /// <summary>
        /// Adds the description of one AIS database under its dbid (N format).
        /// </summary>
        public void AddAisSubscription(Guid dbid, XmlDocument aisDoc)
        {
            var aisDb = (XmlElement)doc.ImportNode(aisDoc.DocumentElement, true);
            aisDb.SetAttribute("dbid", dbid.ToString("N"));
            aisDbs.AppendChild(aisDb);
        }
    }
}
