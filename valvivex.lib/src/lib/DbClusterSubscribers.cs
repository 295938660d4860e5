/*
 * Lets callers list the databases known under a server configuration, or look one up by its GUID,
 * each described by AIS type and URL, name, id and an XML document.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace valvivex.lib
{
	#region Settings implementation

	public interface IDatabaseClusterManager
	{
		IEnumerable<IDatabaseAisInfo> GetDatabaseAisInfos(IValvivexServerConfig serverConfig);
		IDatabaseAisInfo GetDatabaseAisInfoByDbId(IValvivexServerConfig serverConfig, Guid dbid);
	}

	public interface IDatabaseAisInfo
	{
		String AisType { get; }
		XmlDocument Doc { get; }
		Uri AisUrl { get; }
		Guid Dbid { get; }
		string DbName { get; }
	}
	#endregion
}
