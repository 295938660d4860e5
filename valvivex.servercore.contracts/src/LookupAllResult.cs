/*
 * Data contract returned by IAuth.LdapList; it holds only a trace string, and the listed entries
 * travel back in the AuthInfos out parameter.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// LookupAllResult
	//-----------------------------------------------------------------------------
	[DataContract( Namespace = "http://cz.valvivex.com/" )]
	public class LookupAllResult
	{
		[DataMember]
		public string Trace;
	}
}
