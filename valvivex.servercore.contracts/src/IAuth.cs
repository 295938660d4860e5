/*
 * WCF service contract with no SessionMode set, so sessions keep the default Allowed mode. Its
 * operations fall under the region markers: Ais registration, module setup, start and backup jobs;
 * certificate retrieval; LDAP login, lookup and listing; and logout. Most operations return their
 * data through out parameters, which WCF sends as extra parts of the response.
 */
using System;
using System.ServiceModel;
using System.Xml;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// IAuth
	//-----------------------------------------------------------------------------
	[ServiceContract( Namespace= "http://cz.valvivex.com/" )]
	public interface IAuth
	{
// Aislib
		[OperationContract]
		bool AisGetInfoByUrl( string AisType, string AisUrl, out XmlElement AisManifest, out string ServerName, out string ServerPort, out Guid AisDbId );
		[OperationContract]
		Guid AisSubscribe( string AisType, string AisUrl, string Certificate, out XmlElement AisManifest );
		[OperationContract]
		bool AisGetInfoById( Guid AisDbId, out XmlElement AisManifest );
		
		[OperationContract]
		void AisInitModule( Guid DbId, string ModuleName, Int32 ModuleVersion, out XmlElement AisManifest );

		[OperationContract]
		void AisStart( Guid dbId, string serial, string key, string[] productCode );


		/// <summary>
		/// The caller chooses JobId here, and AisBackupGetStatus and AisBackupCancel must then be
		/// given the same value to reach this job.
		/// </summary>
		[OperationContract]
		void AisBackupInit( Guid JobId, string backupType, Guid? dbid, string function, string G2ServerUrl );
		[OperationContract]
		Boolean? AisBackupGetStatus( Guid JobId, out string progress, int? limit, int? offset );
		[OperationContract]
		void AisBackupGetManifest( out XmlElement BackupManifest );
		[OperationContract]
		void AisBackupCancel( Guid JobId );
// Certificate
		[OperationContract]
		string GetCert( out int ServerPort );

// Ldap
		[OperationContract]
		AuthResult LdapLogin( string Username, string PasswordEnc, out AuthInfo AuthInfo );

		[OperationContract]
		LookupResult LdapLookup( Guid Guid, out AuthInfo AuthInfo );

		/// <summary>
		/// Entries come back in the AuthInfos out parameter, while the returned LookupAllResult
		/// holds only a trace string.
		/// </summary>
		[OperationContract]
		LookupAllResult LdapList( out AuthInfo[] AuthInfos, string Filter, AuthInfo FirstAuthInfo, Direction Direction, Int32 Count, Int32 MaxDocumentAge );

		[OperationContract]
		void Logout();
	}
}
