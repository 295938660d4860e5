/*
 * Looks up server name, port and database GUID for an AIS type, URL and manifest.
 */
using System;

namespace valvivex.lib
{
	public interface IValvivexServerClient
	{
		bool AisGetInfoByUrl(object comMsmHandle, String AisType, String AisUrl, System.IO.Stream AisManifest, out String ServerName, out String ServerPort, out Guid AisDbId);
	}
}
