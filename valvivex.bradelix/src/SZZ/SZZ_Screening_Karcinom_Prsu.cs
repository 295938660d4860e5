/*
 * Node holding Mamografie and Biopsie objects built with the instance. Dispose disposes Mamografie
 * and then Biopsie, once only.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("14FB5264-1693-4E9F-AE64-701BDA27B014")]
    public class SZZ_Screening_Karcinom_Prsu:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            // The flag is set before the children, so a repeated call returns at once without
            // disposing either child a second time.
            if (Disposing)
                return;

            Disposing = true;
            Mamografie.Dispose();
            Biopsie.Dispose();
        }

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prsu_Mamografie Mamografie { get; set; } = new SZZ_Screening_Karcinom_Prsu_Mamografie();


        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prsu_Biopsie Biopsie { get; set; } = new SZZ_Screening_Karcinom_Prsu_Biopsie();

    }
}
