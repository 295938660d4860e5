using System;
using System.Xml;
using altetro;
using valvivex.lib;
using valvivex.servercore;

namespace valvivex.servermanager
{
    /// <summary>
    /// The manifest of one AIS database: its description with the modules, deploy.xml and the
    /// server's settings added by DatabaseAisInfoManifestHelper.
    /// </summary>
    public class CgmserverManifestBuilder
    {
        private readonly IValvivexServerConfig2 serverConfig;

        public CgmserverManifestBuilder(IValvivexServerConfig2 serverConfig)
        {
            this.serverConfig = serverConfig;
        }

        public bool CreateManifestById(Guid dbid, out XmlElement manifest)
        {
            var ais = new AisSubscribers().GetDatabaseAisInfoByDbId(serverConfig, dbid);
            manifest = ais == null ? null : Create(ais);
            return manifest != null;
        }

        public bool CreateManifestByAisTypeAndAisUrl(string aisType, string aisUrl, out XmlElement manifest, out Guid dbid)
        {
            var ais = new AisSubscribers().GetDatabaseAisInfoByAisTypeAndUrl(serverConfig, aisType, aisUrl);
            dbid = ais == null ? Guid.Empty : ais.Dbid;
            manifest = ais == null ? null : Create(ais);
            return manifest != null;
        }

        private XmlElement Create(IDatabaseAisInfo ais)
        {
            return DatabaseAisInfoManifestHelper.CreateManifest(serverConfig, null, ais.Doc, ais.Dbid, ais.DbName);
        }
    }
}
