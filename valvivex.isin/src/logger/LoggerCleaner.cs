using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Globalization;

namespace valvivex.isin.logger
{
    /// <summary>
    /// Background archiving and cleanup of log files; each start overwrites the stored handle, so
    /// ReceiveResult waits only for the latest job.
    /// </summary>
    [ComVisible(false)]
    class LoggerCleaner : IDisposable
    {
        /// <summary>
        /// Reference asynchronního výsledku komprimace spuštěné z CompressAndCleanLog.
        /// </summary>
        private IAsyncResult asynchResultCompress { get; set; }

        /// <summary>
        /// Callback komprimace, nastavuje ho CompressAndCleanLog.
        /// </summary>
        private object callback { get; set; }

        private delegate void CompressLogCallback(string filename, LoggerStream stream, bool compressCurrentFile = true);

        private Task _findTask;

        /// <summary>
        /// Uvolní reference na běžící komprimaci.
        /// </summary>
        public void Dispose()
        {
            // Only the references are dropped; a job already running is neither stopped nor
            // awaited.
            asynchResultCompress = null;
            _findTask = null;
            callback = null;
        }

        /// <summary>
        /// Asynchronní komprimace aktuálního logu a úklid starých logů.
        /// Pokud je dodán onCompleted, AsyncCallback vždy volá EndInvoke a poté onCompleted.
        /// </summary>
        public bool CompressAndCleanLog(LoggerStream logStream, string logFile,
            bool compressCurrentFile = true,
            Action onCompleted = null)
        {
            if (LoggerSettings.Settings.CompressLog)
            {
                var asyncCallBack = new CompressLogCallback(CompressAndClean);
                callback = asyncCallBack;
                // Without onCompleted no AsyncCallback is passed, so EndInvoke is left to
                // ReceiveResult; with it, EndInvoke runs here and errors are only traced.
                asynchResultCompress = asyncCallBack.BeginInvoke(logFile, logStream, compressCurrentFile,
                    onCompleted != null ? ar =>
                    {
                        // EndInvoke se volá VŽDY – i při výjimce.
                        try
                        {
                            asyncCallBack.EndInvoke(ar);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine($"LoggerCleaner.CompressAndCleanLog: chyba v EndInvoke: {ex.Message}");
                        }
                        // Runs after EndInvoke even when the job threw, so the caller is always
                        // notified.
                        onCompleted();
                    } : null,
                    onCompleted);
                return true;
            }
            // With compression off nothing is started and the caller is notified synchronously.
            onCompleted?.Invoke();
            return false;
        }

        /// <summary>
        /// Spustí vyhledání a archivaci starých logů na samostatném vlákně.
        /// onCompleted se volá po dokončení FindAndCompressOldLogs, případně ihned, pokud je komprimace vypnutá.
        /// </summary>
        public void FindAndCompressOldLog(Action onCompleted = null)
        {
            if (LoggerSettings.Settings.CompressLog)
            {
                // LongRunning asks for a dedicated thread, since the scan does blocking disk and
                // zip work.
                _findTask = Task.Factory.StartNew(
                    FindAndCompressOldLogs,
                    System.Threading.CancellationToken.None,
                    TaskCreationOptions.LongRunning,
                    TaskScheduler.Default);

                // ExecuteSynchronously runs onCompleted on the thread that finished the scan; it
                // also runs when the scan faulted.
                if (onCompleted != null)
                    _findTask.ContinueWith(_ => onCompleted(),
                        TaskContinuationOptions.ExecuteSynchronously);
            }
            else
            {
                onCompleted?.Invoke();
            }
        }

