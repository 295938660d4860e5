/*
 * Node with two child objects, Toks and Koloskopie, created with the instance. Dispose runs once,
 * guarded by the flag, and disposes Toks before Koloskopie.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("0D0688A0-4D05-4E67-B3FE-C1BE1FFAC6A0")]
    public class SZZ_Screening_Karcinom_Kolorektalni : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;

            // Toks here is SZZ_Screening_Karcinom_Kolerektarni_Toks, a different type from
            // SZZ_Screening_KarcinomKolerektarni_ToksAsync.
            Toks.Dispose();
            Koloskopie.Dispose();
        }

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Kolerektarni_Toks Toks { get; set; } = new SZZ_Screening_Karcinom_Kolerektarni_Toks();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Kolorektalni_Koloskopie Koloskopie { get; set; } = new SZZ_Screening_Karcinom_Kolorektalni_Koloskopie();
    }
}
