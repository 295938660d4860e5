/*
 * Turns a 403 event into a fixed access-denied message. The original server text is inserted
 * verbatim into a JSON-shaped fragment, which is appended with += to whatever InnerMessage already
 * holds.
 */
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class Exception403_Handler : IExceptionHandler, IErrorCodeMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            e.InnerMessage += "{ \"serverMessage\" : \"" + e.Message + "\"}";
            e.Message = "(MZČR) Přístup byl zamítnut z důvodu na základě provedeného ověření certifikátu, který není platný.";
            e.ErrorCode = 403;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            return e.ErrorCode == 403;
        }
    }
}
