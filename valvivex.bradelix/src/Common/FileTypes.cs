using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	/// <summary>
	/// Known file signatures that FileDetector compares a file's first bytes with. A null byte in a
	/// header matches any value. TXT and the zip-based office formats have no header of their own:
	/// FileDetector picks them after the comparison (TXT when nothing matched, the others inside a ZIP).
	/// </summary>
	[ComVisible(false)]
	public class FileTypes
	{
		public static readonly FileHeader PDF = new FileHeader(new byte?[] { 0x25, 0x50, 0x44, 0x46 }, "pdf", "application/pdf");
		public static readonly FileHeader PNG = new FileHeader(new byte?[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, "png", "image/png");
		public static readonly FileHeader JPG = new FileHeader(new byte?[] { 0xFF, 0xD8, 0xFF }, "jpg", "image/jpeg");
		public static readonly FileHeader GIF = new FileHeader(new byte?[] { 0x47, 0x49, 0x46, 0x38 }, "gif", "image/gif");
		public static readonly FileHeader TIFF = new FileHeader(new byte?[] { 0x49, 0x49, 0x2A, 0x00 }, "tif", "image/tiff");
		public static readonly FileHeader BMP = new FileHeader(new byte?[] { 0x42, 0x4D }, "bmp", "image/bmp");
		public static readonly FileHeader RTF = new FileHeader(new byte?[] { 0x7B, 0x5C, 0x72, 0x74, 0x66 }, "rtf", "application/rtf");
		public static readonly FileHeader XML = new FileHeader(new byte?[] { 0x3C, 0x3F, 0x78, 0x6D, 0x6C }, "xml", "application/xml");
		public static readonly FileHeader ZIP = new FileHeader(new byte?[] { 0x50, 0x4B, 0x03, 0x04 }, "zip", "application/zip");
		public static readonly FileHeader RAR = new FileHeader(new byte?[] { 0x52, 0x61, 0x72, 0x21 }, "rar", "application/vnd.rar");
		public static readonly FileHeader GZ = new FileHeader(new byte?[] { 0x1F, 0x8B }, "gz", "application/gzip");
		public static readonly FileHeader DLL_EXE = new FileHeader(new byte?[] { 0x4D, 0x5A }, "exe", "application/x-msdownload");
		// The older office formats share the compound file header; Excel and PowerPoint are told
		// apart by the first sector that follows it.
		public static readonly FileHeader EXCEL = new FileHeader(new byte?[] { 0x09, 0x08, 0x10, 0x00, 0x00, 0x06, 0x05, 0x00 }, 512, "xls", "application/vnd.ms-excel");
		public static readonly FileHeader PPT = new FileHeader(new byte?[] { 0xA0, 0x46, 0x1D, 0xF0 }, 512, "ppt", "application/vnd.ms-powerpoint");
		public static readonly FileHeader MSDOC = new FileHeader(new byte?[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }, "doc", "application/msword");
		public static readonly FileHeader WORDX = new FileHeader(null, "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
		public static readonly FileHeader EXCELX = new FileHeader(null, "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
		public static readonly FileHeader ODT = new FileHeader(null, "odt", "application/vnd.oasis.opendocument.text");
		public static readonly FileHeader ODS = new FileHeader(null, "ods", "application/vnd.oasis.opendocument.spreadsheet");
		public static readonly FileHeader TXT = new FileHeader(null, "txt", "text/plain");

		/// <summary>
		/// Signatures in the order they are tried.
		/// </summary>
		public List<FileHeader> Types { get; } = new List<FileHeader> { PDF, PNG, JPG, GIF, TIFF, BMP, RTF, XML, ZIP, RAR, GZ, DLL_EXE, EXCEL, PPT, MSDOC };
	}
}
