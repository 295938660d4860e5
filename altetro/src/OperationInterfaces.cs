namespace altetro
{
    using System;
    using System.Threading;
    using System.Xml;
    using valvivex.lib;
    using valvivex.lib.backup;

    /// <summary>
    /// One step of a plan: Init every step, Execute every step, then Commit or Rollback every step.
    /// </summary>
    public interface IOperation
    {
        void Init(CancellationToken cancellationToken);
        void Execute(CancellationToken cancellationToken);
        void Commit();
        void Rollback();
        void WriteXml(XmlWriter w);
    }

    /// <summary>
    /// A part of a step that only executes.
    /// </summary>
    public interface ISubOperation
    {
        void Execute(CancellationToken cancellationToken);
        void WriteXml(XmlWriter w);
    }

    public enum RestoreStrategy
    {
        Recover,
        Clone
    }

    public interface IBackupTempDirConfig : IValvivexServerConfig
    {
    }

    public interface IPostgresDbBackupConfig : IValvivexServerConfig
    {
        string TemporaryBackupRootDir { get; }
    }

    public interface ICoreBackupConfig : IValvivexServerConfig
    {
        string TemporaryBackupRootDir { get; }
    }

    public interface IClickboxBackupConfig : IValvivexServerConfig
    {
        string TemporaryBackupRootDir { get; }
    }

    public interface IArchiverConfig
    {
        string ArchivePath { get; }
        string TemporaryArchiveName { get; }
        string Manifestpath { get; }
        string TemporaryBackupRootDir { get; }
        bool? OverwriteArchive { get; }
    }

    public interface IManifestCreatorConfig : IManifestCreatorBaseConfig
    {
        string Manifestpath { get; }
    }

    public interface IRestorerConfig : IPostgresDbBackupConfig, IUserChoice
    {
        string ArchivePath { get; }
        RestoreStrategy RestoreStrategy { get; }
    }

    /// <summary>
    /// The server address that a restored database gets; null keeps its own.
    /// </summary>
    public interface INewG2ServerLocationMapping
    {
        string GetNewG2ServerLocationByDbId(string dbName);
    }
}
