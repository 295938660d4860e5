/*
 * Copies every top-level file of the server's data\clickbox\config folder into clickbox\config
 * under the temporary backup root. The constructor takes the file list once and deletes earlier
 * copies with the same names. This lets Execute's File.Copy, which does not overwrite, find no
 * existing targets. WriteXml records the source list and the target folder.
 */
using System.Security.Cryptography;
using System.IO;
using System.Xml;

using System.Threading;

using System.Data.SqlClient;

namespace altetro
{
    class ClickboxBackupOperation : ISubOperation
    {
        private string[] sourceFiles;
        private string targetDirectory;


        public ClickboxBackupOperation(IClickboxBackupConfig oa)
        {
            string sourceDirectory = Path.Combine(oa.ResolveValvivexServerRootDir(), @"data\clickbox\config");

            // The list is a snapshot taken here. Files created later are not copied, and
            // subfolders are not included.
            sourceFiles = Directory.GetFiles(sourceDirectory);

            targetDirectory = Path.Combine(oa.TemporaryBackupRootDir, @"clickbox\config");
            Directory.CreateDirectory(targetDirectory);
            // clear folder
            foreach (var fileName in sourceFiles)
            {
                var targetFile = Path.Combine(targetDirectory, Path.GetFileName(fileName));
                // Only targets whose names match a current source file are deleted. Other files
                // already in the target folder stay.
                if (File.Exists(targetFile))
                    File.Delete(targetFile);
            }

        }

        #region ISubOperation Members

        public void Execute(CancellationToken cancellationToken)
        {
            foreach (var fileName in sourceFiles)
            {
                // Execute must follow the constructor's deletion. Any file that reappears at the
                // target in between makes File.Copy throw.
                File.Copy(fileName, Path.Combine(targetDirectory, Path.GetFileName(fileName)));
            }
        }

        public void WriteXml(XmlWriter w)
        {
            // The attribute must come before the child elements, because XmlWriter rejects an
            // attribute once element content has been written.
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteStartElement("sourceFiles");
            foreach (var fileName in sourceFiles)
            {
                w.WriteElementString("sourceFile", fileName);
            }
            w.WriteEndElement();
            w.WriteElementString("targetDirectory", targetDirectory);
        }

        #endregion
    }
}
