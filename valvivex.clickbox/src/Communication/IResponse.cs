using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Communication
{
    /// <summary>A response reader as its callers see it: the answer as text and the HTTP status it came with.</summary>
    [ComVisible(false)]
    public interface IResponse : IResponseObject
    {
        HttpStatusCode ResponseStatusCode { get; }

        string toString();
    }
}
