// Stand-in for the host program's banner tools (assembly Dialog.Advert2), which ValvivexContainer
// creates for IAdvert2Tool: it unpacks files from the local ad store advert.db3 in AdvertDbFolder.
// The store is an SQLite database with one table, files(name TEXT PRIMARY KEY, data BLOB): the
// definition files (e.g. intro_screens.xml), the banners they name, and the buttons under
// "buttons/". Only what VALVIVEX.Tools calls is here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using valvivex.lib.Interfaces;

namespace Dialog.Advert2
{
    public class BannerTools : IAdvert2Tool
    {
        public const string StoreFileName = "advert.db3";

        private readonly List<string> extracted = new List<string>();

        public bool ButtonsExtract { get; set; }
        public bool EmptyTrashCanOnDispose { get; set; } = true;
        public bool EmptyDirectoryBeforeExtract { get; set; } = true;
        public bool AutoShowException { get; set; } = true;
        public string AdvertDbFolder { get; set; }
        public bool Disposing { get; private set; }

        /// <summary>
        /// Unpacks the definition file sourceName, the files that match fileMask (wildcards * and ?;
        /// every other file when none is given) and, with ButtonsExtract, the buttons into a folder of
        /// its own under the temp folder, and returns that folder; "" when the store or the definition is
        /// missing.
        /// </summary>
        public string ExtractFiles(string sourceName, string fileMask = null)
        {
            string store = Path.Combine(AdvertDbFolder ?? string.Empty, StoreFileName);
            if (string.IsNullOrEmpty(sourceName) || !File.Exists(store))
                return string.Empty;

            var mask = fileMask == null ? null
                : new Regex("^" + Regex.Escape(fileMask).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
            string target = Path.Combine(Path.GetTempPath(), "VALVIVEX", "Advert2", Path.GetFileNameWithoutExtension(sourceName));
            if (EmptyDirectoryBeforeExtract && Directory.Exists(target))
                Directory.Delete(target, true);
            Directory.CreateDirectory(target);

            bool definitionFound = false;
            using (var connection = new SQLiteConnection { ConnectionString = "Data Source=" + store + ";Read Only=True" })
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT name, data FROM files";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string name = reader.GetString(0);
                            bool definition = string.Equals(name, sourceName, StringComparison.OrdinalIgnoreCase);
                            bool button = name.StartsWith("buttons/", StringComparison.OrdinalIgnoreCase);
                            bool wanted = definition || (button ? ButtonsExtract
                                : mask == null ? !name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) : mask.IsMatch(name));
                            if (!wanted)
                                continue;
                            string path = Path.GetFullPath(Path.Combine(target, name));
                            if (!path.StartsWith(Path.GetFullPath(target), StringComparison.Ordinal))
                                continue;
                            Directory.CreateDirectory(Path.GetDirectoryName(path));
                            File.WriteAllBytes(path, (byte[])reader.GetValue(1));
                            definitionFound |= definition;
                        }
                    }
                }
            }
            if (!definitionFound)
                return string.Empty;
            extracted.Add(target);
            return target + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
            if (!EmptyTrashCanOnDispose)
                return;
            foreach (var folder in extracted)
            {
                try { Directory.Delete(folder, true); }
                catch (IOException) { }
            }
        }
    }
}
