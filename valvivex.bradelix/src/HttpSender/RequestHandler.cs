/*
 * A mutable holder for a request body and its content type, exposed through IRequestContainer.
 */
using valvivex.bradelix.Interfaces;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false)]
    public class RequestHandler : IRequestContainer
    {
        public string ContentType { get; set; }

        public byte[] Data { get; set; }

        public RequestHandler() { }

        public RequestHandler(string contentType, byte[] bytes) { ContentType = contentType; Data = bytes; }
    }
}
