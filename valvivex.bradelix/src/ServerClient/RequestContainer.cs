/*
 * Carries an outgoing request body as bytes, together with the content type that describes it;
 * both properties can be set after construction and default to null.
 */
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RequestContainer : IRequestContainer
    {
        public string ContentType { get; set; }
        public byte[] Data { get; set; }

        public RequestContainer()
        {
        }
        public RequestContainer(string contentType, byte[] bytes)
        {
            ContentType = contentType;
            Data = bytes;
        }
    }
}
