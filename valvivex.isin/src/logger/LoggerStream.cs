using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace valvivex.isin.logger
{
    [ComVisible(false)]
    internal class LoggerStream : System.IO.Stream
    {
        private volatile int _switchingFlag = 0;

        private int switchingFlag
        {
            get => _switchingFlag;
            set
            {
                System.Threading.Interlocked.Exchange(ref _switchingFlag, value);
            }
        }

        private DateTime? SwitchFailedUntil { get; set; }

        public bool Disposed { get; private set; }

        private static readonly TimeSpan c_switchFailedCooldown = TimeSpan.FromMinutes(1);

        private object semafor = new object();

        private FileStream _inner;

        private FileStream inner
        {
            get => _inner;
            set
            {
                _inner = value;
                Opened = DateTime.Today;

            }
        }

        /// <summary>
        /// Den otevření souboru
        /// </summary>
        public DateTime? Opened { get; private set; }

        /// <summary>
        /// Cesta k aktuálnímu log souboru
        /// </summary>
        public string FileFullPath { get; set; } = string.Empty;

        private string currentLogPath
        {
            get
            {
                string result = string.Empty;
                if (!string.IsNullOrEmpty(FileLogPath))
                {
                    result = Path.Combine(FileLogPath, FileLogMask.Replace("*", "")) + ".log";
                }

                return result;
            }
        }

        /// <summary>
        /// Velikost aktuálního souboru
        /// </summary>
        private long dataWritten { get; set; }

        private long fileQuota
        {
            get
            {
                return LoggerSettings.Settings.SizeMbOneLog * 1048576;
            }
        }

        private string _filePath { get; set; }
        public string FileLogPath
        {
            get
            {
                if (string.IsNullOrEmpty(_filePath))
                {
                    return AppDomain.CurrentDomain.BaseDirectory;
                }
                else
                {
                    return Path.GetDirectoryName(_filePath);
                }
            }
            private set
            {
                _filePath = value;
            }
        }

        public string FileLogName { get; private set; } = string.Empty;

        public string FileLogMask
        {
            get
            {
                string result = null;

                using (Process process = Process.GetCurrentProcess())
                {
                    if (SystemInformation.TerminalServerSession)
                    {
                        result = string.Format("{0}_{1}({2})*",
                                                    FileLogBase,
                                                    DateTime.Today.ToString("yyyyMMdd"),
                                                    process.SessionId);
                    }
                    else
                    {
                        result = $"{FileLogBase}_{DateTime.Today.ToString("yyyyMMdd")}*";
                    }
                }

                return result;
            }
        }

        public string FileLogBase
        {
            get
            {
                return Path.GetFileNameWithoutExtension(FileLogName);
            }
        }

        private bool canOpen { get; set; } = false;

        public LoggerStream(string FileName)
        {
            if (Logger.LoggerOff || LoggerConfigHelper.ReadString("LogOff", "0") == "1") { return; }

            LoadSettings();

            FileLogName = FileName;

            if (string.IsNullOrEmpty(currentLogPath)) return;

            try
            {
                //pokud soubor již existuje, vypočítáme aktuální dataWritten
                if (File.Exists(currentLogPath))
                {
                    inner = new FileStream(currentLogPath, FileMode.Open);
                    inner.Seek(0, SeekOrigin.End);

                    dataWritten = inner.Length;
                }
                else
                {
                    inner = new FileStream(currentLogPath, FileMode.Create);
                    SetFileEveryoneFullControl(currentLogPath);
                }

                FileFullPath = currentLogPath;
                canOpen = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.ctor.Exception: {ex.Message}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the inner stream.  
            if (!Disposed)
            {
                Disposed = true;
                if (disposing)
                {
                    if (canOpen)
                    {
                        inner?.Close();
                        canOpen = false;
                    }
                }

                // Indicate that the instance has been disposed.  
                inner = null;
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Nastavení
        /// </summary>
        private void LoadSettings()
        {
            FileLogPath = LoggerSettings.Settings.PathLog;
        }

        internal static string GetTodayLogPath(string logFileName)
        {
            string fileNameBase = Path.GetFileNameWithoutExtension(logFileName);
            bool terminal = SystemInformation.TerminalServerSession;

            string rawFileName = string.Empty;
            using (Process process = Process.GetCurrentProcess())
            {
                if (terminal)
                {
                    rawFileName = string.Format("{0}_{1}({2})",
                                              fileNameBase,
                                              DateTime.Today.ToString("yyyyMMdd"),
                                              process.SessionId);
                }
                else
                {
                    rawFileName = $"{fileNameBase}_{DateTime.Today.ToString("yyyyMMdd")}";
                }
            }

            return Path.Combine(LoggerSettings.Settings.PathLog, rawFileName + ".log");
        }


        /// <summary>
        /// Rotace log souboru (a zakomprimování aktuálního)
        /// </summary>
        public void SwitchFiles(bool compressCurrentFile = true)
        {
            // zajist ze uvnitr je vzdy jen jedno vlakno
            if (System.Threading.Interlocked.CompareExchange(ref _switchingFlag, 1, 0) != 0) return;

            try
            {
                if (SwitchFailedUntil.HasValue && DateTime.Now < SwitchFailedUntil.Value)
                {
                    return;
                }

                var zipFile = string.Empty;

                //Zakomprimujeme původní soubor
                if (CanWrite)
                {
                    inner.Flush();
                    Close();

                    if (compressCurrentFile)
                    {
                        string extension = "log";
                        if (LoggerSettings.Settings.CompressLog) extension = "zip";

                        string subFileName = Path.Combine(FileLogPath, FileLogMask.Replace("*", "_" + LoggerSettings.Settings.CurrentFile($"{FileLogPath}\\{FileLogMask}", FileLogMask, extension).ToString())) + ".log";

                        if (!File.Exists(subFileName))
                        {
                            File.Move(FileFullPath, subFileName);

                            SetFileEveryoneFullControl(subFileName);
                        }

                        zipFile = subFileName;
                    }
                }

                bool switchSuccess = false;
                try
                {
                    bool needsSecurity = compressCurrentFile && !File.Exists(currentLogPath);

                    inner = new FileStream(currentLogPath,
                         compressCurrentFile ? FileMode.CreateNew : FileMode.Create,
                         FileAccess.ReadWrite,
                         FileShare.ReadWrite);

                    FileFullPath = currentLogPath;
                    canOpen = inner.CanWrite;

                    if (needsSecurity)
                        SetFileEveryoneFullControl(currentLogPath);

                    SwitchFailedUntil = null;
                    switchSuccess = true;
                }
                catch (Exception ex)
                {
                    canOpen = false;
                    Trace.WriteLine($"LoggerStream.SwitchFiles.FileStream.Exception: {ex.Message}");

                    if (File.Exists(currentLogPath))
                        SetFileEveryoneFullControl(currentLogPath);

                    Opened = DateTime.Today;
                    SwitchFailedUntil = DateTime.Now.Add(c_switchFailedCooldown);
                }

                if(switchSuccess)
                {
                    LoggerCleaner cleaner = new LoggerCleaner();

                    cleaner.CompressAndCleanLog(this, zipFile, compressCurrentFile, () =>
                    {
                        cleaner.Dispose();
                    });
                }
            }
            catch (Exception ex)
            { System.Diagnostics.Trace.WriteLine($"LoggerStream.SwitchFiles.Exception: {ex.Message}"); }

            finally
            {
                System.Threading.Interlocked.Exchange(ref _switchingFlag, 0);
            }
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
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.Flush.Exception: {ex.Message}");
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long result = -1;
            try
            {
                result = inner?.Seek(offset, origin) ?? -1;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.Seek.Exception: {ex.Message}");
            }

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
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.SetLength.Exception: {ex.Message}");
            }
        }

        public long MaxQuotaSize
        {
            get
            {
                return fileQuota;
            }
        }

        public bool IsOverQuota
        {
            get
            {
                return dataWritten >= fileQuota;
            }
        }

        public override bool CanRead
        {
            get
            {
                try
                {
                    return Disposed ? false : (inner?.CanRead ?? false);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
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
                    return Disposed ? false : (inner?.CanSeek ?? false);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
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
                    return Disposed ? 0 : (inner?.Length ?? (-1));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    return 0;
                }
            }
        }

        public override long Position
        {
            get { return inner?.Position ?? (-1); }
            set
            {
                if (inner != null)
                {
                    inner.Position = value;
                }
            }
        }

        public override bool CanWrite
        {
            get { return Disposed ? false : (inner?.CanWrite ?? false); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                if (CanWrite)
                {
                    lock (semafor)
                    {
                        inner.Write(buffer, offset, count);

                        dataWritten += count;

                        inner.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.Write.Exception: {ex.Message}");
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int result = (-1);
            try
            {
                if (CanRead)
                {
                    result = inner.Read(buffer, offset, count);
                }
            }
            catch (Exception ex)
            {
                result = (-1);
                Trace.WriteLine($"LoggerStream.Read.Exception: {ex.Message}");
            }

            return result;
        }

        public override void Close()
        {
            try
            {
                Flush();

                canOpen = false;

                inner?.Close();

                inner?.Dispose();

                inner = null;

                Opened = null;

                dataWritten = 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.Close.Exception: {ex.Message}");
            }
        }


        internal static void SetFileEveryoneFullControl(string filePath)
        {
            try
            {
                FileSecurity security = File.GetAccessControl(filePath);

                SecurityIdentifier everyoneIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                security.AddAccessRule(new FileSystemAccessRule(everyoneIdentifier,FileSystemRights.FullControl,AccessControlType.Allow));

                File.SetAccessControl(filePath, security);
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"LoggerStream.SetFileEveryoneFullControl.Exception: {ex.Message}");
            }
        }
    }
}
