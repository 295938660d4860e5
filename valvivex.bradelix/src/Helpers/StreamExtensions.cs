using System;
using System.Dynamic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace valvivex.bradelix.Helpers
{
	/// <summary>
	/// IO extension helper functions.
	/// </summary>
	[ComVisible(false)]
	public static class StreamExtensions
	{
		public static Stream ToStream(this string input)
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(input));
		}

		public static bool SaveToFile(this byte[] bytes, string fileName)
		{
			// Empty data or no file name writes nothing and returns false.
			if (bytes == null || bytes.Length == 0 || fileName.IsNullOrEmpty()) return false;
			try
			{
				if (!Directory.Exists(Path.GetDirectoryName(fileName)))
					Directory.CreateDirectory(Path.GetDirectoryName(fileName));

				File.WriteAllBytes(fileName, bytes);

				// Each written file is registered in ComStarter.FileTrashCan.
				ComStarter.FileTrashCan.Add(fileName);
				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Unlike the byte overload, failures are logged and return false instead of throwing.
		/// </summary>
		public static bool SaveToFile(this MemoryStream value, string filePath)
		{
			if (value == null || value.Length == 0 || filePath.IsNullOrEmpty()) return false;

			try
			{
				// The whole stream is written from the start, and the original position is put
				// back afterwards.
				var originPosition = value.Position;
				value.Position = 0;
				Directory.CreateDirectory(Path.GetDirectoryName(filePath));

				using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
				{
					value.CopyTo(fileStream);
				}

				value.Position = originPosition;
				return true;
			}
			catch (Exception ex)
			{
				logger.Logger.Exception(ex);
				return false;
			}
		}

		public static byte[] ToByte(this MemoryStream value)
		{
			// Null or empty streams return an empty array, never null.
			if (value == null || value.Length == 0) return Array.Empty<byte>();

			var originPos = value.Position;
			value.Position = 0;
			var n = new byte[value.Length];
			value.Read(n, 0, n.Length);
			value.Position = originPos;
			return n;
		}
	}
}
