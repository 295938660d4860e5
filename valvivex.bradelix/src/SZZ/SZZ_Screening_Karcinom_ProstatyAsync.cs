/*
 * Asynchronous Prostaty node with no child objects or API methods. Dispose only sets the flag, and
 * does so the first time it is called.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("8403B29A-F47F-4FA8-ADA5-263D0D2DD0C1")]
    public class SZZ_Screening_Karcinom_ProstatyAsync:IDisposable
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
