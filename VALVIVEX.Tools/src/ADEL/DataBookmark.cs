using System;
using System.IO;
using System.Xml;

namespace VALVIVEX.Tools.ADEL
{
	/// <summary>
	/// Record of Advert with Advert parameters(Input, WorkingDir and Version) and Advert Path (DataBookmark)
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class DataBookmark : IDisposable
	{
		/// <summary>
		/// Unique key
		/// </summary>
		public Guid Uuid { get; private set; }

		/// <summary>
		/// The input params of ADel method
		/// </summary>
		public XmlDocument Input { get; private set; }

		/// <summary>
		/// Working directory for Advert
		/// </summary>
		public string WorkingDir { get; set; }

		/// <summary>
		/// Advert version
		/// </summary>
		public string Version { get; private set; }

		/// <summary>
		/// Advert path
		/// </summary>
		public string Path { get; private set; }
		
		/// <summary>
		/// If Silent is True, Advert don't show like a Dialog, if Silent is False, Advert show like a Dialog
		/// </summary>
		public Boolean Silent { get; private set; }

		/// <summary>
		/// Path and Version stay null when their elements are missing. Silent is true for "true" in
		/// any case or for "1" exactly.
		/// </summary>
		public DataBookmark(Guid guid, XmlDocument xml)
		{
			Uuid = guid;
			Input = xml;
			Path = xml.DocumentElement.SelectSingleNode("path")?.InnerText;
			Version = xml.DocumentElement.SelectSingleNode("version")?.InnerText;
			// A missing silent element compares as null and gives false.
			Silent = xml.DocumentElement.SelectSingleNode("silent")?.InnerText.ToLower() == "true"  || xml.DocumentElement.SelectSingleNode("silent")?.InnerText == "1";
		}

		#region Implementation of IDisposable

		/// <summary>
		/// Holds no unmanaged resources, so disposing does nothing.
		/// </summary>
		public void Dispose()
		{

		}
		#endregion
	}
}
