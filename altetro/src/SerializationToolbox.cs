namespace altetro
{
    using System.Xml;
    using valvivex.lib;

    /// <summary>
    /// Writes the configs and database descriptions of a plan into its XML preview.
    /// </summary>
    public static class SerializationToolbox
    {
        public static void IManifestCreatorConfigWriteXml(XmlWriter w, IManifestCreatorConfig oa)
        {
            w.WriteElementString("BackupType", oa.BackupType.ToString());
            w.WriteElementString("DbId", oa.DbId.HasValue ? oa.DbId.Value.ToString("N") : string.Empty);
            w.WriteElementString("G2ServerUrl", oa.G2ServerUrl);
            w.WriteElementString("DeployPath", oa.DeployPath);
            w.WriteElementString("Manifestpath", oa.Manifestpath);
        }

        public static void IArchiverConfigWriteXml(XmlWriter w, IArchiverConfig oa)
        {
            w.WriteElementString("ArchivePath", oa.ArchivePath);
            w.WriteElementString("TemporaryArchiveName", oa.TemporaryArchiveName);
            w.WriteElementString("Manifestpath", oa.Manifestpath);
            w.WriteElementString("TemporaryBackupRootDir", oa.TemporaryBackupRootDir);
            w.WriteElementString("OverwriteArchive", oa.OverwriteArchive.HasValue ? oa.OverwriteArchive.Value.ToString() : string.Empty);
        }

        public static void IDatabaseAisInfoWriteXml(XmlWriter w, IDatabaseAisInfo info)
        {
            w.WriteElementString("DbName", info.DbName);
            w.WriteElementString("AisType", info.AisType);
            w.WriteElementString("AisUrl", info.AisUrl == null ? string.Empty : info.AisUrl.OriginalString);
        }

        public static void OperationConfigWithDirectoryWriteXml(XmlWriter w, OperationConfigWithDirectory oa)
        {
            IArchiverConfigWriteXml(w, oa);
            w.WriteElementString("BackupType", oa.BackupType.ToString());
            w.WriteElementString("DbId", oa.DbId.HasValue ? oa.DbId.Value.ToString("N") : string.Empty);
            w.WriteElementString("DbName", oa.DbName);
            w.WriteElementString("G2ServerUrl", oa.G2ServerUrl);
            w.WriteElementString("RestoreStrategy", oa.RestoreStrategy.ToString());
        }
    }
}
