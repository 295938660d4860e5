// Stand-in: the client library of the document repository server (not in this repository). The server's
// part runs in this process: Initialize creates the warehouse plug-in that holds the tenant's documents
// (appSetting "ERepository.Warehouse", an assembly-qualified type name; by default the plug-in of 005),
// and the backups are zip files: "backup.xml" (the manifest: format, time, each document's metadata and
// entry name) and one entry per document's content. Sign-in is not checked (a plain stand-in).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using ERepository.ErrorHandling;
using ERepositoryServer;
using ERepositoryServer.Persistence;
using VALVIVEX.Tools.Exceptions;

namespace ERepository
{
    public class Starter
    {
        public const string WarehouseSetting = "ERepository.Warehouse";
        public const string DefaultWarehouse = "ERepositoryMedicusPersistor.Persistor, ERepositoryMedicusPersistor";
        public const string ManifestEntry = "backup.xml";
        public const int BackupFormat = 1;

        private IWarehouse warehouse;
        private Tenant tenant;
        private LogInfo logInfo;
        private TraceListener trace;

        public event EventHandler<ProgressMessageEventArgs> ProgressMessage;

        public void Initialize(InitParams initParams)
        {
            if (initParams == null)
                throw new ArgumentNullException(nameof(initParams));
            if (string.IsNullOrWhiteSpace(initParams.AisType) || string.IsNullOrWhiteSpace(initParams.AisUrl))
                throw new ArgumentException("AisType and AisUrl are required.", nameof(initParams));
            var typeName = ConfigurationManager.AppSettings[WarehouseSetting];
            if (string.IsNullOrWhiteSpace(typeName))
                typeName = DefaultWarehouse;
            warehouse = (IWarehouse)Activator.CreateInstance(Type.GetType(typeName, true));
            tenant = new Tenant(initParams.AisType, initParams.AisUrl);
            logInfo = new LogInfo { User = initParams.UseDefaultCredentials ? Environment.UserName : initParams.Username };
            Report("Repository of " + tenant.AisType + " " + tenant.AisUrl + " opened.");
        }

        /// <summary>
        /// Writes the documents of the repository (all repositories when null) into a new zip at path; with
        /// diffFrom only those modified since then. Entries are named by the documents' own paths when
        /// originalAttachmentPaths is set, else by their IDs.
        /// </summary>
        public void CreateBackup(CancellationToken? cancellationToken, string path, string repository, DateTime? diffFrom,
            bool originalAttachmentPaths, TraceListener traceListener, TimeSpan timeout, bool continueOnError)
        {
            var manifest = new BackupManifest { Format = BackupFormat, Created = DateTime.Now, DiffFrom = diffFrom, OriginalPaths = originalAttachmentPaths };
            Run(traceListener, () =>
            {
                WriteBackup(path, repository, manifest, null, cancellationToken, timeout, continueOnError);
                ReplaceBackup(path, manifest);
            });
        }

        /// <summary>
        /// Brings an existing backup up to date: documents modified since it was written are read again,
        /// deleted ones are dropped, the others are copied. A backup of another format is refused unless
        /// formatChanges is set; then all its documents are read again in the current format.
        /// </summary>
        public void UpdateBackup(CancellationToken? cancellationToken, string path, string repository, bool formatChanges,
            TraceListener traceListener, TimeSpan timeout, bool continueOnError)
        {
            Run(traceListener, () =>
            {
                if (!File.Exists(path))
                    throw new FileNotFoundException("Backup '" + path + "' does not exist.", path);
                BackupManifest manifest;
                using (var old = ZipFile.OpenRead(path))
                {
                    var oldManifest = ReadManifest(old);
                    if (oldManifest.Format != BackupFormat && !formatChanges)
                        throw new InvalidOperationException("Backup '" + path + "' has format " + oldManifest.Format + ", not " + BackupFormat + ".");
                    manifest = new BackupManifest { Format = BackupFormat, Created = DateTime.Now, DiffFrom = oldManifest.DiffFrom, OriginalPaths = oldManifest.OriginalPaths };
                    var keep = formatChanges ? new Dictionary<string, BackupEntry>()
                        : oldManifest.Files.ToDictionary(F => Key(F.Metadata), StringComparer.OrdinalIgnoreCase);
                    WriteBackup(path, repository, manifest, (md) =>
                    {
                        // Unchanged since the old backup: its entry is copied as it is.
                        if (keep.TryGetValue(Key(md), out var entry) && md.Modified < oldManifest.Created && md.Modified == entry.Metadata.Modified)
                            return Tuple.Create(entry, entry.Entry == null ? null : old.GetEntry(entry.Entry).Open());
                        return null;
                    }, cancellationToken, timeout, continueOnError);
                }
                ReplaceBackup(path, manifest);
            });
        }

        /// <summary>
        /// Puts the documents of a backup (of one repository when given) back through the warehouse. Every
        /// document is checked first; when any fails, nothing is restored.
        /// </summary>
        public void RestoreFromBackup(CancellationToken? cancellationToken, string path, string repository,
            TraceListener traceListener, TimeSpan timeout, bool continueOnError)
        {
            Run(traceListener, () =>
            {
                var deadline = Deadline(timeout);
                using (var zip = ZipFile.OpenRead(path))
                {
                    var files = ReadManifest(zip).Files
                        .Where(F => repository == null || string.Equals(F.Metadata.Repository, repository, StringComparison.OrdinalIgnoreCase)).ToList();
                    var errors = new List<UserException>();
                    foreach (var file in files)
                    {
                        try
                        {
                            warehouse.CheckRestoreFileMetadata(tenant, file.Metadata, null);
                        }
                        catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
                        {
                            errors.Add(new UserException("Document " + file.Metadata.Repository + "/" + file.Metadata.FileID + ": " + ex.Message, ex));
                        }
                    }
                    if (errors.Count > 0)
                        throw new UserAggregateException(errors.Count + " document(s) of backup '" + path + "' cannot be restored.", errors);

                    Each(files, cancellationToken, deadline, continueOnError, (file) =>
                    {
                        using (var content = file.Entry == null ? null : zip.GetEntry(file.Entry).Open())
                            warehouse.RestoreFile(tenant, file.Metadata, content, logInfo, null);
                        return "Restored " + file.Metadata.Repository + "/" + file.Metadata.FilePath;
                    });
                }
            });
        }

