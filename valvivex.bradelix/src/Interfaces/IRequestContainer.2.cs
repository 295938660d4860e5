/*
 * Holds a request body as bytes together with its content type.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IRequestContainer
    {
        string ContentType { get; set; }
        byte[] Data { get; set; }
    }
}
