/*
 * Writes the process log to a per-day, size-limited file and rolls it over. LoggerTraceListener
 * encodes text and writes it through one static LoggerStream. After each write it checks whether
 * the byte count reached the quota or the day changed; either case calls SwitchFiles. SwitchFiles
 * closes the file, optionally copies it under an archive name, reopens the file for the current
 * date and hands the stream and the archive path to LoggerCleaner. LoggerStream catches its own
 * exceptions and reports them through Trace.WriteLine instead of throwing.
 */
using valvivex.clickbox.logger;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace valvivex.clickbox.logger
{
    [ComVisible(false)]
    internal class LoggerStream : System.IO.Stream
    {
        private System.IO.FileStream _inner;
        public Boolean Disposed { get; private set; } = false;
        /// <summary>
        /// Every assignment, null included, stamps Opened with today's date; Close therefore clears
        /// Opened after it sets inner to null.
        /// </summary>
        private System.IO.FileStream inner { get { return _inner; } set { _inner = value; Opened = DateTime.Today; } }
        public DateTime? Opened { get; private set; } = null;
        /// <summary>
        /// Strips the "*" from FileLogMask and adds ".log": mask "base_yyyyMMdd*" in folder F gives
        /// F\base_yyyyMMdd.log. The result is empty only when FileLogPath is empty.
        /// </summary>
        private string CurrentLogPath
        {
            get
            {
                var sFullFilePath = string.Empty;
                if (false == string.IsNullOrEmpty(FileLogPath))
                {
                    sFullFilePath = (System.IO.Path.Combine(FileLogPath, FileLogMask.Replace("*", ""))) + ".log";
                }
                return sFullFilePath;
            }
        }
        public string FileFullPath { get; set; } = string.Empty;
        public String FileLogName { get; private set; } = string.Empty;
        /// <summary>
        /// Bytes counted toward the quota. It is set to the file length when an existing file is
        /// opened at its end, grows with each Write and is reset to 0 by Close.
        /// </summary>
        private long DataWritten { get; set; }
        /// <summary>
        /// Quota in bytes from the configured megabytes: a setting of 5 gives 5 × 1048576 =
        /// 5242880.
        /// </summary>
        private long FileQuota { get { return LoggerSettings.Settings.SizeMbOneLog * 1048576; } }
        private string _filePath { get; set; }
        
        /// <summary>
        /// Falls back to the application's base directory when no path is configured. Otherwise the
        /// configured value is treated as a file path and its directory part is used.
        /// </summary>
        public String FileLogPath
        {
            get
            {
                if (string.IsNullOrEmpty(_filePath))
                    return AppDomain.CurrentDomain.BaseDirectory;
                return System.IO.Path.GetDirectoryName(_filePath);
            }
            private set
            {
                _filePath = value;
            }
        }

        /// <summary>
        /// Built from today's date on each read, so it changes at midnight. Sessions up to 2 get
        /// "base_yyyyMMdd*". A higher session adds its number, as in "base_yyyyMMdd(3)*" for
        /// session 3, which keeps a separate file per session.
        /// </summary>
        public String FileLogMask
        {
            get
            {
                Process ps = Process.GetCurrentProcess();
                if (ps.SessionId <= 2)
                {

                    return String.Format("{0}_{1}*", FileLogBase, DateTime.Today.ToString("yyyyMMdd"));
                }
                else
                {
                    return String.Format("{0}_{1}({2})*", FileLogBase, DateTime.Today.ToString("yyyyMMdd"), ps.SessionId);
                }
            }
        }

        public String FileLogBase
        {
            get
            {
                return System.IO.Path.GetFileNameWithoutExtension(FileLogName);
            }
        }

        /// <summary>
        /// True only while the file opened by the constructor or by SwitchFiles is writable;
        /// Dispose closes inner only when this is set.
        /// </summary>
        private Boolean CanOpen { get; set; } = false;

        public long MaxQuotaSize { get { return FileQuota; } }
        public Boolean IsOverQuota { get { return DataWritten >= FileQuota; } }

        public override Boolean CanRead
        {
            get
            {
                try
                {
                    return (!Disposed) && (inner is null is false && inner.CanRead);
                }
                catch (Exception x)
                {
                    Trace.WriteLine(x.Message);
                    return false;
                }
            }
        }

        public override Boolean CanSeek 
        {
            get
            {
                try
                {
                    return (!Disposed) && (inner is null is false && inner.CanSeek);
                }
                catch (Exception x)
                {
                    Trace.WriteLine(x.Message);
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
                    // Returns 0 after Dispose or when the length query throws, and -1 when no file
                    // is open.
                    return Disposed ? 0 : inner is null is false ? inner.Length : -1;
                }
                catch (Exception x)
                {
                    Trace.WriteLine(x.Message);
                    return 0;
                }
            }
        }

        public override long Position
        {
            get
            {
                return inner is null is false ? inner.Position : -1;
            }
            set
            {
                if (inner is null is false)
                    inner.Position = value;
            }
        }

        public override Boolean CanWrite
        {
            get
            {
                if (Disposed)
                    return false;
                else
                    return (inner is null is false ? inner.CanWrite : false);
            }
        }

        /// <summary>
        /// Serializes Write and SetLength, so a write, its byte count and its flush happen as one
        /// step.
        /// </summary>
        private object semafor = new object();
        
        /// <summary>
        /// Does nothing when Logger.LoggerOff or the LogOff setting "1" switches logging off,
        /// leaving inner null so every write is ignored. An existing file is opened at its end,
        /// with its length counted toward the quota; otherwise the file is created. A failed open
        /// is only traced.
        /// </summary>
        public LoggerStream(string FileName)
        {
            if (Logger.LoggerOff || ConfigHelper.LoadString("LogOff", "0") == "1")
                return;

            LoadSettings();
            FileLogName = FileName;

            if (String.IsNullOrEmpty(CurrentLogPath))
                return;

            try
            {
                if (System.IO.File.Exists(CurrentLogPath))
                {
                    inner = new System.IO.FileStream(CurrentLogPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                    inner.Seek(0, System.IO.SeekOrigin.End);
                    DataWritten = inner.Length;
                }
                else
                {
                    inner = new System.IO.FileStream(CurrentLogPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                }

                FileFullPath = CurrentLogPath;
                CanOpen = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.ctor.Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Declared with new, so it runs only through a LoggerStream-typed reference such as
        /// LoggerTraceListener.circularStream; a second call does nothing.
        /// </summary>
        public new void Dispose()
        {
            if (!Disposed)
            {
                Disposed = true;
                if (CanOpen)
                {
                    inner.Close();
                    CanOpen = false;
                }
                inner = null;

                base.Dispose();
            }
        }

        private void LoadSettings()
        {
            FileLogPath = LoggerSettings.Settings.PathLog;
        }

        /// <summary>
        /// If the current file is writable, it is flushed and closed and, with compressCurrentFile,
        /// copied to an archive name. The file for the current date is then reopened. The archive
        /// path passed to LoggerCleaner is empty when compressCurrentFile is false or no file was
        /// writable.
        /// </summary>
        public void SwitchFiles(Boolean compressCurrentFile = true)
        {
            try
            {
                if (Logger.LoggerOff || ConfigHelper.LoadString("LogOff", "0") == "1")
                    return;

                string zipFilePath = System.String.Empty;
                if (CanWrite)
                {
                    inner.Flush();
                    Close();

                    System.Windows.Forms.Application.DoEvents();
                    if (compressCurrentFile)
                    {
                        string extension = LoggerSettings.Settings.CompressLog ? "zip" : "log";
                        // FileFullPath still names the file just closed, which after a date change
                        // differs from CurrentLogPath. The archive name replaces the mask's "*"
                        // with "_" plus the suffix from LoggerSettings.CurrentFile and always ends
                        // in ".log".
                        zipFilePath = System.IO.Path.Combine(FileLogPath, FileLogMask.Replace("*", "_" + LoggerSettings.Settings.CurrentFile(FileLogPath + @"\" + FileLogMask, FileLogMask, extension))) + ".log";

                        // An existing archive file is never overwritten.
                        if (!System.IO.File.Exists(zipFilePath))
                            System.IO.File.Copy(FileFullPath, zipFilePath);

                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                try
                {
                    // The current file is reopened with OpenOrCreate and not truncated; it is
                    // created when it does not exist yet, for example after the date changes. At start
                    // the writes go on at its end, and its length counts toward the quota.
                    inner = new System.IO.FileStream(CurrentLogPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                    // With true this step is skipped: the position stays at 0, and DataWritten
                    // keeps the 0 that Close set when the branch above ran.
                    if (!compressCurrentFile)
                    {
                        inner.Seek(0, System.IO.SeekOrigin.End);
                        DataWritten = inner.Length;
                    }
                    FileFullPath = CurrentLogPath;
                    // If the reopen throws, CanOpen becomes false. When Close ran above, inner
                    // then stays null, so later writes are dropped.
                    CanOpen = inner.CanWrite;
                }
                catch (Exception e)
                {
                    CanOpen = false;
                    System.Diagnostics.Trace.WriteLine("LoggerStream.SwitchFiles.FileStream.Exception: " + e.Message);
                }

                using (LoggerCleaner cleaner = new LoggerCleaner())
                {
                    cleaner.CompressAndCleanLog(this, zipFilePath, compressCurrentFile);
                    cleaner.ReceiveResult(1);
                }
            }
            catch (Exception e) 
            {
                System.Diagnostics.Trace.WriteLine("LoggerStream.SwitchFiles.Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Returns null when the file search finds nothing, and an empty dictionary when
        /// FileLogPath is empty.
        /// </summary>
        private Dictionary<DateTime, string> SortFilesDescMany(string fileMask, params string[] extension)
        {
            Dictionary<DateTime, string> dateToFile = new Dictionary<DateTime, string>();
            if (false == string.IsNullOrEmpty(FileLogPath))
            {
                string[] fileList = new string[] { };

                foreach(var e in extension)
                {
                    if(System.IO.Path.GetExtension(fileMask) == e)
                    {
                        fileList = System.IO.Directory.GetFiles(FileLogPath, fileMask);
                    }
                    else
                    {
                        fileList = System.IO.Directory.GetFiles(FileLogPath, fileMask + e);
                    }
                }
                
                if (fileList.Length == 0)
                {
                    return null;
                }
                
                foreach (string fileFullName in fileList)
                {
                    DateTime lastWriteTime = System.IO.File.GetLastWriteTime(fileFullName);

                    dateToFile.Add(lastWriteTime, fileFullName);
                }
            }
            return dateToFile;
        }
        
        public override void Flush()
        {
            try
            {
                if (CanWrite)
                    inner.Flush();
            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine("LoggerStream.Flush.Exception: " + e.Message); }
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            long result = -1;
            try
            {
                result = inner is null is false ? inner.Seek(offset, origin) : -1;

            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine("LoggerStream.Seek.Exception: " + e.Message); }

            return result;
        }

        public override void SetLength(long value)
        {
            try
            {
                if (CanWrite)
                {
                    lock (semafor)
                    {
                        inner.SetLength(value);
                    }
                }
            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine("LoggerStream.SetLength.Exception: " + e.Message); }
        }

        /// <summary>
        /// Does nothing without a writable file. Otherwise each call is flushed at once. A failure
        /// is traced, not thrown, and adds nothing to the byte count.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                if (CanWrite)
                {
                    lock (semafor)
                    {
                        inner.Write(buffer, offset, count);
                        DataWritten += count;
                        inner.Flush();
                    }
                }
            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine("LoggerStream.Write.Exception: " + e.Message); }
        }

        /// <summary>
        /// Returns -1, not 0, when the stream cannot be read or the read throws.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            var result = -1;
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

        public override void Close()
        {
            try
            {
                Flush();
                CanOpen = false;

                inner?.Close();
                inner?.Dispose();
                inner = null;
                Opened = null;

                DataWritten = 0;
            }
            catch (Exception e) { Trace.WriteLine("LoggerStream.Close.Exception: " + e.Message); }
        }
    }

    [ComVisible(false)]
    internal class LoggerTraceListener : IDisposable
    {

        /// <summary>
        /// Static, so every listener instance writes to the stream that a constructor assigned
        /// last.
        /// </summary>
        public static LoggerStream circularStream;

        /// <summary>
        /// Over quota, or a day change since the file was opened, makes SwitchFiles archive and
        /// reopen. The reopen stamps Opened with today's date, so after a first switch the second
        /// check normally finds nothing to do. Returns true when a switch was made.
        /// </summary>
        private Boolean DetermineOverQuota()
        {
            Boolean overFlow = false;

            if (circularStream.IsOverQuota)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                overFlow = true;
            }

            // Opened is also null after a failed reopen, which triggers another switch.
            if (circularStream.Opened != DateTime.Today)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                overFlow = true;
            }

            return overFlow;
        }

        public void Flush() => circularStream.Flush();

        public string DefaultTraceFile { get; private set; } = "{0}.log";

        public LoggerTraceListener(string file)
        {
            circularStream = new LoggerStream(file);
            // Passing false skips the archive copy and reopens the current file when the
            // listener starts.
            circularStream.SwitchFiles(false);
        }

        public LoggerTraceListener()
        {
            if (Logger.LoggerOff == false)
            {

                // The file name comes from the assembly name with dots replaced by underscores:
                // assembly "A.B" gives "A_B.log".
                circularStream = new LoggerStream(string.Format(DefaultTraceFile, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString().Replace(".", "_")));
                circularStream.SwitchFiles(false);
            }
        }

        private void WriteToStream(String message, Boolean newLine = true)
        {
            if (Logger.LoggerOff)
                return;

            byte[] arr;
            if (newLine)
                arr = System.Text.Encoding.Default.GetBytes(message + Environment.NewLine);
            else
                arr = System.Text.Encoding.Default.GetBytes(message);

            // Moving to the end before each write keeps output appended even when
            // SwitchFiles(true) left the position at 0.
            circularStream.Seek(0, System.IO.SeekOrigin.End);
            circularStream.Write(arr, 0, arr.Length);
            // The quota is checked only after writing, so a file can exceed it by one message:
            // quota 1048576, counter 1048500 and a 200-byte message give 1048700 bytes before the
            // switch.
            DetermineOverQuota();
        }
        
        public void WriteLine(object o) => WriteFormat("{0},{1}", o.GetType().Name, this.ToString());
        
        /// <summary>
        /// string.Format throws FormatException when the placeholders do not match args; it is not
        /// caught here.
        /// </summary>
        public void WriteFormat(string message, params object[] args)
        {
            var textToWrite = string.Format(message, args);
            WriteLine(textToWrite);
        }
        
        public void Write(String message) => WriteToStream(message, false);

        public void WriteLine(String message) => WriteToStream(message);

        public void Dispose()
        {
            if (circularStream != null)
            {
                circularStream.Dispose();
            }
        }
    }
}
