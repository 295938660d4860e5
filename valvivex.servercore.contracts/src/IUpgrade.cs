/*
 * Upgrade contract with sessions disallowed. Two operations are HTTP GET endpoints mapped to fixed
 * .php paths, and the rest take or return untyped XmlElement payloads.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// IUpgrade
	//-----------------------------------------------------------------------------
	[ServiceContract( Namespace= "http://cz.valvivex.com/", SessionMode = SessionMode.NotAllowed ) ]
	public interface IUpgrade
	{
		[OperationContract( Action = "GET" )]
		[WebGet( UriTemplate = "upgrade.php" )]
		XmlElement GetUpdates();

		[OperationContract( Action = "GET" )]
		[WebGet( UriTemplate = "upgradelocal.php" )]
		XmlElement GetLocalUpdates();

		/// <summary>
		/// Request and response are plain XML, so their shape is fixed only by the implementation
		/// and its callers.
		/// </summary>
		[OperationContract]
		XmlElement GetServerUpdates( XmlElement el );

		[OperationContract]
		XmlElement InstallServerUpdate( XmlElement el );

		[OperationContract]
		void CleanInstallLogs();
	}
}
