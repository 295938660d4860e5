/*
 * COM FILETIME: a 64-bit timestamp split into low and high 32-bit halves.
 */
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ComTypes
{
    [ComVisible(true)]
    public struct FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }
}
