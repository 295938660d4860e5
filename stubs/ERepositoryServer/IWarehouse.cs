// Stand-in: the contract of the document repository server (not in this repository) that a warehouse
// plug-in implements; the members the plug-in in 005 implements and the repository client stand-in
// (stubs/ERepository) calls.
using System;
using System.IO;

namespace ERepositoryServer.Persistence
{
    /// <summary>
    /// A store of documents, split into tenants (one practice database each) and repositories.
    /// The state argument carries an open transaction of the caller, or null.
    /// </summary>
    public interface IWarehouse
    {
        Tenant[] GetTenants(object state);
        void CheckNewFileMetadata(Tenant tenant, string repository, FileNewMetadata metadata, object state);
        FileIdentifier AddFile(Tenant tenant, string repository, FileNewMetadata metadata, Stream content, LogInfo logInfo, object state);
        void UpdateFile(Tenant tenant, FileIdentifier file, FileUpdateMetadata metadata, Stream content, LogInfo logInfo, object state);
        void UpdateFileContent(Tenant tenant, FileIdentifier file, Stream content, LogInfo logInfo, object state);
        void UpdateFileMetadata(Tenant tenant, FileIdentifier file, FileUpdateMetadata metadata, object state);
        Stream LoadFileContent(Tenant tenant, FileIdentifier file, LogInfo logInfo, object state);
        bool DeleteFile(Tenant tenant, FileIdentifier file, LogInfo logInfo, object state);
        void CheckRestoreFileMetadata(Tenant tenant, FileMetadata metadata, object state);
        void RestoreFile(Tenant tenant, FileMetadata metadata, Stream content, LogInfo logInfo, object state);
        FileMetadata[] ListFileMetadata(Tenant tenant, MetadataFilter filter, int thumbnailSize, object state);
        FileMetadata[] ListFileMetadataPaged(Tenant tenant, MetadataFilter filter, SortDescriptor[] sort, int offset, int length, out int totalLength, int thumbnailSize, object state);
        FileMetadata[] ListFileMetadata(Tenant tenant, FileIdentifier[] identifiers, int thumbnailSize, object state);
        void SaveThumbnail(Tenant tenant, FileIdentifier file, FileThumbnail thumbnail, object state);
        LogRecord[] GetLogRecords(Tenant tenant, LogFilter filter, object state);
    }

    /// <summary>One database of an AIS, named by its type and URL.</summary>
    public class Tenant
    {
        public Tenant(string aisType, string aisUrl)
        {
            AisType = aisType;
            AisUrl = aisUrl;
        }

        public string AisType { get; }
        public string AisUrl { get; }
    }

    /// <summary>Who does an operation that the warehouse logs.</summary>
    public class LogInfo
    {
        public string User { get; set; }
    }

    public class LogRecord
    {
    }

    public class LogFilter
    {
    }

    public enum OperationType
    {
        DocumentRead
    }
}
