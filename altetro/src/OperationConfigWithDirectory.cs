/*
 * Wraps an OperationConfig together with a BackupTempDir and presents them through the config
 * interfaces that the backup and restore steps take. Most members pass straight through to the
 * wrapped config. The temporary root and the manifest path come from the temp directory instead,
 * and the database name is derived from DbId. Steps handed the same instance therefore share one
 * working folder for a run.
 */
namespace altetro
{
    using System;
    using System.IO;

    public class OperationConfigWithDirectory : IPostgresDbBackupConfig, ICoreBackupConfig, IArchiverConfig,
        IManifestCreatorConfig, valvivex.lib.backup.IManifestCreatorBaseConfig, valvivex.lib.backup.IUserChoice, IRestorerConfig, 
        INewG2ServerLocationMapping, IClickboxBackupConfig
    {
        private BackupTempDir backupTempDir;

        private OperationConfig inner;

        public OperationConfigWithDirectory(OperationConfig inner, BackupTempDir backupTempDir)
        {
            this.inner = inner;
            this.backupTempDir = backupTempDir;
        }

	    public string ArchivePath { get { return inner.ArchivePath; } }

        public BackupType BackupType
        {
            get
            {
                return inner.BackupType;
            }
        }

        public string CoreDir
        {
            get
            {
                return inner.CoreDir;
            }
        }

        public Guid? DbId
        {
            get
            {
                return inner.DbId;
            }
        }

        /// <summary>
        /// With a DbId, the name comes from DatabaseAisInfoHelper.GenerateDbName. Without one, it
        /// falls back to the main "postgres" database. GetNewG2ServerLocationByDbId compares
        /// against this value.
        /// </summary>
        public string DbName
        {
            get
            {
                string dbName;
                if (DbId.HasValue)
                {
                    dbName = DatabaseAisInfoHelper.GenerateDbName(DbId.Value);
                }
                else
                {
                    dbName = "postgres";
                }

                return dbName;
            }
        }

        public bool DeleteSourceArchive
        {
            get
            {
                return inner.DeleteSourceArchive;
            }
        }

        public string DeployPath
        {
            get
            {
                return inner.DeployPath;
            }
        }

        public string G2ServerUrl
        {
            get
            {
                return inner.G2ServerUrl;
            }
        }

        /// <summary>
        /// The manifest is a "manifest" entry inside the temporary root, so it follows whatever
        /// folder the BackupTempDir points at.
        /// </summary>
        public string Manifestpath
        {
            get
            {
                return Path.Combine(this.TemporaryBackupRootDir, "manifest");
            }
        }

        public OperationConfig OperationConfig
        {
            get
            {
                return inner;
            }
        }

        public Nullable<bool> OverwriteArchive
        {
            get
            {
                return inner.OverwriteArchive;
            }
        }

        /// <summary>
        /// Only the Clone function maps to RestoreStrategy.Clone; any other BasicFunctionType value
        /// maps to Recover.
        /// </summary>
        public RestoreStrategy RestoreStrategy
        {
            get
            {
                RestoreStrategy restoreStrategy;
                OperationConfig.BasicFunctionType basicFunctionType = inner.Function;
                if (basicFunctionType == altetro.OperationConfig.BasicFunctionType.Clone)
                {
                    restoreStrategy = altetro.RestoreStrategy.Clone;
                }
                else
                {
                    restoreStrategy = altetro.RestoreStrategy.Recover;
                }

                return restoreStrategy;
            }
        }

        public string TemporaryArchiveName
        {
            get
            {
                return inner.TemporaryArchiveName;
            }
        }

        /// <summary>
        /// Taken from the BackupTempDir rather than the wrapped config. Manifestpath and every step
        /// that writes into or reads from the temporary area build on this path.
        /// </summary>
        public string TemporaryBackupRootDir
        {
            get
            {
                return this.backupTempDir.TargetBackupRootDir;
            }
        }

        public string UpdatesDir
        {
            get
            {
                return inner.UpdatesDir;
            }
        }

        /// <summary>
        /// The argument is compared as a database name, ignoring case, against DbName. Only a match
        /// returns G2ServerUrl; any other name gives null. Example: with DbId unset, DbName is
        /// "postgres", so "POSTGRES" returns the URL and "other" returns null.
        /// </summary>
        public string GetNewG2ServerLocationByDbId(string dbName)
        {
            string location;
            if (string.Compare(dbName, DbName, true) == 0)
            {
                location = G2ServerUrl;
            }
            else
            {
                location = null;
            }

            return location;
        }

        public string ResolveValvivexServerRootDir()
        {
            return inner.ResolveValvivexServerRootDir();
        }

        public string ResolvePostgressPort()
        {
            return inner.ResolvePostgressPort();
        }
    }
}
