/*
 * Describes one file signature: the expected bytes, where in the file comparison starts, and the
 * extension and MIME type it stands for.
 */
using System;
using System.IO.Compression;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	[ComVisible(false)]
	public class FileHeader : IDisposable
	{
		// Header in bytes
		private byte?[] Header { get; set; }
		/// <summary>
		/// The index in the file's bytes that the first header byte is compared against.
		/// </summary>
		public int HeaderOffset { get; private set; }
		public string Extension { get; private set; } // File Ext
		public string Mime { get; private set; } // MIME type
		public bool Disposing { get; private set; }

		/// <summary>
		/// Offset defaults to 0, so this signature is compared from the file's first byte.
		/// </summary>
		public FileHeader(byte?[] header, string extension, string mime)
		{
			Header = header;
			Extension = extension;
			Mime = mime;
			HeaderOffset = 0;
		}

		public FileHeader(byte?[] header, int offset, string extension, string mime)
		{
			Header = null;
			Header = header;
			HeaderOffset = offset;
			Extension = extension;
			Mime = mime;
		}

		/// <summary>
		/// Only drops the header reference, so GetHeader returns null afterwards.
		/// </summary>
		public void Dispose()
		{
			if (Disposing) return; Disposing = true;

			Header = null;
		}

		public byte?[] GetHeader()
		{
			return Header;
		}

		/// <summary>
		/// Equal when Extension and Mime both match or when both are the same instance; header
		/// bytes and offset are not compared.
		/// </summary>
		public override bool Equals(object other)
		{
			if (!(other is FileHeader))
				return false;

			var ft = (FileHeader)other;
			return (ft.Extension == Extension && ft.Mime == Mime) || base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return Extension;
		}
	}
}
