/*
 * Serializable user record exchanged by IAuth: LdapLogin and LdapLookup return one through an out
 * parameter, and LdapList returns an array and also takes one as FirstAuthInfo.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// AuthInfo
	//-----------------------------------------------------------------------------
	[DataContract( Namespace = "http://cz.valvivex.com/" )]
	public class AuthInfo
	{
		[DataMember]
		public Guid Guid;
		[DataMember]
		public string FirstName;
		[DataMember]
		public string LastName;
		[DataMember]
		public string Email;
		[DataMember]
		public string FullName;
	}
}
