/*
 * Declares archive manifest contracts: a factory opens an archive path as an IManifestDocument,
 * which exposes its XmlDocument and per-database entries looked up by name.
 */
using valvivex.lib;
using System.Collections.Generic;
using System.Xml;

namespace altetro
{
    // nejsou nejlepsi, ale ja je potrebuji kvuli testovani
    public interface IManifestDocumentFactory
    {
        IManifestDocument Create(string archivePath);
    }

    public interface IDatabaseCollection
    {
        IEnumerable<string> DbNames { get; }
        IDatabaseAisInfo GetManifestForDbName(string dbName);
    }
    public interface IManifestDocument : IDatabaseCollection
    {
        XmlDocument Doc { get; }
    }

    /// <summary>
    /// Ordinals follow declaration order from zero, so default(BackupType) is FULLG3 and None is 5.
    /// </summary>
    public enum BackupType { FULLG3, FULL, SERVER, AIS, G3AIS, None, Full, OneDbData, OneDbBase, GeneralOnly, DbidOnly, RestoreDbidOnly, All, FullBackup, InitialFullBackup, IncrementalBackup, DifferenceBackup }
}
