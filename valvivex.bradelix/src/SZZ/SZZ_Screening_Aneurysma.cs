/*
 * Groups the AbdominalniAortyUsg and AbdominalniAortyUcast objects, built with the instance, under
 * one COM-visible node, and disposes both the first time Dispose is called.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("24B8F21C-19FB-4EAA-A732-80175CF531FD")]
    public class SZZ_Screening_Aneurysma:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            // Setting the flag before the child calls makes every later call return here without
            // touching the children again.
            if (Disposing)
                return;

            Disposing = true;

            AbdominalniAortyUsg.Dispose();
            AbdominalniAortyUcast.Dispose();
        }
      
        [ComVisible(true)]
        public SZZ_Screening_Aneurysma_AbdominaliAorty_Usg AbdominalniAortyUsg { get; set; } = new SZZ_Screening_Aneurysma_AbdominaliAorty_Usg();


        [ComVisible(true)]
        public SZZ_Screening_Aneurysma_AbdominaliAorty_Ucast AbdominalniAortyUcast { get; set; } = new SZZ_Screening_Aneurysma_AbdominaliAorty_Ucast();


    }
}
