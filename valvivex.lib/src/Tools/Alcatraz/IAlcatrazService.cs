/*
 * COM-visible, IDispatch-bound contract for saving, loading and deleting a login name and password
 * under a target key; loading hands them back as an ISimpleCredential.
 */
#nullable disable

namespace VALVIVEX.Tools.Alcatraz
{
	#region IAlcatrazService

	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("F80B7502-1E46-49F4-BAC3-5D08E5BCE756")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface IAlcatrazService
	{
		#region Methods

		void    SaveCredential(string target, string loginName, string password);
		ISimpleCredential LoadCredential(string target);
		void    DeleteCredential(string target);

		#endregion Methods
	}
	#endregion IAlcatrazService
}
