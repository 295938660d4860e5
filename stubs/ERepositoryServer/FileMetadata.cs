// Stand-in: the document types of the repository server's contract (see IWarehouse.cs).
using System;
using System.IO;
using System.Text;

namespace ERepositoryServer
{
    public class FileIdentifier
    {
        public FileIdentifier(string repository, string fileId)
        {
            Repository = repository;
            FileID = fileId;
        }

        public string Repository { get; }
        public string FileID { get; }
    }

    /// <summary>What a caller gives for a new document; the warehouse chooses the rest.</summary>
    public class FileNewMetadata
    {
        public string DirectoryName { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string PatientID { get; set; }
        public string VisitID { get; set; }
        public string Creator { get; set; }
        public string Tag { get; set; }
        public DateTime? SignatureExpiration { get; set; }
        public FileSignatureState? SignatureState { get; set; }
    }

    public class FileUpdateMetadata
    {
        public string SignatureCertificateThumbprint { get; set; }
        public DateTime? SignatureExpiration { get; set; }
        public FileSignatureState? SignatureState { get; set; }
    }

    /// <summary>A stored document; FilePath is relative to its repository, Length is -1 when the content is missing.</summary>
    public class FileMetadata
    {
        public string Repository { get; set; }
        public string FileID { get; set; }
        public string FilePath { get; set; }
        public DateTime? FileDate { get; set; }
        public string PatientID { get; set; }
        public string VisitID { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string Creator { get; set; }
        public string Sha256 { get; set; }
        public string SignatureCertificateThumbprint { get; set; }
        public DateTime? SignatureExpiration { get; set; }
        public FileSignatureState? SignatureState { get; set; }
        public long Length { get; set; }
        public FileThumbnail Thumbnail { get; set; }
        public string Tag { get; set; }
    }

    /// <summary>Conditions of a listing; each one that is set must hold.</summary>
    public class MetadataFilter
    {
        public string Repository { get; set; }
        public string FileID { get; set; }
        public DateTime? FileDateFrom { get; set; }
        public DateTime? FileDateTo { get; set; }
        public string PatientID { get; set; }
        public string VisitID { get; set; }
        public DateTime? ModifiedFrom { get; set; }
        public DateTime? ModifiedTo { get; set; }
        public DateTime? CreatedFrom { get; set; }
        public DateTime? CreatedTo { get; set; }
        public string Creator { get; set; }
        public string SignatureCertificateThumbprint { get; set; }
        public DateTime? SignatureExpirationFrom { get; set; }
        public DateTime? SignatureExpirationTo { get; set; }
        public FileSignatureStateInclude? SignatureStateInclude { get; set; }
        public long? LengthFrom { get; set; }
        public long? LengthTo { get; set; }
    }

    public class SortDescriptor
    {
    }

    public class FileThumbnail
    {
    }

    public enum FileSignatureState
    {
        NotSigned = 0,
        SignedWithoutTimestamp = 1,
        SignedWithTimestamp = 2,
        SignedByUnknownMethod = 3
    }

    [Flags]
    public enum FileSignatureStateInclude
    {
        NotSigned = 1,
        SignedWithoutTimestamp = 2,
        SignedWithTimestamp = 4,
        SignedByUnknownMethod = 8
    }

    /// <summary>A new document's file is already there.</summary>
    public class FileExistsException : IOException
    {
        public FileExistsException(string message) : base(message)
        {
        }
    }

    public static class Helpers
    {
        /// <summary>A repository name is one folder name: no separators, no invalid characters, not "." or "..".</summary>
        public static void CheckRepositoryName(string repository, string paramName)
        {
            if (string.IsNullOrWhiteSpace(repository))
                throw new ArgumentNullException(paramName);
            if (repository.Trim('.').Length == 0 || repository.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                    || repository.IndexOfAny(new[] { '/', '\\' }) >= 0)
                throw new ArgumentException("Invalid repository name '" + repository + "'.", paramName);
        }

        /// <summary>A file path inside a repository: relative, and never climbing out of it.</summary>
        public static void CheckFileRelativePath(string path, string paramName)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentNullException(paramName);
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(path) || path.StartsWith("\\") || path.Contains(":"))
                throw new ArgumentException("File path '" + path + "' is not a relative path.", paramName);
            foreach (var segment in path.Split('/', '\\'))
            {
                if (segment.Length == 0 || segment == "." || segment == "..")
                    throw new ArgumentException("File path '" + path + "' has an empty or relative segment.", paramName);
            }
        }

        public static string ToHexString(byte[] data)
        {
            var sb = new StringBuilder(data.Length * 2);
            foreach (var b in data)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
