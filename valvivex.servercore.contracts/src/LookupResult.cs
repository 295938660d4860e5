/*
 * Data contract returned by IAuth.LdapLookup beside its AuthInfo out parameter; IsSucessful is
 * also the serialized member name, so renaming it changes the wire format.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// LookupResult
	//-----------------------------------------------------------------------------
	[DataContract( Namespace = "http://cz.valvivex.com/" )]
	public class LookupResult
	{
		[DataMember]
		public bool IsSucessful;
		[DataMember]
		public string Trace;
	}
}
