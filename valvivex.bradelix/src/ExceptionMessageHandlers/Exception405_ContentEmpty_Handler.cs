/*
 * Claims 405 events only when they arrive with a null or empty message. It fills in a fixed
 * "method not allowed" text and appends a fixed server-message fragment to InnerMessage; 405
 * events that carry text are not claimed by IsMine.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Helpers;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class Exception405_ContentEmpty_Handler : IExceptionHandler, IErrorCodeMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            e.Message = "(MZČR) Požadovaná metoda není povolena.";
            e.InnerMessage += "{ \"serverMessage\" : \"(405) Method Not Allowed\"}";
            e.ErrorCode = 405;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            return e.ErrorCode == 405 && e.Message.IsNullOrEmpty();
        }
    }
}
