/*
 * Serializable enum for the Direction argument of IAuth.LdapList; EnumMember on both values
 * includes them in data-contract serialization.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace valvivex.servercore
{
	//-----------------------------------------------------------------------------
	// Direction
	//-----------------------------------------------------------------------------
	[DataContract( Namespace = "http://cz.valvivex.com/" )]
	public enum Direction
	{
		[EnumMember]
		Next,
		[EnumMember]
		Previous
	}
}
