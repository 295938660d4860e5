/*
 * Replaces the message of a 503 event with a fixed "service unavailable, try later" text. The
 * original server text is inserted verbatim into a JSON-shaped fragment appended to InnerMessage.
 */
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class Exception503_Handler : IExceptionHandler, IErrorCodeMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            e.InnerMessage += "{ \"serverMessage\" : \"" + e.Message + "\"}";
            e.Message = "(MZČR) Služba je momentálně nedostupná. Zkuste to prosím později.";
            e.ErrorCode = 503;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            return e.ErrorCode == 503;
        }
    }
}
