/*
 * Detects a file's type from its header bytes through FileDetector and wraps the results. The
 * extension methods funnel every input into one path: bytes become a stream, the stream is copied
 * to a temporary file, and that file's header, up to the detector's MaxHeaderSize, goes to the
 * detector before the temporary file is deleted. The IsX helpers compare the detected type with
 * entries of FileTypes. DetectedFileInfo copies size, hash, type and Base64 content from a
 * FileDetector once, when it is constructed, reads Content from the detector on each access, and
 * can write that content to disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Common
{
    internal static class FileDetectorExtensions
    {
        public static FileHeader GetFileType(this byte[] bytes, FileDetector detector)
        {
            // The MemoryStream only bridges to the stream overload, which needs a seekable stream.
            return GetFileType(new MemoryStream(bytes), detector);
        }

        public static FileHeader GetFileType(this Stream stream, FileDetector detector)
        {
            FileHeader fileHeader = null;
            // GetTempFileName creates an empty file, which File.Create below truncates and fills.
            string fileName = Path.GetTempFileName();
            try
            {
                using (FileStream fs = File.Create(fileName))
                {
                    // Rewinds first, so a stream already read to its end is still copied whole.
                    // The stream must support seeking.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fs);
                }
                fileHeader = GetFileType(new FileInfo(fileName), detector);
            }
            finally
            {
                // The temporary file is removed even when detection throws.
                File.Delete(fileName);
            }
            return fileHeader;
        }

        public static FileHeader GetFileType(this FileInfo file, FileDetector detector)
        {
            var headerSize = detector.MaxHeaderSize;
            // The header read is passed as a delegate, so the detector decides when, or whether,
            // to read the file.
            return detector.GetFileType(() => detector.ReadFileHeader(file, headerSize), file.FullName);
        }

        public static bool IsFileOfTypes(this FileInfo file, List<FileHeader> requiredTypes, FileDetector detector)
        {
            var fileType = GetFileType(file, detector);
            // Contains relies on FileHeader equality, and a null detection gives false without any
            // comparison.
            return fileType!=null && requiredTypes.Contains(fileType);
        }

        public static bool IsType(this FileInfo file, FileHeader type, FileDetector detector)
        {
            var fileType = GetFileType(file, detector);
            return fileType!=null && fileType.Equals(type);
        }

        public static bool IsExcel(this FileInfo fileInfo, FileDetector detector)
        {
            return fileInfo.IsType(FileTypes.EXCEL, detector);
        }

        public static bool IsPpt(this FileInfo fileInfo, FileDetector detector)
        {
            return fileInfo.IsType(FileTypes.PPT, detector);
        }

        public static bool IsExe(this FileInfo fileInfo, FileDetector detector)
        {
            return fileInfo.IsType(FileTypes.DLL_EXE, detector);
        }

        public static bool IsMsi(this FileInfo fileInfo, FileDetector detector)
        {
            // Returns true when the detected type is PPT or MSDOC, and each of the two checks
            // reads the header again.
            return fileInfo.IsType(FileTypes.PPT, detector) || fileInfo.IsType(FileTypes.MSDOC, detector);
        }
    }

    [ComVisible(false)]
    public class DetectedFileInfo : IDisposable
    {
        public string FullName { get; private set; }

        public long LongSize { get; private set; }

        /// <summary>
        ///     celková velikost souboru
        /// </summary>
        public int Size { get; private set; }

        /// <summary>
        ///     base64 string obsaha souboru
        /// </summary>
        public string ContentBase64 { get; private set; }

        /// <summary>
        ///     Obsah jako hash
        /// </summary>
        public string Hash { get; private set; }

        /// <summary>
        ///     pripona
        /// </summary>
        public string Extension => MimeType?.Extension;

        /// <summary>
        ///     Mime typ
        /// </summary>
        public string Mine => MimeType?.Mime;

        /// <summary>
        ///     Obsah
        /// </summary>
        public byte[] Content => mimeDetector?.Content;

        public FileHeader MimeType { get; private set; }

        private FileDetector mimeDetector { get; set; }

        /// <summary>
        ///     je provadi ukonceni a likivaci
        /// </summary>
        private bool Disposing { get; set; }

        public DetectedFileInfo(string file)
        {
            FullName = file;

            // Values are copied here once; only Content keeps going back to the detector.
            mimeDetector = new FileDetector(file);
            LongSize = mimeDetector.LongSize;
            Size = mimeDetector.Size;
            Hash = mimeDetector.Hash;
            MimeType = mimeDetector.FileHeader;
            ContentBase64 = mimeDetector.ContentBase64;
        }

        /// <summary>
        /// An instance built from bytes has no FullName.
        /// </summary>
        public DetectedFileInfo(byte[] content)
        {
            mimeDetector = new FileDetector(content);
            LongSize = mimeDetector.LongSize;
            Size = mimeDetector.Size;
            Hash = mimeDetector.Hash;
            MimeType = mimeDetector.FileHeader;
            ContentBase64 = mimeDetector.ContentBase64;
        }

        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            // Disposes the detector that Content reads from.
            mimeDetector.Dispose();
        }

        public bool SaveToFile(ref string filename)
        {
            // Without a name, a GUID-named file in the temp folder is used, for example <guid>.pdf
            // when Extension is "pdf". The chosen path is returned through the ref parameter.
            if (Helper.IsNullOrEmpty(filename)) { filename = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.{Extension}"); }

            try
            {
                // An existing file is deleted first and a missing directory is created. The
                // written file is then added to ComStarter.FileTrashCan.
                if (File.Exists(filename)) { File.Delete(filename); }
                var dir = Path.GetDirectoryName(filename);
                if (!Directory.Exists(dir)) { Directory.CreateDirectory(dir); }
                File.WriteAllBytes(filename, Content);
                ComStarter.FileTrashCan.Add(filename);
            }
            catch (Exception e)
            {
                // Any I/O failure is logged and reported as false instead of being thrown.
                Logger.Exception(e, false);
                return false;
            }

            // Success is judged by whether the file exists afterwards.
            return File.Exists(filename);
        }

        public static DetectedFileInfo FromHashContent(string hashContent)
        {
            // Null or empty input returns null. Anything else must be valid Base64, or
            // Convert.FromBase64String throws a FormatException.
            if (!Helper.IsNotNullOrEmpty(hashContent)) { return null; }
            var content = Convert.FromBase64String(hashContent);
            return new DetectedFileInfo(content);
        }
    }
}
