/*
 * Detects a file's type from its leading bytes and keeps its content, length, Base64 form and
 * SHA-256 hash, all filled at once by the byte-array constructor. GetFileType walks the signature
 * list Types in order and takes the first entry whose bytes match, with null bytes matching
 * anything. A ZIP match is refined by opening the named file. Types can be saved to XML and
 * appended from it.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	[ComVisible(false)]
	public class FileDetector : FileTypes, IDisposable
	{
		public long LongSize { get; private set; }
		public int Size { get; private set; }
		public string Hash { get; private set; }
		public string ContentBase64 { get; private set; }
		public FileHeader FileHeader { get; private set; }
		public bool Disposing { get; private set; }
		public byte[] Content { get; private set; }
		public FileDetector(string file) : this(File.ReadAllBytes(file)) { }
		public int MaxHeaderSize { get; } = 560;

		private byte[] obsahSouboru { get; set; } = new byte[0];
		public FileDetector(byte[] obsahSouboru)
		{
			Content = obsahSouboru;
			LongSize = obsahSouboru.Length;
			Size = obsahSouboru.Length;
			ContentBase64 = Convert.ToBase64String(obsahSouboru);
			Hash = CalculateHash(obsahSouboru);
			FileHeader = FileDetectorExtensions.GetFileType(obsahSouboru, this);
		}

		public FileDetector() { }

		public void Dispose()
		{
			if (Disposing) return; Disposing = true;

			obsahSouboru = null;
			FileHeader?.Dispose();
		}

		/// <summary>
		/// Null or empty text gives an empty detector; otherwise the text is decoded as Base64 and
		/// treated as raw content, so invalid Base64 throws FormatException.
		/// </summary>
		public static FileDetector FromHashContent(string hashContent)
		{
			if (!hashContent.IsNotNullOrEmpty())
				return new FileDetector();

			var obsah = Convert.FromBase64String(hashContent);
			return new FileDetector(obsah);
		}

		private string CalculateHash(string obsahSouboru)
		{
			return CalculateHash(Encoding.UTF8.GetBytes(obsahSouboru));
		}

		/// <summary>
		/// Produces the lowercase hex SHA-256 digest with BitConverter's dashes removed, always 64
		/// characters.
		/// </summary>
		private string CalculateHash(byte[] obsahSouboru)
		{
			string hash = null;
			using (var sha256 = SHA256.Create())
			{
				hash = BitConverter.ToString(sha256.ComputeHash(obsahSouboru)).Replace("-", "").ToLowerInvariant();
			}

			return hash;
		}

		public void SaveToXmlFile(string path)
		{
			using (FileStream writer = File.Create(path))
			{
				XmlSerializer serializer = new XmlSerializer(Types.GetType());
				serializer.Serialize(writer, Types);
			}
		}

		/// <summary>
		/// Loaded entries are appended to Types rather than replacing it, so loading the same file
		/// twice duplicates signatures.
		/// </summary>
		public void LoadFromXmlFile(string path)
		{
			using (FileStream reader = File.OpenRead(path))
			{
				XmlSerializer serializer = new XmlSerializer(Types.GetType());
				List<FileHeader> items = (List<FileHeader>)serializer.Deserialize(reader);
				foreach (FileHeader item in items)
				{
					Types.Add(item);
				}
			}
		}

		/// <summary>
		/// The header reader runs once and the first match wins, so more specific signatures must
		/// come earlier in Types; with no match the result is TXT.
		/// </summary>
		public FileHeader GetFileType(Func<byte[]> fileHeaderReadFunc, string fileFullName = "")
		{
			FileHeader result = null;

			byte[] byteHeader = fileHeaderReadFunc();
			foreach (FileHeader type in Types)
			{
				int matching = GetFileMatchingCount(byteHeader, type);
				// A full match means every header position was counted; a null or empty header
				// gives 0 on both sides and so matches any input.
				if (matching == (type.GetHeader()?.Length ?? 0))
				{
					// ZIP refinement happens only when a file name is given, because the archive
					// is reopened from disk.
					if (type.Equals(FileTypes.ZIP) && fileFullName.IsNotNullOrEmpty())
					{
						result = CheckForDocxAndXlsx(type, fileFullName);
						break;
					}
					result = type; break;
				}
			}

			if (result == null)
				result = TXT;

			return result;
		}

		private FileHeader CheckForDocxAndXlsx(FileHeader type, string fileFullName)
		{
			FileHeader result = null;

			using (ZipArchive zipFile = ZipFile.OpenRead(fileFullName))
			{
				if (zipFile.Entries.Any(e => e.FullName.StartsWith("word/"))) result = WORDX;
				else if (zipFile.Entries.Any(e => e.FullName.StartsWith("xl/"))) result = EXCELX;
				else result = CheckForOdtAndOds(result, zipFile);
			}

			return result;
		}

		private FileHeader CheckForOdtAndOds(FileHeader result, ZipArchive zipFile)
		{
			ZipArchiveEntry mimeEntry = zipFile.Entries.FirstOrDefault(e => e.FullName == "mimetype");
			if (mimeEntry != null)
			{
				using (StreamReader reader = new StreamReader(mimeEntry.Open()))
				{
					string mimetype = reader.ReadToEnd();
					reader.Close();
					// The mimetype text must equal the ODT or ODS Mime exactly, untrimmed;
					// anything else leaves result unchanged.
					result = (mimetype == ODT.Mime) ? ODT : (mimetype == ODS.Mime) ? ODS : result;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the header length on a full match and 0 otherwise. Example: header {10, null,
		/// 30} with offset 2 needs byte 10 at index 2 and byte 30 at index 4, while index 3 is
		/// free, giving 3.
		/// </summary>
		private int GetFileMatchingCount(byte[] fileHeader, FileHeader type)
		{
			int count = 0; // Duffer muze mit element=null
			if (type.GetHeader() == null)
				return count;

			for (int i = 0; i < type.GetHeader().Length; i++)
			{
				Int32? header = type.GetHeader()[i];
				if (header != null)
				{
					// Running past the bytes read counts as a mismatch, so a short input cannot
					// match a longer signature.
					if (fileHeader == null || i + type.HeaderOffset >= fileHeader.Length)
					{
						count = 0; break;
					}

					int fileHeaderByte = fileHeader[i + type.HeaderOffset];

					if (header != fileHeaderByte)
					{
						count = 0; break;
					}
				}

				count++;
			}

			return count;
		}

		/// <summary>
		/// Returns a buffer of exactly MaxHeaderSize bytes, with trailing zeros when the file is
		/// shorter; any open or read error is rethrown as ApplicationException carrying the
		/// original message.
		/// </summary>
		internal byte[] ReadFileHeader(FileInfo file, int MaxHeaderSize)
		{
			byte[] byteHeader = new byte[MaxHeaderSize];
			try
			{
				using (FileStream fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
				{
					fs.Read(byteHeader, 0, MaxHeaderSize);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException($"Nelze načíst soubor: {ex.Message}");
			}

			return byteHeader;
		}
	}
}
