/*
 * Node for three child objects, Hpv, ExpertniKolposkopie and Cytologie, built with the instance.
 * Dispose sets its flag and then disposes them in that order.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("9BBB3C5E-D4D5-4402-A29E-DF9D2D904B44")]
    public class SZZ_Screening_Karcinom_DeloznihoHrdla:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            // Returning early on the flag keeps a second call from disposing the three children
            // again.
            if (Disposing)
                return;

            Disposing = true;

            Hpv.Dispose();
            ExpertniKolposkopie.Dispose();
            Cytologie.Dispose();
        }

        [ComVisible(true)]
        public SZZ_ScreeningDhcHpv Hpv { get; set; } = new SZZ_ScreeningDhcHpv();


        [ComVisible(true)]
        public SZZ_ScreeningDhcKolposkopie ExpertniKolposkopie { get; set; } = new SZZ_ScreeningDhcKolposkopie();


        [ComVisible(true)]
        public SZZ_ScreeningDhcCytologie Cytologie { get; set; } = new SZZ_ScreeningDhcCytologie();
    }
}
