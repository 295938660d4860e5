/*
 * Maps JSU_INVALID_TOKEN errors that also report token expiry to a 401 with a Czech text telling
 * the user to check the device date and time.
 */
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class JsuTokenExpired_Handler : IExceptionHandler, IErrorTextMatcher
    {
        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            e.ErrorCode = 401;
            e.Message = "(MZČR) Komunikace se službou elektronického zdravotnictví MZČR se nezdařila.\n";
            e.Message += "Při ověření přístupu byl zaznamenán nesoulad časů mezi Vaším zařízením a časem na serveru.\n";
            e.Message += "Zkontrolujte, že máte na svém zařízení správně nastavené datum a čas.";
            e.InnerMessage = e.ResponseContent;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            // Same marker as in JsuInvalidTokenHandler, but this handler requires the expiry
            // phrase where that one excludes it. The phrase match is case-sensitive and exact, so
            // a reworded server text falls through to the invalid-token handler.
            return e.Message.Contains("JSU_INVALID_TOKEN")
                && e.Message.Contains("Platnost tokenu vypršela");
        }
    }
}
