/*
 * Holds five child objects that are created with the instance and exposed as COM properties.
 * Dispose runs once and passes disposal to each child in declaration order, Kolorektalni first and
 * Prostaty last.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("F0FD6F89-D48D-4CD5-95A3-66F71DB4FD82")]
    public class SZZ_Screening_Karcinom:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            // The flag is set first, so the second and any later calls skip all five child
            // disposals.
            if (Disposing)
                return;

            Disposing = true;
            // The setters are public, so the instance disposed is whichever one each property
            // holds at this moment, not necessarily the one built here.
            Kolorektalni.Dispose();
            Plic.Dispose();
            DeloznihoHrdla.Dispose();
            Prsu.Dispose();
            Prostaty.Dispose();
        }

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Kolorektalni Kolorektalni { get; set; } = new SZZ_Screening_Karcinom_Kolorektalni();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic Plic { get; set; } = new SZZ_Screening_Karcinom_Plic();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_DeloznihoHrdla DeloznihoHrdla { get; set; } = new SZZ_Screening_Karcinom_DeloznihoHrdla();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prsu Prsu { get; set; } = new SZZ_Screening_Karcinom_Prsu();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty Prostaty { get; set; } = new SZZ_Screening_Karcinom_Prostaty();

    }
}
