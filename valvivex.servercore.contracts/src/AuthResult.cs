/*
 * Data contract that IAuth.LdapLogin returns beside its AuthInfo out parameter, holding a validity
 * flag, a session identifier and a trace string.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// AuthResult
	//-----------------------------------------------------------------------------
	[DataContract( Namespace = "http://cz.valvivex.com/" )]
	public class AuthResult
	{
		[DataMember]
		public bool IsValid;
		[DataMember]
		public string SessionId;
		[DataMember]
		public string Trace;
	}
}
