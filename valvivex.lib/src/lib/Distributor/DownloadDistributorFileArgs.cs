/*
 * Event data for a distributor download: it extends the file-complete args with an id, an optional
 * UUID and an optional exception. The three shorter constructors forward to the four-argument one
 * with null for whatever they omit, and IsDirectory checks the file system on every read.
 */
using System;
using System.IO;

namespace valvivex.lib.Distributor
{
	public class DownloadDistributorFileArgs : DownloadFileCompleteArgs
	{
		public Exception Exception { get; private set; }
		public Guid? Uuid { get; private set; }
		public string ID { get; private set; }

		/// <summary>
		/// Oznacuje, je li v atributu FileName predano jako plna cesta adresar
		/// </summary>
		public bool IsDirectory =>
			!string.IsNullOrEmpty(this.FileName) && Directory.Exists(this.FileName);
		public DownloadDistributorFileArgs(string fullPath, string id) : this(fullPath, id, null, null)
		{
		}

		public DownloadDistributorFileArgs(string fullPath, string id, Exception exc) : this(fullPath, id, exc, null)
		{
		}

		public DownloadDistributorFileArgs(string fullPath, string id, Guid? uuid) : this(fullPath, id, null, uuid)
		{
		}

		public DownloadDistributorFileArgs(string fullPath, string id, Exception exc, Guid? uuid) : base(fullPath)
		{
			this.ID = id;
			this.Uuid = uuid;
			this.Exception = exc;
		}
	}
}
