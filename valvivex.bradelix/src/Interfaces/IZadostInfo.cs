/*
 * Carries one settable string, Ucel, and is hidden from COM.
 */
using valvivex.bradelix.logger;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IZadostInfo
    {
        string Ucel { get; set; }
    }
}
