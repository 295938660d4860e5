/*
 * Wraps a WebException as a WebResponse whose body is built when it is requested. If the exception
 * message contains a fixed localized text, the body is a small JSON error object; otherwise it is
 * an empty stream.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net;

namespace valvivex.bradelix.HttpSender
{
    public class ExceptionWebResponse : WebResponse
    {
        private WebException Exception { get; set; }

        public ExceptionWebResponse(WebException e)
        {
            this.Exception = e;
        }
        /// <summary>
        /// Special Pages Handle
        /// </summary>
        public override System.IO.Stream GetResponseStream()
        {
            // The JSON has two keys: error, always ConnectionClosed, and message, the full
            // exception text. It is UTF-8 encoded. Any other message gives a zero-length stream,
            // not null.
            if (Exception.Message.Contains("Nadřízené připojení bylo uzavřeno"))
            {
                JObject result = new JObject();
                result.Add("error", "ConnectionClosed");
                result.Add("message", Exception.Message);
                return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(result.Root.ToString()));
            }

            return new MemoryStream();
        }
    }
}
