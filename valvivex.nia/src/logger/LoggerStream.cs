/*
 * Wraps a FileStream as a daily, size-capped log file that reports I/O errors through Trace
 * instead of throwing them. The constructor reads the folder from LoggerSettings and builds the
 * file name from the log base name, today's date and, above session 2, the process session id. It
 * then opens that file for appending. Write appends under a lock, adds the bytes to DataWritten
 * and flushes each time, while IsOverQuota and Opened let the caller decide when to call
 * SwitchFiles. SwitchFiles closes the file, can copy it to a numbered name, reopens the current
 * path and passes the copy to LoggerCleaner.
 */
using valvivex.nia.logger; using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace valvivex.nia.logger
{
    [ComVisible(false)]
    internal class LoggerStream : Stream
    {
        private FileStream _inner;
        public bool Disposed { get; private set; }

        /// <summary>
        /// Every assignment, including null from Close or Dispose, stamps Opened with today's date;
        /// Close clears Opened again right after setting this to null.
        /// </summary>
        private FileStream inner
        {
            get
            {
                return _inner;
            }

            set
            {
                _inner = value;
                Opened = DateTime.Today;
            }
        }

        /// <summary>
        /// Stamp when file is opened first time for write.
        /// </summary>
        public DateTime? Opened { get; private set; }

        /// <summary>
        /// Empty only when FileLogPath is empty. Otherwise it is the folder joined with the mask
        /// minus its asterisk, plus .log: base valvivex_nia in session 3 gives
        /// valvivex_nia_&lt;yyyyMMdd&gt;(3).log.
        /// </summary>
        private string CurrentLogPath
        {
            get
            {
                string path = string.Empty;
                if (!string.IsNullOrEmpty(FileLogPath))
                {
                    path = Path.Combine(FileLogPath, FileLogMask.Replace("*", "")) + ".log";

                }
                return path;
            }
        }
        // count of data written into the file.
        private long DataWritten { get; set; }

        // maximum size of the circular log file
        private long FileQuota { get { return LoggerSettings.Settings.SizeMbOneLog * 1024 * 1024; } }

        /// <summary>
        /// Holds the raw PathLog setting; FileLogPath falls back to the application base directory
        /// while this is null or empty.
        /// </summary>
        private string _filePath { get; set; }
        public string FileLogPath
        {
            get
            {
                if (string.IsNullOrEmpty(_filePath))
                {
                    return AppDomain.CurrentDomain.BaseDirectory;
                }
                // Path.GetDirectoryName keeps only the part before the last separator. A setting
                // ending in a separator therefore yields that folder itself, and one without a
                // trailing separator yields its parent.
                return Path.GetDirectoryName(_filePath);
            }
            private set
            {
                _filePath = value;
            }
        }


        /// <summary>
        /// Masks for log files
        /// </summary>
        public string FileLogMask
        {
            get
            {
                System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
                // Sessions 0 to 2 use the plain name, and higher sessions add (id), so processes
                // in those sessions get separate files. The trailing asterisk lets the mask serve
                // as a Directory.GetFiles pattern and is stripped or replaced to form real file
                // names.
                return p.SessionId <= 2 ? string.Format("{0}_{1}*", FileLogBase, DateTime.Today.ToString("yyyyMMdd"))
                                        : string.Format("{0}_{1}({2})*", FileLogBase, DateTime.Today.ToString("yyyyMMdd"), p.SessionId);

            }
        }
        // base file without extension name
        public string FileLogBase { get { return Path.GetFileNameWithoutExtension(FileLogName); } }

        // gets or sets the full path to the log file. 
        public string FileFullPath { get; set; } = string.Empty;

        // gets the name of log file(FileFullPath not))
        public string FileLogName { get; private set; } = string.Empty;
        /// <summary>
        /// True only after a file was opened successfully; Dispose closes inner only when this is
        /// set.
        /// </summary>
        private bool CanOpen { get; set; }

        // gets the maximum size of the log queue in bytes
        //    Thread safety: This protoperty is thread safe as it is read-only.
        public long MaxQuotaSize { get { return FileQuota; } }

        // Returns True if the number of written bytes > current file quota
        public bool IsOverQuota { get { return DataWritten >= FileQuota; } }

        public override bool CanRead
        {
            get
            {
                try
                {
                    // Reports false after Dispose, when no file is open, or when the check itself
                    // throws.
                    return Disposed ? false : inner?.CanRead ?? false;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                    return false;
                }
            }
        }

        public override bool CanSeek
        {
            get
            {
                try
                {
                    return Disposed ? false : inner?.CanSeek ?? false;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                    return false;
                }

            }
        }

        public override long Length
        {
            get
            {
                try
                {
                    // Returns 0 after Dispose or on error, but -1 when no file is open.
                    return Disposed ? 0 : inner?.Length ?? -1;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                    return 0;
                }
            }
        }
        public override long Position
        {
            get
            {
                // Returns -1 when no file is open, and a set with no file open is ignored.
                return inner?.Position ?? -1;
            }

            set
            {
                if (inner != null)
                    inner.Position = value;
            }
        }

        public override bool CanWrite
        {
            get
            {
                // Flush, Write, SetLength and the copy step of SwitchFiles all gate on this, so a
                // disposed stream or one with no file turns them into no-ops.
                if (!Disposed)
                    return inner?.CanWrite ?? false;
                return false;
            }
        }
        /// <summary>
        /// Lock object taken only by Write and SetLength; the other members use inner without it.
        /// </summary>
        private object semafor = new object();


        /// <summary>
        ///  Constructs a tracefile for for logging. Works in circular mode.
        /// </summary>
        /// <param name="FileName"></param>
        public LoggerStream(string FileName)
        {
            // With logging off the constructor returns early, so inner stays null, CanWrite is
            // false and every write does nothing.
            if (Logger.LoggerOff || ConfigHelper.LoadString("LogOff", "0") == "1") return;

            // Settings must load before CurrentLogPath is read, because the path depends on both
            // FileLogPath and FileLogName.
            LoadSettings();
            FileLogName = FileName;
            if (string.IsNullOrEmpty(CurrentLogPath)) return;

            try
            {
                // An existing file for today is reopened at its end and its length counts toward
                // the quota, so a restart keeps appending to the same file.
                if (File.Exists(CurrentLogPath))
                {
                    inner = new FileStream(CurrentLogPath, FileMode.Open);
                    inner.Seek(0, SeekOrigin.End);
                    DataWritten = inner.Length;
                }
                else
                {
                    inner = new FileStream(CurrentLogPath, FileMode.Create);
                }
                FileFullPath = CurrentLogPath;
                CanOpen = true;
            }
            catch (Exception e)
            {
                // On a failed open, inner stays null and CanOpen stays false; the instance remains
                // usable but writes nothing.
                System.Diagnostics.Trace.WriteLine("LoggerStream.ctor.Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Declared with new, so it replaces Stream.Dispose only for calls made through a
        /// LoggerStream reference. The Disposed flag turns repeat calls into no-ops.
        /// </summary>
        public new void Dispose()
        {
            if (Disposed) return;
            Disposed = true;
            if (CanOpen)
            {
                inner.Close();
                CanOpen = false;
            }
            // Assigning null here also stamps Opened with today's date through the inner setter.
            inner = null;
            base.Dispose();
        }

        private void LoadSettings()
        {
            FileLogPath = LoggerSettings.Settings.PathLog;
        }


        /// <summary>
        /// Vymena suboru . 
        /// </summary>
        public void SwitchFiles(bool compressCurrentFile = true)
        {
            try
            {
                string newLogFile = string.Empty;
                // Only an open file is flushed, closed and possibly copied; with no file open the
                // method goes straight to reopening CurrentLogPath.
                if (CanWrite)
                {
                    inner.Flush();
                    // Close resets DataWritten to 0 and Opened to null, so the quota and date
                    // checks start over.
                    Close();
                    Application.DoEvents();
                    if (compressCurrentFile)
                    {
                        var extension = LoggerSettings.Settings.CompressLog ? "zip" : "log";
                        // The wildcard pattern and the extension go to LoggerSettings.CurrentFile.
                        // Its result replaces the asterisk after an underscore, giving a copy
                        // named like <base>_<yyyyMMdd>_<result>.log.
                        newLogFile = Path.Combine(FileLogPath,
                                                  FileLogMask.Replace("*", "_" + LoggerSettings.Settings.CurrentFile(FileLogPath + "\\" + FileLogMask, FileLogMask, extension))) + ".log";
                        // The copy is made only when no file with that name exists yet.
                        if (!File.Exists(newLogFile))
                        {
                            File.Copy(FileFullPath, newLogFile);
                        }
                        Application.DoEvents();
                    }
                }
                try
                {
                    // Create truncates the current file after it has been copied, while Open keeps
                    // its content but throws when the file is missing, which leaves CanOpen false.
                    // FileShare.ReadWrite lets other handles read and write the file while this
                    // one holds it.
                    inner = new FileStream(CurrentLogPath,
                                           compressCurrentFile ? FileMode.Create : FileMode.Open,
                                           FileAccess.ReadWrite,
                                           FileShare.ReadWrite);
                    // DataWritten restarts from the reopened file's length, which is 0 after
                    // Create.
                    DataWritten = inner.Length;
                    inner.Seek(0, SeekOrigin.End);
                    FileFullPath = CurrentLogPath;
                    CanOpen = inner.CanWrite;
                }
                catch (Exception e)
                {
                    CanOpen = false;
                    System.Diagnostics.Trace.WriteLine("LoggerStream.SwitchFiles.FileStream.Exception: " + e.Message);
                }
                // zaloha.
                using (LoggerCleaner clear = new LoggerCleaner())
                {
                    // newLogFile is still empty when no copy was made, either because
                    // compressCurrentFile is false or because no file was open.
                    clear.CompressAndCleanLog(this, newLogFile, compressCurrentFile);
                    clear.ReceiveResult(1);// 1 ms, aby sa nezablokovalo hlavne vlakno
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.SwitchFiles.Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Log files matching the mask, keyed by their last write time.
        /// </summary>
        /// <param name="fileMask">For exm : Sysntes_20201211*, Sysntes_20201214(1)*, </param>
        /// <param name="extension"></param>
        /// <returns></returns>
        private Dictionary<DateTime, string> SortFilesDescMany(string fileMask, params string[] extension)
        {
            Dictionary<DateTime, string> dict = new Dictionary<DateTime, string>();
            if (!string.IsNullOrEmpty(FileLogPath))
            {
                string[] buffer = new string[] { };

                // Each pass replaces buffer, so only the matches for the last extension in the
                // array are kept. A mask that already ends in that extension is searched as given.
                foreach (string e in extension)
                {
                    if (Path.GetExtension(fileMask) == e)
                    {
                        buffer = Directory.GetFiles(FileLogPath, fileMask);
                    }
                    else
                    {
                        buffer = Directory.GetFiles(FileLogPath, fileMask + e);
                    }
                }
                // Returns null when nothing matches, but an empty dictionary when FileLogPath is
                // empty.
                if (buffer.Length == 0) return null;
                else
                {
                    foreach (var roll in buffer)
                    {
                        DateTime data = File.GetLastWriteTime(roll);
                        // Two files with the same last write time make Add throw
                        // ArgumentException.
                        dict.Add(data, roll);
                    }
                }
            }

            return dict;

        }

        public override void Flush()
        {
            try
            {
                if (CanWrite)
                {
                    inner.Flush();
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.Flush.Exception: " + e.Message);
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // Returns -1 instead of throwing when no file is open or the seek fails.
            long result = -1;
            try
            {
                result = inner?.Seek(offset, origin) ?? -1;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.Seek.Exception: " + e.Message);
            }
            return result;
        }

        public override void SetLength(long value)
        {
            try
            {
                if (CanWrite)
                    lock (semafor)
                    {
                        inner.SetLength(value);

                    }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.SetLength.Exception: " + e.Message);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                // Each write is flushed inside the lock, so the bytes are handed to the file
                // before the next caller writes. DataWritten grows only when the write did not
                // throw.
                if (CanWrite)
                    lock (semafor)
                    {
                        inner.Write(buffer, offset, count);
                        DataWritten += count;
                        inner.Flush();
                    }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.Write.Exception: " + e.Message);
            }

        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Returns -1 when the stream cannot be read or the read fails; a 0 from FileStream
            // still means end of file.
            int result = -1;
            try
            {
                if (CanRead)
                    result = inner.Read(buffer, offset, count);
            }
            catch (Exception e)
            {
                result = -1;
                System.Diagnostics.Trace.WriteLine("LoggerStream.Read.Exception: " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Does not set Disposed, so SwitchFiles can open a new file on the same instance
        /// afterwards.
        /// </summary>
        public override void Close()
        {
            try
            {
                // Flush runs first, while CanWrite can still be true.
                Flush();
                CanOpen = false;
                inner?.Close();
                inner?.Dispose();
                inner = null;
                Opened = null;
                DataWritten = 0;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.Close.Exception: " + e.Message);
            }
        }
    }
}
