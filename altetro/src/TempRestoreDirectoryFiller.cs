/*
 * Wraps the config with a temp directory named "restore", so later restore steps find the
 * extracted dumps through the same Config. The archive is opened with SevenZipExtractor in the
 * constructor. Execute extracts into that directory while tracing the percent done, then disposes
 * the extractor and sets a flag. Rollback checks that flag so the extractor is disposed only once,
 * and Init does nothing.
 */
namespace altetro
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Xml;
    using SevenZip;

    /// <summary>
    /// Extracts the archive into a temporary "restore" folder for the restore steps that follow.
    /// Commit and Rollback both delete that folder, and Commit may also delete the source
    /// archive.
    /// </summary>
    public class TempRestoreDirectoryFiller : IOperation
    {
        private SevenZipExtractor decompressor;

        private bool decompressorDisposed;

        private OperationConfigWithDirectory oa;

        private BackupTempDir restoreTempDir;

        private TraceSource trace;

        public TempRestoreDirectoryFiller(OperationConfig operationAtom, TraceSource trace)
        {
            this.trace = trace;
            this.restoreTempDir = new BackupTempDir(operationAtom, "restore");
            this.oa = new OperationConfigWithDirectory(operationAtom, this.restoreTempDir);
            // This check runs before the archive is opened, so an empty path fails here rather
            // than inside SevenZipExtractor.
            if (string.IsNullOrEmpty(oa.ArchivePath))
            {
                throw new ArgumentNullException("Nebyla zadána cesta k archivu.");
            }

            this.decompressor = new SevenZipExtractor(oa.ArchivePath);
        }

        public OperationConfigWithDirectory Config
        {
            get
            {
                return this.oa;
            }
        }

        private bool deleteSourceArchive
        {
            get
            {
                return oa.DeleteSourceArchive;
            }
        }

        public void Commit()
        {
            // With DeleteSourceArchive set, a successful restore removes the archive; a
            // failed one keeps it, so it can be retried from the same file.
            if (deleteSourceArchive && File.Exists(this.oa.ArchivePath))
            {
                File.Delete(this.oa.ArchivePath);
            }

            this.restoreTempDir.Dispose();
        }

        public void Execute(CancellationToken cancellationToken)
        {
            this.decompressor.Extracting += (
                s,
                e) => this.trace.TraceEvent(TraceEventType.Information, 0, string.Format("Hotovo: {0}%", e.PercentDone));

            // The extraction target is the temporary root, so the extracted dump folders land
            // where the restore steps combine TemporaryBackupRootDir with a database name.
            this.decompressor.ExtractArchive(this.oa.TemporaryBackupRootDir);
            this.decompressor.Dispose();
            this.decompressorDisposed = true;
        }

        public void Init(CancellationToken cancellationToken)
        {
        }

        public void Rollback()
        {
            // After a finished Execute the extractor is already disposed. If extraction failed
            // partway, the flag is still false and the extractor is released here.
            if (!this.decompressorDisposed)
            {
                this.decompressor.Dispose();
            }

            this.restoreTempDir.Dispose();
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteStartElement("oa");
            SerializationToolbox.OperationConfigWithDirectoryWriteXml(w, this.oa);
            w.WriteEndElement();
            w.WriteElementString("restoreTempDirTargetBackupRootDir", this.restoreTempDir.TargetBackupRootDir);
            w.WriteElementString("deleteSourceArchive", deleteSourceArchive.ToString());
        }
    }
}
