/*
 * Defines the HTTP and HTTPS transfer protocols, kept hidden from COM clients.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ServerClient
{
	#region TransferProtocol Enum
	[ComVisible(false)]
    enum TransferProtocol
    {
        HTTP,
        HTTPS
    };
    #endregion
}
