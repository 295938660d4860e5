/*
 * Rewrites an event with error code 401 into a user-facing Czech message, depending on whether the
 * server text reports a missing SSL certificate. In that case the code stays 401. Otherwise the
 * original server text goes, together with a support link, into a JSON InnerMessage and the code
 * becomes 4010, so IsMine no longer matches the event.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ExceptionMessageHandlers
{
    [ComVisible(false)]
    internal class Exception401_Handler : IExceptionHandler, IErrorCodeMatcher
    {
        /// <summary>
        /// Builds a two-property JSON object from the fixed support link and the given server
        /// message and returns its indented text; Newtonsoft writes a null message as JSON null.
        /// </summary>
        private string getLink(string message)
        {
            string result = "https://www.support.example/blog/zprovozneni-komunikace-s-kmenovymi-registry-2061";

            JToken resultJson = new JObject
            {
                new JProperty("link", result),
                new JProperty("serverMessge", message),
            }.Root;

            return resultJson.ToString();
        }

        public void HandleMessage(ref ExceptionMessageEvent e)
        {
            if ((e.Message ?? "").Contains("Serverový SSL certifikát nenalezen"))
            {
                e.Message = "Požadovaný SSL certifikát nebyl nalezen na VALVIVEX Serveru.\n";
                e.Message += "Prosím ověřte, zda je na VALVIVEX Serveru nahraný SSL certifikát MZČR.";
                e.ErrorCode = 401;
            }
            else
            {
                // Must run before Message is overwritten below, because it captures the original
                // server text.
                e.InnerMessage = getLink(e.Message);
                e.Message = "(MZČR) Komunikace se službou elektronického zdravotnictví MZČR se nezdařila.\n";
                e.Message += "Prosím ověřte, zda splňujete požadavky pro přístup vyhlášené MZČR.";
                e.ErrorCode = 4010;
            }

            return;
        }

        public bool IsMine(ExceptionMessageEvent e)
        {
            return e.ErrorCode == 401;
        }
    }
}