        /// <summary>
        /// Hledání a archivace starých denních logů za posledních LogDeleteAfterDay dní,
        /// poté smazání souborů starších než HardDeleteAfterDay.
        /// </summary>
        private static void FindAndCompressOldLogs()
        {
            if (string.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
                return;

            // Base name comes from the executing assembly with dots replaced, e.g. "A.B" gives
            // "A_B.log" and day files "A_B_20240101*.log".
            string fileLog = $"{Assembly.GetExecutingAssembly().GetName().Name.Replace(".", "_")}.log";
            const string fileMask = "{0}_{1}*";
            // Day 0 (today) is skipped; yesterday back to LogDeleteAfterDay days are archived.
            // With 0 or less the loop does not run.
            for (int i = 1; i <= LoggerSettings.Settings.LogDeleteAfterDay; i++)
            {
                try
                {
                    {
                        string logBase = Path.GetFileNameWithoutExtension(fileLog);
                        string searchPattern = string.Format(fileMask, logBase, DateTime.Today.AddDays(-i).ToString("yyyyMMdd"));
                        foreach (string dayLogFile in Directory.GetFiles(LoggerSettings.Settings.PathLog, $"{searchPattern}.log"))
                        {
                            string logFileMask = string.Format("{0}_{1}", logBase, DateTime.Today.AddDays(-i).ToString("yyyyMMdd"));
                            string fileLog_bare = logFileMask.Replace("*", "");
                            string currentDir = Path.GetDirectoryName(dayLogFile);
                            // The zip name is the day mask plus a suffix from CurrentFile, e.g.
                            // "dir\A_B_20240101_<n>.zip"; each file of that day goes through
                            // CompressLog.
                            fileLog_bare = $"{currentDir}\\{fileLog_bare}_{LoggerSettings.Settings.CurrentFile(currentDir + "\\" + fileLog_bare, logFileMask, ".zip")}.zip";
                            CompressLog(dayLogFile, fileLog_bare);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Archivace staršího logu selhala – logujeme a pokračujeme na další den.
                    System.Diagnostics.Trace.WriteLine($"LoggerCleaner.FindAndCompressOldLogs: chyba pro den -{i}: {ex.Message}");
                }
            }

            // Runs after archiving, so zips made above also fall under the hard limit by the date
            // in their names.
            DeleteAllByHardLimit(LoggerSettings.Settings.PathLog, LoggerSettings.Settings.HardDeleteAfterDay);
        }


        /// <summary>
        /// Komprimace aktuálního logu a úklid podle nastavených limitů, spouštěno z metody CompressAndCleanLog.
        /// </summary>
        private static void CompressAndClean(string filename, LoggerStream loggerStream,
            bool compressCurrentFile = true)
        {
            // Cleanup limits below apply even when compressCurrentFile is false or filename is
            // empty.
            if (Logger.LoggerOff) return;

            if (!string.IsNullOrEmpty(filename))
            {
                if (LoggerSettings.Settings.CompressLog)
                {
                    if (compressCurrentFile)
                    {
                        string fileMask = loggerStream.FileLogMask.Replace("*", "");
                        var currentDir = Path.GetDirectoryName(filename);
                        fileMask = $"{currentDir}\\{fileMask}_{LoggerSettings.Settings.CurrentFile(currentDir + "\\" + fileMask, loggerStream.FileLogMask, ".zip")}.zip";
                        CompressLog(filename, fileMask);
                    }
                }
            }

            // Order matters: age first, then count, total size and daily size, each working on
            // what the previous step left.
            if (LoggerSettings.Settings.LogDeleteAfterDay > 0) ClearByLongTime(loggerStream);

            if (LoggerSettings.Settings.CountConfigPerDay > 0) ClearByDailyCount(loggerStream);
            if (LoggerSettings.Settings.SizeMbAllLogs > 0) ClearByAllSize(loggerStream);
            if (LoggerSettings.Settings.SizeMbLogsPerDay > 0) ClearByDailySize(loggerStream);
        }

        /// <summary>
        /// Zkomprimování logu do zip archivu a jeho následné smazání.
        /// Pokud už archiv záznam se stejným názvem obsahuje, komprimace se přeskočí a log se jen smaže.
        /// </summary>
        private static void CompressLog(string fileLog, string fileZip)
        {
            if (Logger.LoggerOff) return;

            ZipArchive zipArchive = null;
            bool lCompress = false;
            string entryName = Path.GetFileName(fileLog);
            try
            {
                // A new archive is created; an existing one is opened for update so that several
                // logs of a day share one zip.
                if (!File.Exists(fileZip))
                    zipArchive = ZipFile.Open(fileZip, ZipArchiveMode.Create);
                else
                {
                    zipArchive = ZipFile.Open(fileZip, ZipArchiveMode.Update);
                    if (zipArchive.GetEntry(entryName) != null)
                    {
                        // Log již v archivu existuje – přeskočí se, ale soubor se smaže
                        Logger.Info($"Log '{entryName}' byl již archivován v '{fileZip}', přeskakuji komprimaci.");
                        // Marks the log as handled so it is deleted without a duplicate entry.
                        lCompress = true;
                    }
                }
                if (!lCompress)
                {
                    zipArchive.CreateEntryFromFile(fileLog, entryName, CompressionLevel.Optimal);
                    lCompress = true;
                }
            }
            finally
            {
                // Disposing writes the archive; it happens before deletion, so the log is removed
                // only after the zip is complete.
                zipArchive?.Dispose();
            }

            // Permissions are widened whenever the zip exists, even if adding the entry threw and
            // the exception is propagating.
            if (File.Exists(fileZip))
                LoggerStream.SetFileEveryoneFullControl(fileZip);

            if (lCompress)
            {
                try
                {
                    // Log se úspěšně zkomprimoval NEBO byl již archivován – smazání je korektní operace.
                    File.Delete(fileLog);
                    Logger.Info($"Smazání logu '{entryName}' po jeho archivaci {fileZip}.");
                }
                catch (UnauthorizedAccessException)
                {
                    Logger.Info($"Log '{entryName}' byl archivován, ale nelze ho smazat – nedostatečná oprávnění. Soubor bude odstraněn až po spuštění s vyššími právy.");
                    Logger.RaiseFileDeleteFailed(fileLog);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                }
            }
        }

        /// <summary>
        /// Čeká na dokončení asynchronní práce.
        /// Vrací true, pokud se práce dokončila v zadaném timeoutu, jinak false.
        /// </summary>
        /// <returns></returns>
        public bool ReceiveResult(int timeout)
        {
            // The compression job takes priority; if one was ever started, a find task is not
            // waited on here.
            if (callback is CompressLogCallback)
            {
                if (asynchResultCompress == null)
                    return false;

                bool lRes = asynchResultCompress.AsyncWaitHandle.WaitOne(timeout);
                if (lRes && asynchResultCompress.AsyncState == null)
                    ((CompressLogCallback)callback).EndInvoke(asynchResultCompress);
                return lRes;
            }

            if (_findTask != null)
            {
                bool lRes = _findTask.Wait(timeout);
                // A faulted scan is logged, but the return value still reflects only whether it
                // finished in time.
                if (_findTask.IsFaulted && _findTask.Exception != null)
                    Logger.Exception(_findTask.Exception.GetBaseException(), false);
                return lRes;
            }

            // Reached when neither job was started, e.g. after Dispose or with compression off.
            throw new InvalidOperationException($"[{LoggerSettings.Settings.Modulename}]|Neocekavany typ callbacku {callback?.GetType().ToString() ?? "null"}");
        }

        /// <summary>
        /// Smaže logy a archivy, jejichž poslední zápis je starší než LogDeleteAfterDay dní.
        /// </summary>
        /// <param name="loggerStream"></param>
        private static void ClearByLongTime(LoggerStream loggerStream)
        {
            if (LoggerSettings.Settings.LogDeleteAfterDay < 1)
                return;
            List<KeyValuePair<DateTime, string>> fileList = SortFilesDescMany(loggerStream, $"{loggerStream.FileLogBase}_*", new string[] { ".log", ".zip" });
            var fileToDelete = fileList?.OrderByDescending(key => key.Key);
            if (fileToDelete != null)
            {
                foreach (KeyValuePair<DateTime, string> kvp in fileToDelete)
                {
                    DateTime daWrite = File.GetLastWriteTime(kvp.Value);
                    // Compares last write time, not the date in the name; with 7 days a file last
                    // written 8 days ago is deleted.
                    if (daWrite.Date < DateTime.Today.Add(-TimeSpan.FromDays(LoggerSettings.Settings.LogDeleteAfterDay)))
                    {
                        try
                        {
                            File.Delete(kvp.Value);
                            Logger.Info("CleanOldFiles.ClearByLongTime " + kvp.Value);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            Logger.Info($"CleanOldFiles.ClearByLongTime – nelze smazat '{kvp.Value}': nedostatečná oprávnění.");
                            Logger.RaiseFileDeleteFailed(kvp.Value);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ponechá nejnovějších CountConfigPerDay logů aktuálního dne, ostatní smaže.
        /// </summary>
        /// <param name="loggerStream"></param>
        private static void ClearByDailyCount(LoggerStream loggerStream)
        {
            if (LoggerSettings.Settings.CountConfigPerDay < 1)
                return;

            List<KeyValuePair<DateTime, string>> fileList = SortFilesDescMany(loggerStream, loggerStream.FileLogMask, new string[] { ".log", ".zip" });
            var fileToDelete = fileList?.OrderByDescending(key => key.Key);
            int i = 0;
            if (fileToDelete != null)
            {
                foreach (KeyValuePair<DateTime, string> kvp in fileToDelete)
                {
                    i++;
                    // Newest files by last write time are kept; e.g. with 3 the fourth and older
                    // are deleted.
                    if (i > LoggerSettings.Settings.CountConfigPerDay)
                    {
                        try
                        {
                            File.Delete(kvp.Value);
                            Logger.Info("CleanOldFiles.ClearByDailyCount " + kvp.Value);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            Logger.Info($"CleanOldFiles.ClearByDailyCount – nelze smazat '{kvp.Value}': nedostatečná oprávnění.");
                            Logger.RaiseFileDeleteFailed(kvp.Value);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks files from newest to oldest summing sizes; once the total exceeds SizeMbAllLogs
        /// MB, that file and every older one are deleted.
        /// </summary>
        private static void ClearByAllSize(LoggerStream loggerStream)
        {
            if (LoggerSettings.Settings.SizeMbAllLogs < 1)
                return;
            List<KeyValuePair<DateTime, string>> fileList = SortFilesDescMany(loggerStream, loggerStream.FileLogBase + "_*", new string[] { ".log", ".zip" });
            var fileToDelete = fileList?.OrderByDescending(key => key.Key);
            long fileSizeAll = 0;
            if (fileToDelete != null)
            {
                foreach (KeyValuePair<DateTime, string> kvp in fileToDelete)
                {
                    fileSizeAll += new FileInfo(kvp.Value).Length;
                    // The multiplication is done in Int64, so limits of 2048 MB or more do not
                    // overflow.
                    if (fileSizeAll > LoggerSettings.Settings.SizeMbAllLogs * 1024L * 1024)
                    {
                        try
                        {
                            File.Delete(kvp.Value);
                            Logger.Info("CleanOldFiles.ClearByAllSize " + kvp.Value);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            Logger.Info($"CleanOldFiles.ClearByAllSize – nelze smazat '{kvp.Value}': nedostatečná oprávnění.");
                            Logger.RaiseFileDeleteFailed(kvp.Value);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Smaže nejstarší logy aktuálního dne, jakmile jejich celková velikost překročí SizeMbLogsPerDay.
        /// </summary>
        /// <param name="loggerStream"></param>
        private static void ClearByDailySize(LoggerStream loggerStream)
        {
            if (LoggerSettings.Settings.SizeMbLogsPerDay < 1)
                return;
            long fileSizeAll = 0;
            List<KeyValuePair<DateTime, string>> fileList = SortFilesDescMany(loggerStream, loggerStream.FileLogMask, new string[] { ".log", ".zip" });
            var fileToDelete = fileList?.OrderByDescending(key => key.Key);
            if (fileToDelete != null)
            {
                foreach (KeyValuePair<DateTime, string> kvp in fileToDelete)
                {
                    fileSizeAll += new FileInfo(kvp.Value).Length;
                    // The running total still includes deleted files, so after the first overflow
                    // every older file is removed.
                    if (fileSizeAll > LoggerSettings.Settings.SizeMbLogsPerDay * 1024 * 1024)
                    {
                        try
                        {
                            File.Delete(kvp.Value);
                            Logger.Info("CleanOldFiles.ClearByDailySize " + kvp.Value);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            Logger.Info($"CleanOldFiles.ClearByDailySize – nelze smazat '{kvp.Value}': nedostatečná oprávnění.");
                            Logger.RaiseFileDeleteFailed(kvp.Value);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Vyhledá soubory podle masky a přípon a vrátí je spolu s časem posledního zápisu.
        /// Pokud žádný soubor nenajde, vrací null.
        /// </summary>
        /// <param name="loggerStream"></param>
        /// <param name="fileMask"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        private static List<KeyValuePair<DateTime, string>> SortFilesDescMany(LoggerStream loggerStream, string fileMask, params string[] extension)
        {
            var fileList = new List<KeyValuePair<DateTime, string>>();
            if (!string.IsNullOrEmpty(loggerStream.FileLogPath))
            {
                string[] fileEntries = new string[0];
                foreach (string ext in extension)
                {
                    try
                    {
                        // If the mask already ends with this extension it is used as is, otherwise
                        // the extension is appended.
                        string[] files = Path.GetExtension(fileMask) == ext
                            ? Directory.GetFiles(loggerStream.FileLogPath, fileMask)
                            : Directory.GetFiles(loggerStream.FileLogPath, fileMask + ext);
                        // Union drops duplicates when one file matches several patterns.
                        fileEntries = fileEntries.Union(files).ToArray();
                    }
                    catch (Exception ex)
                    {
                        // POZOR: Directory.GetFiles může selhat při přístupu k neexistujícímu adresáři nebo nedostatečným oprávněním.
                        System.Diagnostics.Trace.WriteLine($"LoggerCleaner.SortFilesDescMany: chyba při hledání souborů '{fileMask}{ext}': {ex.Message}");
                    }
                }
                // Returns null when nothing matched but an empty list when the path is empty;
                // callers check for null.
                if (fileEntries.Count() == 0)
                    return null;
                foreach (string fileName in fileEntries)
                {
                    DateTime daWrite = File.GetLastWriteTime(fileName);
                    fileList.Add(new KeyValuePair<DateTime, string>(daWrite, fileName));
                }
            }
            return fileList;
        }

        /// <summary>
        /// Smaže všechny soubory .log a .zip v adresáři, jejichž datum v názvu (yyyyMMdd)
        /// je starší než zadaný počet dní.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="days"></param>
        private static void DeleteAllByHardLimit(string path, int days)
        {
            if (days < 1 || string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return;

            // The first 8-digit run in the name is taken as the date; a non-date run fails
            // TryParseExact and the file is kept.
            var datePattern = new Regex(@"(\d{8})", RegexOptions.Compiled);
            var cutoff = DateTime.Today.AddDays(-days);

            string[] fileEntries;
            try
            {
                fileEntries = Directory.GetFiles(path, "*.log")
                                .Concat(Directory.GetFiles(path, "*.zip"))
                                .ToArray();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine($"LoggerCleaner.DeleteAllByHardLimit: chyba při výčtu souborů: {ex.Message}");
                return;
            }

            foreach (string fileName in fileEntries)
            {
                try
                {
                    string baseName = Path.GetFileNameWithoutExtension(fileName);
                    var match = datePattern.Match(baseName);
                    if (!match.Success)
                    {
                        continue;
                    }
                    string dateStr = match.Value; // always 8 digits: yyyyMMdd
                    if (!DateTime.TryParseExact(dateStr, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var fileDate))
                        continue;

                    // Strictly older than the cutoff: with days 30 a file dated exactly 30 days
                    // ago stays.
                    if (fileDate.Date < cutoff)
                    {
                        File.Delete(fileName);
                        Logger.Info($"CleanOldFiles.DeleteAllByHardLimit smazan: {fileName}");
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    Logger.Info($"CleanOldFiles.DeleteAllByHardLimit – nelze smazat '{fileName}': nedostatečná oprávnění.");
                    Logger.RaiseFileDeleteFailed(fileName);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                }
            }
        }

    }
}