        /// <summary>Writes the backup into path + ".tmp".</summary>
        private void WriteBackup(string path, string repository, BackupManifest manifest, Func<FileMetadata, Tuple<BackupEntry, Stream>> reuse,
            CancellationToken? cancellationToken, TimeSpan timeout, bool continueOnError)
        {
            var deadline = Deadline(timeout);
            var filter = new MetadataFilter { Repository = repository, ModifiedFrom = manifest.DiffFrom };
            var files = warehouse.ListFileMetadata(tenant, filter, 0, null);
            Report(files.Length + " document(s) to back up.");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var tmpPath = path + ".tmp";
            using (var zip = ZipFile.Open(tmpPath, ZipArchiveMode.Create))
            {
                Each(files, cancellationToken, deadline, continueOnError, (md) =>
                {
                    var reused = reuse?.Invoke(md);
                    if (reused != null)
                    {
                        using (var content = reused.Item2)
                        {
                            if (content != null)
                                using (var target = zip.CreateEntry(reused.Item1.Entry).Open())
                                    content.CopyTo(target);
                        }
                        manifest.Files.Add(reused.Item1);
                        return "Kept " + md.Repository + "/" + md.FilePath;
                    }
                    var entry = new BackupEntry { Metadata = md };
                    manifest.Files.Add(entry);
                    if (md.Length < 0)
                        return "Warning: document " + md.Repository + "/" + md.FileID + " has no content.";
                    entry.Entry = md.Repository + "/" + (manifest.OriginalPaths ? md.FilePath.Replace('\\', '/') : md.FileID + Path.GetExtension(md.FilePath));
                    using (var content = warehouse.LoadFileContent(tenant, new FileIdentifier(md.Repository, md.FileID), logInfo, null))
                    using (var sha = SHA256.Create())
                    {
                        if (content == null)
                            throw new FileNotFoundException("Document " + md.Repository + "/" + md.FileID + " is no longer in the repository.");
                        using (var target = new CryptoStream(zip.CreateEntry(entry.Entry).Open(), sha, CryptoStreamMode.Write))
                            content.CopyTo(target);
                        md.Sha256 = Helpers.ToHexString(sha.Hash);
                    }
                    return "Backed up " + md.Repository + "/" + md.FilePath;
                });
                using (var target = zip.CreateEntry(ManifestEntry).Open())
                    new XmlSerializer(typeof(BackupManifest)).Serialize(target, manifest);
            }
        }

        /// <summary>The old backup is replaced only by a complete new one.</summary>
        private void ReplaceBackup(string path, BackupManifest manifest)
        {
            if (File.Exists(path))
                File.Delete(path);
            File.Move(path + ".tmp", path);
            Report("Backup '" + path + "' written: " + manifest.Files.Count + " document(s).", 100);
        }

        private void Each<T>(IList<T> items, CancellationToken? cancellationToken, DateTime deadline, bool continueOnError, Func<T, string> job)
        {
            var errors = new List<UserException>();
            for (int i = 0; i < items.Count; i++)
            {
                cancellationToken?.ThrowIfCancellationRequested();
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The operation did not finish in time.");
                try
                {
                    Report(job(items[i]), (i + 1) * 100 / items.Count);
                }
                catch (Exception ex) when (continueOnError && !(ex is OperationCanceledException))
                {
                    errors.Add(new UserException(ex.Message, ex));
                    Report("Warning: " + ex.Message);
                }
            }
            if (errors.Count > 0)
                throw new UserAggregateException(errors.Count + " document(s) failed.", errors);
        }

        private void Run(TraceListener traceListener, Action job)
        {
            if (warehouse == null)
                throw new InvalidOperationException("Starter is not initialized.");
            trace = traceListener;
            try
            {
                job();
            }
            catch (Exception ex)
            {
                trace?.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                trace?.Flush();
                trace = null;
            }
        }

        private static DateTime Deadline(TimeSpan timeout)
        {
            return timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
        }

        private static string Key(FileMetadata md)
        {
            return md.Repository + "/" + md.FileID;
        }

        private static BackupManifest ReadManifest(ZipArchive zip)
        {
            var entry = zip.GetEntry(ManifestEntry) ?? throw new InvalidDataException("The file is not a repository backup (no " + ManifestEntry + ").");
            using (var stream = entry.Open())
                return (BackupManifest)new XmlSerializer(typeof(BackupManifest)).Deserialize(stream);
        }

        private void Report(string message, int progressPercent = -1)
        {
            trace?.WriteLine(message);
            ProgressMessage?.Invoke(this, new ProgressMessageEventArgs(message, progressPercent));
        }
    }

    /// <summary>The table of contents of a backup zip.</summary>
    public class BackupManifest
    {
        public int Format { get; set; }
        public DateTime Created { get; set; }
        public DateTime? DiffFrom { get; set; }
        public bool OriginalPaths { get; set; }
        public List<BackupEntry> Files { get; set; } = new List<BackupEntry>();
    }

    public class BackupEntry
    {
        /// <summary>The zip entry of the content; null when the document had none.</summary>
        public string Entry { get; set; }
        public FileMetadata Metadata { get; set; }
    }
}
