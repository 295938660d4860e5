namespace altetro
{
    using System;
    using System.IO;
    using PostgresSchemaUpgrade.Services;

    /// <summary>
    /// A working folder temp\{name} under the server root, emptied when created and deleted on
    /// Dispose.
    /// </summary>
    public class BackupTempDir : IDisposable
    {
        public BackupTempDir(IBackupTempDirConfig config, string name)
        {
            var rootDir = config.ResolveValvivexServerRootDir();
            if (rootDir == null)
                throw new ArgumentNullException("Nenalezen kořenový adresář CGMSERVERu.", "cgmserverRootDir");

            TargetBackupRootDir = Path.Combine(new DirectoryHelper(rootDir).GetTempDir(), name);
            if (Directory.Exists(TargetBackupRootDir))
                Directory.Delete(TargetBackupRootDir, true);
            Directory.CreateDirectory(TargetBackupRootDir);
        }

        public string TargetBackupRootDir { get; private set; }

        public void Dispose()
        {
            if (Directory.Exists(TargetBackupRootDir))
                Directory.Delete(TargetBackupRootDir, true);
        }
    }
}
