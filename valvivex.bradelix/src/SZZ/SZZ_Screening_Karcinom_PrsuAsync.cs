/*
 * Asynchronous Prsu node with no children or API methods. Its Dispose only sets the flag on the
 * first call; later calls return early.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("1E8861F9-5384-4EB8-ACE5-E878E20C0958")]
    public class SZZ_Screening_Karcinom_PrsuAsync:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;



        }
    }
}
