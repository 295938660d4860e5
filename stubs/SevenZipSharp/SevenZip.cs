// Stand-in for the SevenZipSharp library, which no registry serves: the called members only,
// handing the work on to the 7z program of p7zip-full (setting "SevenZipPath", default "7z").
// SetLibraryPath is accepted and unused. Entry indexes count the file entries of an archive in
// its own order (folder entries are not counted).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SevenZip
{
    public enum OutArchiveFormat { SevenZip, Zip }

    public enum CompressionMethod { Copy, Lzma, Lzma2, Deflate }

    public enum CompressionLevel { None, Fast, Low, Normal, High, Ultra }

    public enum CompressionMode { Create, Append }

    public class IntEventArgs : EventArgs
    {
        public IntEventArgs(int value) { Value = value; }
        public int Value { get; private set; }
    }

    public class PercentDoneEventArgs : EventArgs
    {
        public PercentDoneEventArgs(byte percentDone) { PercentDone = percentDone; }
        public byte PercentDone { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ProgressEventArgs : PercentDoneEventArgs
    {
        public ProgressEventArgs(byte percentDone) : base(percentDone) { }
    }

    public class FileNameEventArgs : PercentDoneEventArgs
    {
        public FileNameEventArgs(string fileName, byte percentDone) : base(percentDone) { FileName = fileName; }
        public string FileName { get; private set; }
    }

    public class SevenZipException : Exception
    {
        public SevenZipException(string message) : base(message) { }
    }

    public abstract class SevenZipBase
    {
        public static void SetLibraryPath(string libraryPath)
        {
        }

        internal static string Program
        {
            get { return ConfigurationManager.AppSettings["SevenZipPath"] ?? "7z"; }
        }

        /// <summary>
        /// Runs 7z with -bsp1 -bb1 and hands each progress percentage and each added file name to
        /// the callbacks; a callback that returns true (cancel) ends 7z.
        /// </summary>
        internal static void Run(string workingDirectory, IEnumerable<string> args, Func<byte, bool> onPercent, Func<string, byte, bool> onFile, Stream output = null)
        {
            var startInfo = new ProcessStartInfo(Program, string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workingDirectory ?? Environment.CurrentDirectory
            };
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                bool cancelled = false;
                if (output != null)
                {
                    process.StandardOutput.BaseStream.CopyTo(output);
                }
                else
                {
                    byte percent = 0;
                    var token = new StringBuilder();
                    int c;
                    while (!cancelled && (c = process.StandardOutput.Read()) >= 0)
                    {
                        if (c != '\b' && c != '\r' && c != '\n')
                        {
                            token.Append((char)c);
                            continue;
                        }
                        var text = token.ToString().Trim();
                        token.Clear();
                        var m = Regex.Match(text, @"^(\d+)%");
                        if (m.Success)
                        {
                            percent = (byte)Math.Min(100, int.Parse(m.Groups[1].Value));
                            cancelled = onPercent != null && onPercent(percent);
                        }
                        var f = Regex.Match(text, @"(?:^|\s)\+ (.+)$");
                        if (!cancelled && f.Success && onFile != null)
                            cancelled = onFile(f.Groups[1].Value, percent);
                    }
                }
                if (cancelled)
                {
                    try { process.Kill(); } catch (InvalidOperationException) { }
                    process.WaitForExit();
                    throw new OperationCanceledException("7z zrušen.");
                }
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new SevenZipException(string.Format("7z skončil s kódem {0}: {1}", process.ExitCode, error.Result.Trim()));
            }
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        public OutArchiveFormat ArchiveFormat { get; set; }
        public CompressionMethod CompressionMethod { get; set; }
        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;
        public CompressionMode CompressionMode { get; set; }

        public event EventHandler<FileNameEventArgs> FileCompressionStarted;
        public event EventHandler<EventArgs> FileCompressionFinished;
        public event EventHandler<IntEventArgs> FilesFound;
        public event EventHandler<ProgressEventArgs> Compressing;

        /// <summary>
        /// Each file is stored under its name alone.
        /// </summary>
        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            Compress(Path.GetFullPath(archiveName), null, fileFullNames.Select(Path.GetFullPath).ToArray(), fileFullNames.Length);
        }

        /// <summary>
        /// The folder's content, with paths relative to the folder.
        /// </summary>
        public void CompressDirectory(string directory, string archiveName)
        {
            var count = Directory.GetFiles(directory, "*", SearchOption.AllDirectories).Length;
            Compress(Path.GetFullPath(archiveName), directory, new[] { "*" }, count);
        }

        private void Compress(string archive, string workingDirectory, string[] items, int count)
        {
            if (CompressionMode == CompressionMode.Create && File.Exists(archive))
                File.Delete(archive);
            FilesFound?.Invoke(this, new IntEventArgs(count));

            var args = new List<string> { "a", ArchiveFormat == OutArchiveFormat.Zip ? "-tzip" : "-t7z", "-mx=" + Level(), "-bsp1", "-bb1", "-y" };
            if (ArchiveFormat == OutArchiveFormat.SevenZip && CompressionLevel != CompressionLevel.None)
                args.Add("-m0=" + CompressionMethod.ToString().ToLowerInvariant());
            args.Add(archive);
            args.Add("--");
            args.AddRange(items);

            bool started = false;
            try
            {
                Run(workingDirectory, args,
                    percent =>
                    {
                        var e = new ProgressEventArgs(percent);
                        Compressing?.Invoke(this, e);
                        return e.Cancel;
                    },
                    (file, percent) =>
                    {
                        if (started)
                            FileCompressionFinished?.Invoke(this, EventArgs.Empty);
                        started = true;
                        var e = new FileNameEventArgs(file, percent);
                        FileCompressionStarted?.Invoke(this, e);
                        return e.Cancel;
                    });
            }
            catch (OperationCanceledException)
            {
                // 7z writes an update to "<archive>.tmp" first; a cancelled run leaves it behind.
                if (File.Exists(archive + ".tmp"))
                    File.Delete(archive + ".tmp");
                throw;
            }

            if (started)
                FileCompressionFinished?.Invoke(this, EventArgs.Empty);
        }

        private int Level()
        {
            switch (CompressionLevel)
            {
                case CompressionLevel.None: return 0;
                case CompressionLevel.Fast: return 1;
                case CompressionLevel.Low: return 3;
                case CompressionLevel.High: return 7;
                case CompressionLevel.Ultra: return 9;
                default: return 5;
            }
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string archive;
        private readonly List<string> files = new List<string>();

        public event EventHandler<ProgressEventArgs> Extracting;

        /// <summary>
        /// Reads the archive's list at once, so a missing or unreadable archive throws here.
        /// </summary>
        public SevenZipExtractor(string archiveFullName)
        {
            archive = Path.GetFullPath(archiveFullName);
            if (!File.Exists(archive))
                throw new FileNotFoundException("Archiv nenalezen.", archive);
            using (var listing = new MemoryStream())
            {
                Run(null, new[] { "l", "-slt", "-ba", archive }, null, null, listing);
                string path = null;
                foreach (var line in Encoding.UTF8.GetString(listing.ToArray()).Split('\n').Select(l => l.TrimEnd('\r')))
                {
                    if (line.StartsWith("Path = "))
                        path = line.Substring("Path = ".Length);
                    else if (line.StartsWith("Attributes = ") && path != null)
                    {
                        if (!line.Substring("Attributes = ".Length).StartsWith("D"))
                            files.Add(path);
                        path = null;
                    }
                }
            }
        }

        public void ExtractArchive(string directory)
        {
            Directory.CreateDirectory(directory);
            Run(null, new[] { "x", "-y", "-bsp1", "-bb1", "-o" + Path.GetFullPath(directory), archive },
                percent =>
                {
                    var e = new ProgressEventArgs(percent);
                    Extracting?.Invoke(this, e);
                    return e.Cancel;
                }, null);
        }

        public void ExtractFile(int index, Stream stream)
        {
            if (index < 0 || index >= files.Count)
                throw new ArgumentOutOfRangeException("index");
            Run(null, new[] { "e", "-so", archive, "--", files[index] }, null, null, stream);
        }

        public void Dispose()
        {
        }
    }
}
