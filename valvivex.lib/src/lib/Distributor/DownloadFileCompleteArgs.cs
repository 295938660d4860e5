/*
 * Event data carrying the name of a file whose download completed.
 */
using System;

namespace valvivex.lib.Distributor
{
	public class DownloadFileCompleteArgs : EventArgs
	{
		public string FileName;

		public DownloadFileCompleteArgs(string fileName)
		{
			this.FileName = fileName;
		}
	}
}
