/*
 * Turns an error whose message names JSU_ACCESS_TOKEN together with a ServiceUnavailable status
 * into a 503 with a fixed Czech "try again later" text. IsMine reads the raw message, so it has to
 * run before HandleMessage overwrites it.
 */
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class JsuAccessTokenUnavailableService_Handler : IExceptionHandler, IErrorTextMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            // The original message is replaced below, and the raw response body is kept in
            // InnerMessage.
            e.ErrorCode = 503;
            e.Message = "(MZČR) Služba pro ověření přístupů je momentálně nedostupná. Zkuste to prosím později.";
            e.InnerMessage = e.ResponseContent;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            return e.Message.Contains("JSU_ACCESS_TOKEN")
                && e.Message.Contains("STATUS CODE: ServiceUnavailable");
        }
    }
}
