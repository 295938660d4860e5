using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Repositories.Abstracts;
using VALVIVEX.Tools.Serialization;

namespace VALVIVEX.Tools.Repositories.FileSystem
{
    /// <summary>
    /// Keeps unified logs as JSON files; the key of a log is its <see cref="Examined"/>, whose FullPath
    /// names the file (a relative path lies under the temp folder's VALVIVEX\Logs).
    /// </summary>
    public class FileSystemRepository : IRepository
    {
        private readonly JsonSerialization serialization = new JsonSerialization();

        public static string DefaultFolder => Path.Combine(Path.GetTempPath(), "VALVIVEX", "Logs");

        public RepositoryType RepositoryType => RepositoryType.FileSystem;

        private static string PathOf(object key)
        {
            var examined = key as Examined ?? (key as IUnifiedLog)?.Examined
                ?? throw new ArgumentException("The key of a log file is its Examined.", nameof(key));
            return Path.IsPathRooted(examined.FullPath) ? examined.FullPath : Path.Combine(DefaultFolder, examined.FullPath);
        }

        public void AddOrUpdate<TItem>(TItem item)
        {
            var path = PathOf(item);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            serialization.SerializeToFile(item, path);
        }

        public TItem Get<TItem, TKey>(TKey key)
        {
            var path = PathOf(key);
            return File.Exists(path) ? serialization.DeserializeFromFile<TItem>(path) : default(TItem);
        }

        public void Delete<TItem>(TItem item)
        {
            DeleteByKey(item);
        }

        public void DeleteByKey<TKey>(TKey key)
        {
            var path = PathOf(key);
            if (File.Exists(path))
                File.Delete(path);
        }

        public TItem Remove<TItem>(TItem item)
        {
            return Remove<TItem, TItem>(item);
        }

        public TItem Remove<TItem, TKey>(TKey key)
        {
            var item = Get<TItem, TKey>(key);
            DeleteByKey(key);
            return item;
        }

        public IEnumerable<TItem> GetItems<TItem>(Predicate<TItem> predicate)
        {
            if (!Directory.Exists(DefaultFolder))
                return Enumerable.Empty<TItem>();
            return Directory.GetFiles(DefaultFolder, "*", SearchOption.AllDirectories)
                .Select(f => serialization.DeserializeFromFile<TItem>(f))
                .Where(i => predicate(i)).ToList();
        }

        public void ForEachAction<TItem>(Predicate<TItem> predicate, Action action)
        {
            foreach (var unused in GetItems(predicate))
                action();
        }
    }
}
