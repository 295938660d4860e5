/*
 * Asynchronous node holding the Hpv, ExpertniKolonoskopie and Cytologie objects. Dispose disposes
 * all three and only then marks itself disposed.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("DF3E38B3-A3D9-4746-A721-7D2073531117")]
    public class SZZ_Screening_Karcinom_DeloznihoHrdlaAsync:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            if (Disposing)
                return;

            Hpv.Dispose();
            ExpertniKolonoskopie.Dispose();
            Cytologie.Dispose();
            // The flag is set after the children. If one of their Dispose calls throws, the flag
            // stays false, and a later call starts again from Hpv and tries all three.
            Disposing = true;

        }
        [ComVisible(true)]
        public SZZ_ScreeningDhcHpvAsync Hpv { get; set; } = new SZZ_ScreeningDhcHpvAsync();

        [ComVisible(true)]
        public SZZ_ScreeningDhcKolposkopieAsync ExpertniKolonoskopie { get; set; } = new SZZ_ScreeningDhcKolposkopieAsync();

        [ComVisible(true)]
        public SZZ_ScreeningDhcCytologieAsync Cytologie { get; set; } = new SZZ_ScreeningDhcCytologieAsync();
    }
}
