/*
 * Extension methods that ask a FileDetector for the FileHeader of a byte array, stream or file on
 * disk. Byte arrays and streams are first copied to a temporary file, so each overload ends in the
 * FileInfo one, which reads only detector.MaxHeaderSize bytes through the detector and also passes
 * the full path. The Is helpers compare that result with a FileTypes entry and return false when
 * nothing is detected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;

namespace valvivex.bradelix.Common
{
  [ComVisible(false)]
  static class FileDetectorExtensions
  {
    /// <summary>
    /// Vrací odhadnutý typ konkrétního bajtu
    /// </summary>
    public static FileHeader GetFileType(this byte[] bytes, FileDetector detector)
    {
      return GetFileType(new MemoryStream(bytes), detector);
    }

    /// <summary>
    /// Navrací hlavičku pro soubor, také datový typ
    /// </summary>
    public static FileHeader GetFileType(this Stream stream, FileDetector detector)
    {
      FileHeader reval = null;

      string tempFile = Path.GetTempFileName();
      try
      {
        using (var fileStream = File.Create(tempFile))
        {
          // The stream is rewound before copying, so it must support seeking, and the whole
          // content is copied whatever the caller's current position was.
          stream.Seek(0, SeekOrigin.Begin);
          stream.CopyTo(fileStream);
        }

        reval = GetFileType(new FileInfo(tempFile), detector);
      }
      finally
      {
        // Runs in finally, so the temporary file is removed also when detection throws.
        File.Delete(tempFile);
      }

      return reval;
    }

    public static FileHeader GetFileType(this FileInfo file, FileDetector detector)
    {
      var headerSize = detector.MaxHeaderSize;

      // The header read is passed as a lambda, so it runs only when the detector invokes it.
      return detector.GetFileType(() => detector.ReadFileHeader(file, headerSize), file.FullName);
    }

    public static bool IsFileOfTypes(this FileInfo file, List<FileHeader> requiredTypes, FileDetector detector)
    {
      var type = file.GetFileType(detector);
      // List.Contains compares with FileHeader's Equals; a null detection result returns false
      // before the list is consulted.
      return type != null && requiredTypes.Contains(type);
    }

    public static bool IsType(this FileInfo file, FileHeader type, FileDetector detector)
    {
      var fileType = file.GetFileType(detector);
      return fileType != null && fileType.Equals(type);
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
      return fileInfo.IsType(FileTypes.PPT, detector) || fileInfo.IsType(FileTypes.MSDOC, detector);
    }
  }
}
