/*
 * Copies the files directly under the server root's data\core folder into a "core" folder under
 * the temporary backup root. The constructor fixes the file list and removes same-named files from
 * the target, so the copies in Execute, which do not overwrite, do not fail on leftovers. WriteXml
 * records the list and the target folder.
 */
namespace altetro
{
    using System.IO;
    using System.Threading;
    using System.Xml;

    public class CoreBackupOperation : ISubOperation
    {
        private string[] sourceFiles;

        private string targetDirectory;

        public CoreBackupOperation(ICoreBackupConfig oa)
        {
            var sourceFilesSubdir = Path.Combine(oa.ResolveValvivexServerRootDir(), @"data\core");
            // GetFiles does not recurse, so subfolders of data\core are left out. The list is
            // taken here, so files added before Execute runs are not copied.
            this.sourceFiles = Directory.GetFiles(sourceFilesSubdir);

            this.targetDirectory = Path.Combine(oa.TemporaryBackupRootDir, "core");
            Directory.CreateDirectory(this.targetDirectory);
            foreach (var file in sourceFiles)
            {
                var fileInTarget = Path.Combine(this.targetDirectory, Path.GetFileName(file));
                if (File.Exists(fileInTarget))
                {
                    File.Delete(fileInTarget);
                }
            }
        }

        public void Execute(CancellationToken cancellationToken)
        {
            foreach (var file in sourceFiles)
            {
                File.Copy(file, Path.Combine(this.targetDirectory, Path.GetFileName(file)));
            }
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteStartElement("sourceFiles");
            foreach (var file in sourceFiles)
            {
                w.WriteElementString("sourceFile", file);
            }
            w.WriteEndElement();
            w.WriteElementString("targetDirectory", targetDirectory);
        }
    }
}
