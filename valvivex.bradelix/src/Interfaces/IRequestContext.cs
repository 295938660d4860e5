/*
 * Exposes a single settable string, Ucel, as the request context.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IRequestContext
    {
        string Ucel { get; set; }
    }
}
