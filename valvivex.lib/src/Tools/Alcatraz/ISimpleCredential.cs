/*
 * Read-only login name and password pair, exposed to COM through IDispatch with a fixed GUID so
 * late-bound callers can read what the credential service loads.
 */
#nullable disable

namespace VALVIVEX.Tools.Alcatraz
{




	#region ISimpleCredential

	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("AE6FCA59-1A9D-4756-AE54-9AD2B62425BD")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISimpleCredential
	{
		#region Public Properties

		string LoginName { get; }

		string Password { get; }

		#endregion Public Properties
	}
	#endregion ISimpleCredential
}
