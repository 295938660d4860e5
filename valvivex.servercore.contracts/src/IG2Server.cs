/*
 * WCF web contract with sessions disallowed, so each call stands alone. Every operation returns a
 * raw Stream, which carries the response body without data-contract serialization.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// IG2Server
	//-----------------------------------------------------------------------------
	[ServiceContract( Namespace= "http://cz.valvivex.com/", SessionMode = SessionMode.NotAllowed ) ]
	public interface IG2Server
	{
		[OperationContract]
		[WebInvoke( Method = "POST" )]
		Stream G2Invoke( Stream input );

		/// <summary>
		/// UriTemplate binds the {dbid} path segment to the dbid string, and the unbound Stream
		/// parameter then receives the raw POST body.
		/// </summary>
		[OperationContract]
		[WebInvoke( Method = "POST", UriTemplate = "G2Invoke/{dbid}" )]
		Stream G2Invoke2( string dbid, Stream input );

		[OperationContract]
		[WebInvoke( Method = "POST" )]
		Stream UpgradePostgres();

		[OperationContract]
		[WebInvoke( Method = "POST" )]
		Stream UpgradePostgresStatus();

		[OperationContract( Action = "GET" )]
		[WebGet( UriTemplate = "GetAisList" )]
		Stream GetAisList();
	}
}
