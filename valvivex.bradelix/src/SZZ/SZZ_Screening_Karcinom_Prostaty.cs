/*
 * Node with six child objects: Psa, Mri, VstupniPsa, UrologickeVysetreni, BioptickeVysetreni and
 * Ucast, each constructed along with this object. Dispose is guarded by a flag that is set before
 * any child is touched, and it then disposes the six in that order.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("DCB1B491-84FB-4782-942D-98DE30318705")]
    public class SZZ_Screening_Karcinom_Prostaty:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            // Every call after the first returns here, so each child gets at most one Dispose from
            // this object.
            if (Disposing)
                return;

            Disposing = true;

            // If one child's Dispose throws, the children after it are not disposed. Because the
            // flag is already set, a repeated call will not reach them either.
            Psa.Dispose();
            Mri.Dispose();
            VstupniPsa.Dispose();
            UrologickeVysetreni.Dispose();
            BioptickeVysetreni.Dispose();
            Ucast.Dispose();
        }

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_Psa Psa { get; set; } = new SZZ_Screening_Karcinom_Prostaty_Psa();


        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_Mri Mri { get; set; } = new SZZ_Screening_Karcinom_Prostaty_Mri();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_VstupniPsa VstupniPsa { get; set; } = new SZZ_Screening_Karcinom_Prostaty_VstupniPsa();


        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni UrologickeVysetreni { get; set; }=new SZZ_Screening_Karcinom_Prostaty_UrologickeVysetreni();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreni BioptickeVysetreni { get; set; } = new SZZ_Screening_Karcinom_Prostaty_BioptickeVysetreni();

        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Prostaty_Ucast Ucast { get; set; } = new SZZ_Screening_Karcinom_Prostaty_Ucast();


    }
}
