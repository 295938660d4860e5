/*
 * COM-visible object holding one Sluzby instance. Dispose sets Disposing first and then disposes
 * Sluzby, so every later call returns at once.
 */
using System;

namespace valvivex.bradelix.Modules.EZCA2.ServicesStarters
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D0173C3B-DAC2-4A05-BD01-64EBD194CFD9")]
    public class EZCA2_Services : IDisposable
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public bool Disposing { get; private set; } = false;
        [System.Runtime.InteropServices.ComVisible(true)]
        public EZCA2_Sluzby_Services Sluzby { get; set; } = new EZCA2_Sluzby_Services();

        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            Disposing = true;
            // Sluzby has a public setter, so the instance assigned at this moment is the one
            // disposed.
            Sluzby.Dispose();
        }
    }
}
