/*
 * Maps JSU_INVALID_TOKEN errors to a 401 with a Czech text saying the access certificate was not
 * recognised as valid. Expired-token errors are left to JsuTokenExpired_Handler.
 */
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class JsuInvalidTokenHandler : IExceptionHandler, IErrorTextMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            e.ErrorCode = 401;
            e.Message = "(MZČR) Komunikace se službou elektronického zdravotnictví MZČR se nezdařila.\n";
            e.Message += "Prosím ověřte, zda splňujete požadavky pro přístup vyhlášené MZČR.\n";
            e.Message += "Váš přístupový certifikát nebyl rozpoznán jako platný.";
            e.InnerMessage = e.ResponseContent;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            // Both conditions are needed. A message carrying the marker and the Czech "token has
            // expired" phrase matches JsuTokenExpired_Handler instead, so exactly one of the two
            // handlers claims any JSU_INVALID_TOKEN message.
            return e.Message.Contains("JSU_INVALID_TOKEN")
                && !e.Message.Contains("Platnost tokenu vypršela");
        }
    }
}
