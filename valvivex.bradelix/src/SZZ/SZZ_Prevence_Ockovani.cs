/*
 * Groups Hpv operations for COM clients behind the Hpv property and disposes that child once.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    [Guid("E798BCD7-B61C-4D02-9C87-A6F24001D4A3")]
    [ComVisible(true)]
    public class SZZ_Prevence_Ockovani : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public void Dispose()
        {
            if (Disposing)
                return;
            // The flag is set before Hpv.Dispose, so repeated calls do nothing even if that call
            // throws.
            Disposing = true;
            Hpv.Dispose();
        }

        /// <summary>
        /// Provádí operace nad parametry očkování HPV pojištěnce
        /// </summary>
        [ComVisible(true)]
        public SZZ_Prevence_Ockovani_Hpv Hpv { get; set; } = new SZZ_Prevence_Ockovani_Hpv();
    }
}
