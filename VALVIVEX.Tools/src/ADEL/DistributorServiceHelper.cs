using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VALVIVEX.Tools.ADEL
{
	/// <summary>
	/// Supplements logic for DistributorService.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class DistributorServiceHelper : IDisposable
	{
		#region Properties

		/// <summary>
		/// Advert File Name parameter for VALVIVEX.Advert.DB2
		/// </summary>
		public readonly string AdvertFileName = "advert.db3";
		/// <summary>
		/// Advert Info Name parameter for VALVIVEX.Advert.DB2
		/// </summary>
		public readonly string AdvertInfoName = "advert.info";
		/// <summary>
		/// Advert Temp Name parameter for VALVIVEX.Advert.DB2
		/// </summary>
		public readonly string AdvertTempName = "advert.partial";

		#endregion

		#region Methods

		/// <summary>
		/// Preparing of working directory for Advert
		/// </summary>
		/// <param name="rootDirectory">Init root directory of AIS</param>
		/// <param name="guid">Unique key (uuid) Advert</param>
		/// <returns>Working directory for Advert</returns>
		internal string PrepareWorkDirectory(string rootDirectory, Guid guid)
		{
			// This value is never used afterwards; the working folder is always built under the
			// system temp path.
			string ais_dir = Path.GetDirectoryName(rootDirectory);
			// The folder is keyed by the guid, for example %TEMP%\VALVIVEX\ADEL\<guid>, so
			// separate adverts do not share files.
			string working_dir = Path.Combine(Path.GetTempPath(), "VALVIVEX", "ADEL", guid.ToString());
			// Any leftover folder from an earlier run with the same guid is removed with its
			// contents, so each run starts empty.
			if (Directory.Exists(working_dir)) Directory.Delete(working_dir, true);
			Directory.CreateDirectory(working_dir);
			return working_dir;
		}

		/// <summary>
		/// Delete Advert file
		/// </summary>
		/// <param name="path">Path to Advert (directory where is Advert files)</param>
		internal bool DeleteAdvertFiles(string path)
		{
			// The info file is deleted only if deleting the data file succeeded, because && stops
			// at the first false.
			return SafeDeleteFile(Path.Combine(path, AdvertFileName)) && 
				  SafeDeleteFile(Path.Combine(path, AdvertInfoName));
		}

		/// <summary>
		/// Safely delete directory.
		/// </summary>
		/// <param name="workingDir"></param>
		/// <returns>If directory was deleted successfully</returns>
		internal bool SafeDeleteDirectory(string workingDir)
		{
		    const bool succeeded = true;
		    const bool failed = false;

		    // A null or empty path counts as success, since there is nothing to delete.
		    if (String.IsNullOrEmpty(workingDir))
				return succeeded;
			try
			{
				// A missing folder also counts as success; any exception during the delete is
				// turned into false.
				if (Directory.Exists(workingDir))
					Directory.Delete(workingDir, recursive: true);
				return succeeded;
			}
			catch
			{
				return failed;
			}
		}

		/// <summary>
		/// Delete Advert object by key (uuid)
		/// </summary>
		/// <param name="guid">Unique key (uuid)</param>
		/// <param name="guidList">List of Advert objects</param>
		internal void SafeDeleteGuidList(Guid guid, ref Dictionary<Guid, DataBookmark> guidList)
		{
			// Removing a key that is absent does nothing; a null dictionary throws.
			guidList.Remove(guid);
		}

		/// <summary>
		/// Safely delete file
		/// </summary>
		/// <param name="file">Path with file name</param>
		/// <returns>If file was deleted successfully</returns>
		internal bool SafeDeleteFile(string file)
		{
		    const bool succeeded = true;
		    const bool failed = false;

		    // A null or empty name, or a file that does not exist, counts as success; an I/O or
		    // access error returns false.
		    if (String.IsNullOrEmpty(file))
				return succeeded;
			try
			{
				if (File.Exists(file))
					File.Delete(file);
				return succeeded;
			}
			catch
			{
				return failed;
			}
		}
		/// <summary>
		/// Maps server id -1 to -3 and 1 to 3; other ids pass through. On any error the input node
		/// is returned unchanged and the error is only traced.
		/// </summary>
		public static System.Xml.XmlNode ServerIdToValvivexServer(System.Xml.XmlNode config)
		{
			System.Xml.XmlNode ret = config;
			try
			{
				// The config is read and written through DistributorConfig, and the node returned
				// is the one it holds.
				using (var conf = new ADEL.Distributor.AdvertDB3.DistributorConfig(config))
				{
					if (conf.ServerID == -1) conf.ServerID = -3;
					if (conf.ServerID == 1) conf.ServerID = 3;
					ret = conf.config;
				}
			}
			catch (Exception x)
			{
				System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.DistributorHelper.ServerIdToValvivexServer|{DateTime.Now.ToString("o")}|{x.Message}|{x.InnerException?.Message}");
			}
			return ret;
		}
		public static System.Xml.XmlDocument ServerIdToValvivexServer(System.Xml.XmlDocument config)
		{
			System.Xml.XmlDocument ret = config;
			try
			{
				// Looks for "config" under the root element first, then at document level. A
				// document without a root element throws and is caught below.
				var cfg = config.DocumentElement.SelectSingleNode("config") ?? config.SelectSingleNode("config");
				// The document is returned as it is; the change therefore shows in the result only
				// where the helper edited the node in place.
				cfg = ServerIdToValvivexServer(cfg);
				return config;
			}
			catch (Exception x)
			{
				System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.DistributorHelper.ServerIdToValvivexServer|{DateTime.Now.ToString("o")}|{x.Message}|{x.InnerException?.Message}");
			}
			return ret;
		}
		#endregion

		#region Implementation of IDisposable

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// The switch is named after AdelComStarter, not this class, so both share one trace
		/// setting; it is on by default ("1").
		/// </summary>
		internal static readonly System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(nameof(AdelComStarter).ToLowerInvariant(), $"Protokoluje rozhraní {typeof(AdelComStarter).ToString()}", "1");
		#endregion
	}
}
