/*
 * Fills a temporary backup folder for one archive. The constructor picks the databases, wraps the
 * config with a temp directory named after the archive, and queues the core-file copy, the
 * clickbox backup, the manifest and one dump per database, with the main "postgres" database last.
 * Execute runs the queue in order. Commit and Rollback both dispose the temp directory, and Init
 * does nothing.
 */
namespace altetro
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml;

    using valvivex.lib;

    public class TempBackupDirectoryFiller : IOperation
    {
        private BackupTempDir backupTempDir;

        private IDatabaseCollection databaseInfosForBackup;

        private OperationConfigWithDirectory oa;

        private TraceSource trace;

        private Queue<ISubOperation> sops = new Queue<ISubOperation>();

        public TempBackupDirectoryFiller(TraceSource trace, IDatabaseCollection databaseInfos, OperationConfig oa)
        {
            this.trace = trace;
            // A G3AIS backup requires a DbId and narrows the list through the config. An empty
            // result means the id matched nothing, and construction fails.
            if (oa.BackupType == BackupType.G3AIS)
            {
                if (!oa.DbId.HasValue)
                {
                    throw new ArgumentNullException("oa.DbId", "U BackupType G3AIS je vyžadován zadaný dbId");
                }

                this.databaseInfosForBackup = new FilteredDatabaseCollection(databaseInfos, oa);
                if (this.databaseInfosForBackup.DbNames.Count() == 0)
                {
                    throw new ArgumentException(string.Format("Nenalezen požadovaný dbid:{0}", oa.DbId.Value), "oa.DbId");
                }
            }
            else
            {
                this.databaseInfosForBackup = databaseInfos;
            }

            // The name passed is the archive's file name without its extension; for example, an
            // ArchivePath ending in nightly.zip gives nightly.
            backupTempDir = new BackupTempDir(oa, Path.GetFileNameWithoutExtension(oa.ArchivePath));
            this.oa = new OperationConfigWithDirectory(oa, this.backupTempDir);
            // Building the steps already touches the disk: CoreBackupOperation's constructor
            // creates its target folder and clears old copies there.
            var core = new CoreBackupOperation(this.Config);
            this.sops.Enqueue(core);

            var clickbox = new ClickboxBackupOperation(this.Config);
            this.sops.Enqueue(clickbox);

            var manifestCreator = new ManifestCreatorOperation(this.Config, databaseInfosForBackup);
            this.sops.Enqueue(manifestCreator);
            // Each name is looked up once for its manifest, which is traced as XML and gets its
            // own dump step.
            foreach (var databaseInfo in this.databaseInfosForBackup.DbNames.Select(dbName => databaseInfosForBackup.GetManifestForDbName(dbName)))
            {
                this.trace.TraceEvent(TraceEventType.Information, 0, databaseInfo.Doc.OuterXml);
                var dbName = databaseInfo.DbName;
                    var postgresDbBackup = new PostgresDbBackupOperation(trace, this.Config, dbName);
                    this.sops.Enqueue(postgresDbBackup);
            }

            var postgresMainDbBackup = new PostgresDbBackupOperation(trace, this.Config, "postgres");
            this.sops.Enqueue(postgresMainDbBackup);
        }

        public OperationConfigWithDirectory Config
        {
            get
            {
                return this.oa;
            }
        }

        public void Commit()
        {
            // The temp directory is disposed on success just as on failure, so whatever reads the
            // filled folder must do so before Commit.
            this.backupTempDir.Dispose();
        }

        public void Execute(CancellationToken cancellationToken)
        {
            foreach (var operation in this.sops)
            {
                operation.Execute(cancellationToken);
            }
        }

        public void Init(CancellationToken cancellationToken)
        {
        }

        public void Rollback()
        {
            this.backupTempDir.Dispose();
        }

        public void WriteXml(XmlWriter w)
        {
            w.WriteAttributeString("type", this.GetType().Name);
            w.WriteElementString("TargetBackupRootDir", this.backupTempDir.TargetBackupRootDir);
            // Writes each selected database's manifest, then the wrapped config, then every queued
            // step inside a sop element, in queue order.
            foreach (var databaseInfo in databaseInfosForBackup.DbNames.Select(dbName => databaseInfosForBackup.GetManifestForDbName(dbName)))
            {
                w.WriteStartElement("databaseInfo");
                SerializationToolbox.IDatabaseAisInfoWriteXml(w, databaseInfo);
                w.WriteEndElement();
            }

            w.WriteStartElement("oa");
            SerializationToolbox.IArchiverConfigWriteXml(w, this.oa);
            w.WriteEndElement();
            w.WriteStartElement("sops");
            foreach (var sop in this.sops)
            {
                w.WriteStartElement("sop");
                sop.WriteXml(w);
                w.WriteEndElement();
            }

            w.WriteEndElement();
        }
    }
}
